/*
 * Hero tuning asset: spawn point, movement speed, interaction raycast reach and camera look
 * settings.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "HeroConfig", menuName = "Gameplay/Configs/HeroConfig")]
    public class HeroConfig : ScriptableObject
    {
        [field: SerializeField] public Vector3 SpawnPosition { get; private set; }
        [field: SerializeField] public float MoveSpeed { get; private set; }
        [field: SerializeField] public float RaycastDistance { get; private set; }

        [Header("CameraSettings")]
        [field: SerializeField] public float CameraSensitivity { get; private set; }
        /// <summary>
        /// MinPitch and MaxPitch give the lower and upper bounds for vertical look, in whatever
        /// units the rotator uses.
        /// </summary>
        [field: SerializeField] public float MinPitch { get; private set; }
        [field: SerializeField] public float MaxPitch { get; private set; }
    }
}
