/*
 * Scene component holding the waypoints, total duration and easing curve for the final-day camera
 * move. The duration getter never returns less than 0.1 seconds.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Lifecycle
{
    public class FinalDayCameraPath : MonoBehaviour
    {
        [SerializeField] private Transform[] _points;
        [SerializeField] private float _moveDuration = 4f;
        [SerializeField] private AnimationCurve _moveCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

        public Transform[] Points => _points;
        public float MoveDuration => Mathf.Max(0.1f, _moveDuration);
        public AnimationCurve MoveCurve => _moveCurve;
    }
}
