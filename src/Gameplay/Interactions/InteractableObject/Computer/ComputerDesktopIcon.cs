/*
 * Turns a pointer click on the icon into a Clicked event that carries the icon itself, so one
 * listener can serve several icons and tell them apart.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    public class ComputerDesktopIcon : MonoBehaviour, IPointerClickHandler
    {
        public event Action<ComputerDesktopIcon> Clicked;

        public void OnPointerClick(PointerEventData eventData)
        {
            Clicked?.Invoke(this);
        }
    }
}
