/*
 * An interactable that can be inspected, giving the title, mode, transform, hold timing and
 * rotation speed that an inspection uses, and a description on request.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.Inspection
{
    public interface IInspectable : IInteractable
    {
        string Title { get; }
        InspectionMode InspectionMode { get; }
        Transform InspectionTransform { get; }
        float HoldMoveDuration { get; }
        float HoldRotationSpeed { get; }

        string GetInspectionDescription();
    }
}
