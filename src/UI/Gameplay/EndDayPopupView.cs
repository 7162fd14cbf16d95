/*
 * Relays the confirm and cancel button clicks as plain events, wired once in Awake, so a presenter
 * can react without holding the buttons. A click with no subscriber does nothing.
 */
using System;
using _Project.Develop.Runtime.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    public class EndDayPopupView : MonoBehaviour, IView
    {
        [SerializeField] private Button _confirmButton;
        [SerializeField] private Button _cancelButton;

        public event Action ConfirmClicked;
        public event Action CancelClicked;

        private void Awake()
        {
            _confirmButton.onClick.AddListener(() => ConfirmClicked?.Invoke());
            _cancelButton.onClick.AddListener(() => CancelClicked?.Invoke());
        }
    }
}
