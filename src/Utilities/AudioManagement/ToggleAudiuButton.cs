/*
 * Each ToggleAudio call flips one audio channel on or off through AudioService and swaps the
 * button sprite to match. Any _audioType other than Music drives the sound channel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Utilities.AudioManagement
{
    public class ToggleAudiuButton : MonoBehaviour
    {
        [SerializeField] private AudioService _audioService;
        [SerializeField] private AudioType _audioType;
        [SerializeField] private Sprite[] _sprites;
        [SerializeField] private Image _imageButton;

        /// <summary>
        /// Starts as on whatever the mixer's real state is, so the first toggle always turns the
        /// channel off.
        /// </summary>
        private bool _isOn = true;

        private void Awake()
        {
            ToggleSprite();
        }

        public void ToggleAudio()
        {
            _isOn = !_isOn;
            ToggleSprite();

            if (_audioType == AudioType.Music)
                ToggleMusic();
            else
                ToggleSound();
        }

        private void ToggleSprite()
        {
            // Needs at least two sprites: index 0 shows on and index 1 shows off.
            _imageButton.sprite = _isOn ? _sprites[0] : _sprites[1];
        }

        private void ToggleSound()
        {
            if (_isOn)
                _audioService.SoundsOn();
            else
                _audioService.SoundsOff();
        }

        private void ToggleMusic()
        {
            if (_isOn)
                _audioService.MusicsOn();
            else
                _audioService.MusicsOff();
        }
    }
}
