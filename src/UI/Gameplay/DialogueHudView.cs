using _Project.Develop.Runtime.UI.Core;
using TMPro;
using UnityEngine;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    public class DialogueHudView : MonoBehaviour, IView
    {
        [SerializeField] private TMP_Text _speaker;
        [SerializeField] private TMP_Text _line;

        /// <summary>
        /// An empty speaker hides the speaker label, so the line reads as narration.
        /// </summary>
        public void Show(string speaker, string line)
        {
            _speaker.text = speaker ?? string.Empty;
            _speaker.gameObject.SetActive(!string.IsNullOrEmpty(speaker));
            _line.text = line ?? string.Empty;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
