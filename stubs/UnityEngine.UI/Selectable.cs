// Stand-in for Unity (not Unity's code): UnityEngine.UI Selectable and Button, written from the game's callers.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Takes pointer-down as Unity's selectables do, so a press on a button is not passed on to a
    /// parent's IPointerDownHandler.
    /// </summary>
    public class Selectable : MonoBehaviour, IPointerDownHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        /// <summary>False when not interactable or under an enabled CanvasGroup that is not interactable.</summary>
        public bool IsInteractable()
        {
            if (!interactable)
                return false;

            for (Transform current = transform; current != null; current = current.parent)
            {
                foreach (CanvasGroup group in current.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                        return false;
                }
            }

            return true;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable())
                return;

            onClick.Invoke();
        }
    }
}
