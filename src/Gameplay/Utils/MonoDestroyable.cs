/*
 * A component that destroys its own GameObject on request, sets IsDestroyed and raises Destroyed
 * with itself as the argument.
 */
using System;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Utils
{
    public class MonoDestroyable : MonoBehaviour
    {
        public event Action<MonoDestroyable> Destroyed;

        public bool IsDestroyed { get; private set; }

        public void Destroy()
        {
            // Unity finishes the destruction at the end of the frame, so subscribers still receive
            // a live object.
            Destroy(gameObject);
            
            IsDestroyed = true;
            
            Destroyed?.Invoke(this);
        }
    }
}
