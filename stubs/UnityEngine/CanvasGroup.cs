// Stand-in for Unity (not Unity's code): UnityEngine.CanvasGroup, written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// Read by Selectable.IsInteractable (interactable) and by EventSystems.PointerEvents
    /// (blocksRaycasts) for everything under it, when the group is enabled.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
