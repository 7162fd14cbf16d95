// Stand-in for Unity (not Unity's code): UnityEngine.Audio.AudioMixer and AudioMixerGroup (placeholder assets), written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>Holds a float per exposed parameter, each starting at 0.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        /// <summary>The parameter names it exposes; set by the asset loader.</summary>
        public string[] exposedParameters = new string[0];

        /// <summary>False, changing nothing, for a name it does not expose.</summary>
        public bool SetFloat(string name, float value)
        {
            if (!IsExposed(name))
            {
                return false;
            }

            _values[name] = value;
            return true;
        }

        /// <summary>False, with value 0, for a name it does not expose.</summary>
        public bool GetFloat(string name, out float value)
        {
            value = 0f;
            if (!IsExposed(name))
            {
                return false;
            }

            _values.TryGetValue(name, out value);
            return true;
        }

        private bool IsExposed(string name) => exposedParameters != null && System.Array.IndexOf(exposedParameters, name) >= 0;
    }

    public class AudioMixerGroup : Object
    {
    }
}
