/*
 * Relays the Play button's click as the PlayClicked event, wired once in Awake; a click with no
 * subscriber does nothing.
 */
using System;
using _Project.Develop.Runtime.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.UI.MainMenu
{
    public class MainMenuScreenView : MonoBehaviour, IView
    {
        [SerializeField] private Button _playButton;

        public event Action PlayClicked;

        private void Awake()
        {
            _playButton.onClick.AddListener(() => PlayClicked?.Invoke());
        }
    }
}
