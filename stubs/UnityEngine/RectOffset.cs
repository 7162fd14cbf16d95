// Stand-in for Unity (not Unity's code): UnityEngine.RectOffset, written from the game's callers.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}
