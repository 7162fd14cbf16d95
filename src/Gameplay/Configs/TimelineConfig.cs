/*
 * Ordered list of day assets that resolves a day number to its DayConfig.
 */
using System;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "TimelineConfig", menuName = "Gameplay/Configs/TimelineConfig")]
    public class TimelineConfig : ScriptableObject
    {
        [field: SerializeField] public DayConfig[] DayConfig { get; private set; }

        /// <summary>
        /// Linear search that returns the first asset whose Day equals dayNumber. If no asset
        /// matches, it throws InvalidOperationException instead of returning null.
        /// </summary>
        public DayConfig GetDay(int dayNumber)
        {
            foreach (DayConfig dayConfig in DayConfig)
            {
                if (dayConfig.Day == dayNumber)
                    return dayConfig;
            }

            throw new InvalidOperationException($"Day config not found: {dayNumber}");
        }
    }
}
