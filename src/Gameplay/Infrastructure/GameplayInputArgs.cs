/*
 * Carries the day number into the gameplay scene; it cannot change after construction.
 */
using _Project.Develop.Runtime.Utilities.SceneManagement;

namespace _Project.Develop.Runtime.Gameplay.Infrastructure
{
    public class GameplayInputArgs : IInputSceneArgs
    {
        public int DayNumber { get; private set; }

        public GameplayInputArgs(int dayNumber)
        {
            DayNumber = dayNumber;
        }
    }
}
