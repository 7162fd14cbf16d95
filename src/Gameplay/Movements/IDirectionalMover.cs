/*
 * Something moved along a direction, exposing its body transform and its current velocity.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public interface IDirectionalMover : ITransform
    {
        Vector3 CurrentVelocity { get; }
        void SetMoveDirection(Vector3 direction);
    }
}
