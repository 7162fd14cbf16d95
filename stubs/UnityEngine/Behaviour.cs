// Stand-in for Unity (not Unity's code): UnityEngine.Behaviour, written from the game's callers.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool EnabledField = true;

        /// <summary>Toggling it on a live, active object sends OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get => EnabledField;
            set
            {
                if (EnabledField == value)
                    return;

                EnabledField = value;
                Lifecycle.Refresh(this);
            }
        }

        /// <summary>True between OnEnable and OnDisable: enabled on a live object active in the hierarchy.</summary>
        public bool isActiveAndEnabled => EnabledState;
    }
}
