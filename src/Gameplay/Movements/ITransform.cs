/*
 * Exposes the transform that stands for a body.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public interface ITransform
    {
        Transform BodyTransform { get; }
    }
}
