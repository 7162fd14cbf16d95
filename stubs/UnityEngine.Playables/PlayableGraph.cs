// Stand-in for Unity (not Unity's code): UnityEngine.Playables.PlayableGraph and DirectorUpdateMode, written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum DirectorUpdateMode
    {
        GameTime = 1
    }

    /// <summary>A handle; the default value is not valid. Its clip playables advance with game time (the game plays each graph as it builds it).</summary>
    public struct PlayableGraph
    {
        private static readonly List<GraphState> _live = new List<GraphState>();

        internal GraphState State;

        public static PlayableGraph Create(string name)
        {
            GraphState state = new GraphState();
            _live.Add(state);
            return new PlayableGraph { State = state };
        }

        public void SetTimeUpdateMode(DirectorUpdateMode mode) => Check();

        public void Play() => Check();

        public bool IsValid() => State != null && State.Valid;

        public void Destroy()
        {
            GraphState state = Check();
            state.Valid = false;
            _live.Remove(state);
        }

        /// <summary>Host-internal: called once a frame by the frame loop with the frame's step.</summary>
        public static void AdvanceAll(float deltaTime)
        {
            foreach (GraphState graph in _live.ToArray())
            {
                foreach (ClipPlayableState clip in graph.Clips)
                {
                    clip.Time += deltaTime;
                }
            }
        }

        internal GraphState Check() =>
            IsValid() ? State : throw new System.InvalidOperationException("The PlayableGraph is invalid.");
    }

    internal sealed class GraphState
    {
        public bool Valid { get; set; } = true;
        public List<ClipPlayableState> Clips { get; } = new List<ClipPlayableState>();
    }

    internal sealed class ClipPlayableState
    {
        public ClipPlayableState(GraphState graph, AnimationClip clip)
        {
            Graph = graph;
            Clip = clip;
        }

        public GraphState Graph { get; }
        public AnimationClip Clip { get; }
        public double Time { get; set; }
    }
}
