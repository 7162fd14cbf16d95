// Stand-in for Unity (not Unity's code): UnityEngine.Transform, written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Parent, ordered children and a local pose (position and rotation; scale is always one).</summary>
    public class Transform : Component
    {
        private readonly List<Transform> _children = new();
        private Transform _parent;
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;

        internal Transform()
        {
        }

        public Transform parent => _parent;
        public int childCount => _children.Count;

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition;
            set => _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 localEulerAngles => _localRotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        /// <summary>
        /// relativeTo is ignored: the turn is always about a world axis, as Unity does for
        /// Space.World, the only value this stub's enum has.
        /// </summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo) =>
            rotation = Quaternion.AngleAxis(angle, axis) * rotation;

        public Transform GetChild(int index) => _children[index];

        private void SetSiblingIndex(int index)
        {
            // A root keeps its order in this stub, unlike Unity, where SetAsLastSibling also moves
            // a root object to the end of the scene's roots.
            if (_parent == null)
                return;

            _parent._children.Remove(this);
            _parent._children.Insert(System.Math.Clamp(index, 0, _parent._children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Keeps the world pose when worldPositionStays, else the local one.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent)
                return;

            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Detach();
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
                SetPositionAndRotation(worldPosition, worldRotation);

            if (gameObject.IsLive)
                Lifecycle.RefreshTree(gameObject);
        }

        internal void Detach()
        {
            _parent?._children.Remove(this);
            _parent = null;
        }

        internal virtual void CopyPoseFrom(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
        }

        /// <summary>Takes over a replaced transform's parent, sibling index and pose (it is a fresh GameObject's, without children).</summary>
        internal void TakePlaceOf(Transform old)
        {
            CopyPoseFrom(old);
            _parent = old._parent;
            if (_parent != null)
                _parent._children[_parent._children.IndexOf(old)] = this;

            old._parent = null;
        }
    }
}
