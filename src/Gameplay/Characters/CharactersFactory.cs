using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Movements;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Characters
{
    public class CharactersFactory
    {
        /// <summary>
        /// Instantiates the template at the spawn point and hands it a mover over its
        /// CharacterController, a rotator over its body and camera, and a raycaster from its camera.
        /// </summary>
        public Character CreateFPSCharacter(Character template, Vector3 spawnPosition, float gravity,
            float groundedStickForce, float moveSpeed, float raycastDistance, float cameraSensitivity,
            float minPitch, float maxPitch)
        {
            Character character = Object.Instantiate(template, spawnPosition, template.transform.rotation);

            var mover = new DirectionalMover(character.GetComponent<CharacterController>(), moveSpeed, gravity,
                groundedStickForce);
            var rotator = new FPSRotator(character.BodyTransform, character.Camera.transform, cameraSensitivity,
                minPitch, maxPitch);
            var raycaster = new InteractionRaycaster(character.Camera, raycastDistance);

            character.Initialize(mover, rotator, raycaster);

            return character;
        }
    }
}
