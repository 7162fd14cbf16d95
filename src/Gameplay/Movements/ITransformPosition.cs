/*
 * Gives read access to a position and nothing else.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public interface ITransformPosition
    {
        Vector3 Position { get; }
    }
}
