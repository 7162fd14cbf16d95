/*
 * A full-screen loading overlay that is shown and hidden by switching its own GameObject on and
 * off, with a fallback message for calls without text.
 */
using TMPro;
using UnityEngine;

namespace _Project.Develop.Runtime.Utilities.LoadingScreen
{
    /// <summary>
    /// Kept across scene loads and hidden until shown.
    /// </summary>
    public class StandartLoadingScreen : MonoBehaviour, ILoadingScreen
    {
        private const string DefaultText = "Загрузка...";

        [SerializeField] private TMP_Text _text;

        private void Awake()
        {
            DontDestroyOnLoad(this);
            // Hiding here keeps the overlay off until Show is called, even if the object starts
            // out active.
            Hide();
        }

        public void Show(string text = null)
        {
            _text.text = string.IsNullOrEmpty(text) ? DefaultText : text;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
