// Stand-in for Unity (not Unity's code): UnityEngine.Sprite (a placeholder asset with a name), written from the game's callers.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
