/*
 * Makes a set of lights flicker: after a random pause they toggle quickly a random number of
 * times, then settle back into their starting on/off state before the next pause. OnEnable resets
 * the lights to that state and schedules the first pause. Update counts the shared timer down and
 * performs one toggle each time it runs out. If no lights are assigned, every Light in the
 * children is used.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject
{
    public class LampBlinker : MonoBehaviour
    {
        [SerializeField] private Light[] _lights;
        [SerializeField] private float _blinkDelay = 0.08f;
        [SerializeField] private float _minPauseDelay = 2f;
        [SerializeField] private float _maxPauseDelay = 5f;
        [SerializeField] private int _minBlinkCount = 2;
        [SerializeField] private int _maxBlinkCount = 4;
        [SerializeField] private bool _startEnabled = true;

        private float _timer;
        /// <summary>
        /// Number of toggles still allowed after the current one before the burst can end.
        /// </summary>
        private int _remainingSwitches;
        private bool _isLightEnabled;

        private void Awake()
        {
            if (_lights == null || _lights.Length == 0)
            {
                _lights = GetComponentsInChildren<Light>();
            }
        }

        private void OnEnable()
        {
            _isLightEnabled = _startEnabled;
            ApplyLightState();
            StartPause();
        }

        private void Update()
        {
            _timer -= Time.deltaTime;

            if (_timer > 0f)
            {
                return;
            }

            _isLightEnabled = !_isLightEnabled;
            ApplyLightState();

            if (_remainingSwitches > 0)
            {
                _remainingSwitches--;
                _timer = _blinkDelay;
                return;
            }

            // The next pause only begins once the lights are back in the start state; otherwise
            // they wait one more blink delay and toggle again.
            if (_isLightEnabled != _startEnabled)
            {
                _timer = _blinkDelay;
                return;
            }

            StartPause();
        }

        private void OnValidate()
        {
            // Keeps the delays positive and each min/max pair ordered, so the random picks in
            // StartPause always get a valid range.
            _blinkDelay = Mathf.Max(0.01f, _blinkDelay);
            _minPauseDelay = Mathf.Max(0.01f, _minPauseDelay);
            _maxPauseDelay = Mathf.Max(_minPauseDelay, _maxPauseDelay);
            _minBlinkCount = Mathf.Max(1, _minBlinkCount);
            _maxBlinkCount = Mathf.Max(_minBlinkCount, _maxBlinkCount);
        }

        private void ApplyLightState()
        {
            foreach (Light lamp in _lights)
            {
                // Null entries in the array are skipped.
                if (lamp != null)
                {
                    lamp.enabled = _isLightEnabled;
                }
            }
        }

        private void StartPause()
        {
            // The integer Random.Range excludes its upper bound, hence the +1 that makes
            // _maxBlinkCount reachable.
            int blinkCount = Random.Range(_minBlinkCount, _maxBlinkCount + 1);
            // Each blink is an off and an on toggle. With 2 blinks this gives 3, so Update toggles
            // four times in total: once when the pause ends and once after each of three blink
            // delays. That lands the lights back on the start state.
            _remainingSwitches = blinkCount * 2 - 1;
            _timer = Random.Range(_minPauseDelay, _maxPauseDelay);
        }
    }
}
