/*
 * Tunable physics values for gameplay, editable as an asset.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "GameplayPhysicsConfig", menuName = "Gameplay/Configs/GameplayPhysicsConfig")]
    public class GameplayPhysicsConfig : ScriptableObject
    {
        /// <summary>
        /// Defaults to -9.81, a downward acceleration.
        /// </summary>
        [field: SerializeField] public float Gravity { get; private set; } = -9.81f;
        /// <summary>
        /// Defaults to -2, also negative.
        /// </summary>
        [field: SerializeField] public float GroundedStickForce { get; private set; } = -2f;
    }
}
