/*
 * Startup for the main menu scene. It registers the menu's services into the supplied container,
 * keeps that container, and frees and shows the cursor during initialization.
 */
using System.Collections;
using _Project.Develop.Runtime.Infrastructure;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Meta.Infrastructure
{
    public class MainMenuBootstrap : SceneBootstrap
    {
        private DIContainer _container;

        public override void ProcessRegistrations(DIContainer container, IInputSceneArgs sceneArgs = null)
        {
            _container = container;

            MainMenuContextRegistrations.Process(_container);
        }

        public override IEnumerator Initialize()
        {
            // Unlocking and showing the cursor lets the player use the menu with the mouse.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            yield break;
        }

        public override void Run()
        {
            
        }
    }
}
