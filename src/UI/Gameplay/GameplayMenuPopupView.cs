/*
 * Relays the Continue and Main Menu button clicks as events, wired once in Awake; a click with no
 * subscriber does nothing. What the clicks do is set by GameplayMenuPopupPresenter.
 */
using System;
using _Project.Develop.Runtime.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    public class GameplayMenuPopupView : MonoBehaviour, IView
    {
        [SerializeField] private Button _continueButton;
        [SerializeField] private Button _mainMenuButton;

        public event Action ContinueClicked;
        public event Action MainMenuClicked;

        private void Awake()
        {
            _continueButton.onClick.AddListener(() => ContinueClicked?.Invoke());
            _mainMenuButton.onClick.AddListener(() => MainMenuClicked?.Invoke());
        }
    }
}
