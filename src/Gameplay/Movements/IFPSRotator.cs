/*
 * Turns by a look delta and reports the rotation that results.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public interface IFPSRotator
    {
        Quaternion CurrentRotation { get; }
        void Rotate(Vector2 lookDelta);
    }
}
