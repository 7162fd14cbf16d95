using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.UI.Gameplay;

namespace _Project.Develop.Runtime.UI
{
    /// <summary>
    /// The popup service is resolved when a popup opens, not when this factory is made: the
    /// service's own registration builds this factory.
    /// </summary>
    public class ProjectPresenterFactory
    {
        private readonly DIContainer _container;

        public ProjectPresenterFactory(DIContainer container)
        {
            _container = container;
        }

        public GameplayMenuPopupPresenter CreateGameplayMenuPopupPresenter(GameplayMenuPopupView view)
        {
            return new GameplayMenuPopupPresenter(view, _container.Resolve<GameplayPopupService>());
        }

        public EndDayPopupPresenter CreateEndDayPopupPresenter(EndDayPopupView view, GameplayDayCycleService dayCycleService)
        {
            return new EndDayPopupPresenter(view, dayCycleService, _container.Resolve<GameplayPopupService>());
        }
    }
}
