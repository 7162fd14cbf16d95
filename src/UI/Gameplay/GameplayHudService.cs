using System.Collections;
using _Project.Develop.Runtime.UI.Core;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    /// <summary>
    /// One dialogue line at a time on the HUD layer; a new line replaces the shown one and
    /// cancels its timer.
    /// </summary>
    public class GameplayHudService
    {
        private readonly ICoroutinesPerformer _coroutinesPerformer;
        private readonly DialogueHudView _dialogueHudView;

        private Coroutine _hideCoroutine;

        public GameplayHudService(ViewFactory viewFactory, GameplayUIRoot uiRoot, ICoroutinesPerformer coroutinesPerformer)
        {
            _coroutinesPerformer = coroutinesPerformer;
            _dialogueHudView = viewFactory.Create<DialogueHudView>(ViewIDs.DialogueHudView, uiRoot.HUDLayer);
            _dialogueHudView.Hide();
        }

        public bool HasDialogueLine { get; private set; }

        /// <summary>
        /// The line stays until it is hidden or replaced.
        /// </summary>
        public void ShowDialogueLine(string speaker, string line)
        {
            StopHideTimer();
            _dialogueHudView.Show(speaker, line);
            HasDialogueLine = true;
        }

        public void ShowDialogueLine(string speaker, string line, float lifetime)
        {
            ShowDialogueLine(speaker, line);
            _hideCoroutine = _coroutinesPerformer.StartPerform(HideAfter(lifetime));
        }

        public void HideDialogueLine()
        {
            StopHideTimer();
            HasDialogueLine = false;

            // The performer outlives the scene, so the view may already be destroyed.
            if (_dialogueHudView != null)
                _dialogueHudView.Hide();
        }

        private IEnumerator HideAfter(float lifetime)
        {
            yield return new WaitForSeconds(lifetime);

            // Cleared first, so HideDialogueLine does not stop this running routine.
            _hideCoroutine = null;
            HideDialogueLine();
        }

        private void StopHideTimer()
        {
            if (_hideCoroutine == null)
                return;

            _coroutinesPerformer.StopPerform(_hideCoroutine);
            _hideCoroutine = null;
        }
    }
}
