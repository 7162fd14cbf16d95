/*
 * Contract for objects that receive a DayConfig through a single Initialize call.
 */
namespace _Project.Develop.Runtime.Gameplay.Configs
{
    public interface IDayConfigInitializable
    {
        void Initialize(DayConfig config);
    }
}
