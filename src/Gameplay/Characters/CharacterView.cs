using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Characters
{
    public class CharacterView : MonoBehaviour
    {
        private const string SpeedParameter = "Speed";

        [SerializeField] private Animator _animator;

        /// <summary>
        /// Only the horizontal part counts, so falling or standing on the floor reads as zero speed.
        /// </summary>
        public void SetVelocity(Vector3 velocity)
        {
            var horizontalVelocity = new Vector3(velocity.x, 0f, velocity.z);
            _animator.SetFloat(SpeedParameter, horizontalVelocity.magnitude);
        }
    }
}
