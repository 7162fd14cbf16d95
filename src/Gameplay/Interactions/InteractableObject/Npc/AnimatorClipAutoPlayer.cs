/*
 * Plays one clip on the attached Animator through a PlayableGraph that exists only while the
 * component is enabled. OnEnable builds and starts the graph, OnDisable and OnDestroy tear it
 * down, and Update rewinds the clip when looping is on.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Npc
{
    [RequireComponent(typeof(Animator))]
    public class AnimatorClipAutoPlayer : MonoBehaviour
    {
        [SerializeField]
        private AnimationClip _clip;
        [SerializeField]
        private bool _loop = true;

        private Animator _animator;
        private PlayableGraph _graph;
        private AnimationClipPlayable _clipPlayable;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            Play();
        }

        private void Update()
        {
            if (!_loop || _clip == null || !_graph.IsValid())
                return;

            // With a 2 s clip, a read of 2.03 s sets time back to 0, so the frame's overshoot is
            // dropped.
            if (_clipPlayable.GetTime() >= _clip.length)
                _clipPlayable.SetTime(0);
        }

        private void OnDisable()
        {
            Stop();
        }

        private void OnDestroy()
        {
            Stop();
        }

        private void Play()
        {
            if (_clip == null || _animator == null)
                return;

            // Destroys any earlier graph so only one graph drives the Animator.
            Stop();

            _graph = PlayableGraph.Create(name + "_AnimatorClipAutoPlayer");
            // Follows scaled game time, so a time scale of 0 pauses the clip.
            _graph.SetTimeUpdateMode(DirectorUpdateMode.GameTime);

            _clipPlayable = AnimationClipPlayable.Create(_graph, _clip);
            AnimationPlayableOutput.Create(_graph, "Animation", _animator).SetSourcePlayable(_clipPlayable);

            _graph.Play();
        }

        private void Stop()
        {
            // Runs on both disable and destroy; the validity check makes the second call do
            // nothing.
            if (_graph.IsValid())
                _graph.Destroy();
        }
    }
}
