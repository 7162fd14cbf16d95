// Stand-in for Unity (not Unity's code): UnityEngine.Animations.AnimationClipPlayable and AnimationPlayableOutput, written from the game's callers.
using UnityEngine.Playables;

namespace UnityEngine.Animations
{
    /// <summary>A clip in a graph with its own time, in seconds.</summary>
    public struct AnimationClipPlayable
    {
        internal ClipPlayableState State;

        public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip)
        {
            ClipPlayableState state = new ClipPlayableState(graph.Check(), clip);
            state.Graph.Clips.Add(state);
            return new AnimationClipPlayable { State = state };
        }

        public double GetTime() => State != null ? State.Time : 0d;

        public void SetTime(double time)
        {
            if (State != null)
            {
                State.Time = time;
            }
        }
    }

    /// <summary>Connects a graph's clip to an Animator, which then reports it as its playing clip.</summary>
    public struct AnimationPlayableOutput
    {
        private Animator _target;

        public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target)
        {
            graph.Check();
            return new AnimationPlayableOutput { _target = target };
        }

        public void SetSourcePlayable(AnimationClipPlayable playable)
        {
            if (_target != null)
            {
                _target.Playable = playable.State;
            }
        }
    }
}
