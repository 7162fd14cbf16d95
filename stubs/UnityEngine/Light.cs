// Stand-in for Unity (not Unity's code): UnityEngine.Light (only whether it is on), written from the game's callers.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
