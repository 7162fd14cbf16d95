/*
 * Lets a component be set up from the residents config and the day data provider together.
 */
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    public interface IResidentsConfigInitializable
    {
        void Initialize(ResidentsConfig config, DayDataProvider dayDataProvider);
    }
}
