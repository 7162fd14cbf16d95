// Stand-in for Unity (not Unity's code): host-side pointer delivery in place of Unity's event system, written for the game's handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Host: delivers pointer events to a named object as Unity's event system would deliver them
    /// to the object under the pointer. Only an object a user could hit gets anything: active in the
    /// hierarchy, with no enabled CanvasGroup on it or above it that has blocksRaycasts false. An
    /// event goes to the nearest object, from the target up its parents, with an active and enabled
    /// component handling it, and every such component on that object gets it. The pointer is at the
    /// centre of the target's screen rect. Handler exceptions are not caught.
    /// </summary>
    public static class PointerEvents
    {
        /// <summary>Host: pointer-down, then click. True when a click handler got the click.</summary>
        public static bool Click(GameObject target)
        {
            if (!CanHit(target))
                return false;

            Vector2 position = Centre(target);
            Send<IPointerDownHandler>(target, position, Vector2.zero, handler => handler.OnPointerDown);
            return Send<IPointerClickHandler>(target, position, Vector2.zero, handler => handler.OnPointerClick);
        }

        /// <summary>Host: a wheel scroll by delta (y up). True when a scroll handler got it.</summary>
        public static bool Scroll(GameObject target, Vector2 delta)
        {
            if (!CanHit(target))
                return false;

            return Send<IScrollHandler>(target, Centre(target), delta, handler => handler.OnScroll);
        }

        /// <summary>
        /// Host: press at the target's centre (pointer-down), then BeginDrag there, Drag and EndDrag at
        /// the centre moved by screenDelta, all to the nearest drag handler. No click follows. True
        /// when a drag handler was found.
        /// </summary>
        public static bool Drag(GameObject target, Vector2 screenDelta)
        {
            if (!CanHit(target))
                return false;

            Vector2 start = Centre(target);
            Vector2 end = new Vector2(start.x + screenDelta.x, start.y + screenDelta.y);
            Send<IPointerDownHandler>(target, start, Vector2.zero, handler => handler.OnPointerDown);

            GameObject dragObject = FindHandlerObject<IDragHandler>(target);
            if (dragObject == null)
                return false;

            SendTo<IBeginDragHandler>(dragObject, start, Vector2.zero, handler => handler.OnBeginDrag);
            SendTo<IDragHandler>(dragObject, end, Vector2.zero, handler => handler.OnDrag);
            SendTo<IEndDragHandler>(dragObject, end, Vector2.zero, handler => handler.OnEndDrag);
            return true;
        }

        private static bool CanHit(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
                return false;

            for (Transform current = target.transform; current != null; current = current.parent)
            {
                foreach (CanvasGroup group in current.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts)
                        return false;
                }
            }

            return true;
        }

        private static Vector2 Centre(GameObject target)
        {
            if (target.transform is not RectTransform rectTransform)
                return Vector2.zero;

            Rect rect = rectTransform.GetScreenRect();
            return new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f);
        }

        private static bool Send<T>(GameObject target, Vector2 position, Vector2 scrollDelta, Func<T, Action<PointerEventData>> method)
            where T : class
        {
            GameObject handlerObject = FindHandlerObject<T>(target);
            if (handlerObject == null)
                return false;

            SendTo(handlerObject, position, scrollDelta, method);
            return true;
        }

        private static void SendTo<T>(GameObject handlerObject, Vector2 position, Vector2 scrollDelta, Func<T, Action<PointerEventData>> method)
            where T : class
        {
            var eventData = new PointerEventData { position = position, scrollDelta = scrollDelta };
            foreach (T handler in Handlers<T>(handlerObject))
                method(handler)(eventData);
        }

        private static GameObject FindHandlerObject<T>(GameObject target) where T : class
        {
            for (Transform current = target.transform; current != null; current = current.parent)
            {
                if (Handlers<T>(current.gameObject).Count > 0)
                    return current.gameObject;
            }

            return null;
        }

        /// <summary>A disabled behaviour neither handles events nor counts as a handler.</summary>
        private static List<T> Handlers<T>(GameObject gameObject) where T : class
        {
            var handlers = new List<T>();
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                if (component is T handler && (component is not Behaviour behaviour || behaviour.isActiveAndEnabled))
                    handlers.Add(handler);
            }

            return handlers;
        }
    }
}
