// Stand-in for Unity (not Unity's code): UnityEngine.RectOffset, written from the game's callers.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public RectOffset(int left, int right, int top, int bottom)
        {
        }
    }
}
