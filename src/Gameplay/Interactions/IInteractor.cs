/*
 * The side that interacts: it exposes its camera and an inspection anchor, and lets an
 * interactable switch its control and camera.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions
{
    public interface IInteractor
    {
        Camera Camera { get; }
        Transform InspectionAnchor { get; }
        void DisableControl();
        void EnableControl();
        void DisableCamera();
    }
}
