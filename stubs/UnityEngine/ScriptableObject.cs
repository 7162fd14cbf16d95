// Stand-in for Unity (not Unity's code): UnityEngine.ScriptableObject, written from the game's callers.
namespace UnityEngine
{
    /// <summary>A data asset: the loader builds it from its JSON file (see AssetLoader).</summary>
    public class ScriptableObject : Object
    {
    }
}
