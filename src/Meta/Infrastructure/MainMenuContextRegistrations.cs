/*
 * Registers the main menu scene's services as single instances: the UI root, a presenters factory
 * and the main screen presenter.
 */
using System;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.UI.Core;
using _Project.Develop.Runtime.UI.MainMenu;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Meta.Infrastructure
{
    public class MainMenuContextRegistrations
    {
        public static void Process(DIContainer container)
        {
            // The UI root and the screen presenter are marked NonLazy, but the presenters factory
            // is not. The presenter resolves both the root and the factory when it is built.
            container.RegisterAsSingle(CreateMainMenuUIRoot).NonLazy();
            container.RegisterAsSingle(CreateMainMenuPresentersFactory);
            container.RegisterAsSingle(CreateMainMenuScreenPresenter).NonLazy();
        }

        private static MainMenuPresentersFactory CreateMainMenuPresentersFactory(DIContainer container)
        {
            // The factory receives the container itself.
            return new MainMenuPresentersFactory(container);
        }

        private static MainMenuUIRoot CreateMainMenuUIRoot(DIContainer container)
        {
            return UnityEngine.Object.Instantiate(container.Resolve<ResourcesAssetsLoader>().Load<MainMenuUIRoot>("UI/MainMenu/MeunMenuUIRoot"));
        }

        private static MainMenuScreenPresenter CreateMainMenuScreenPresenter(DIContainer container)
        {
            var root = container.Resolve<MainMenuUIRoot>();
            // The screen view is instantiated under the root's HUDLayer, using the ViewFactory
            // registered in the project context.
            var mainMenuScreenView = container.Resolve<ViewFactory>().Create<MainMenuScreenView>(ViewIDs.MainMenuScreenView, root.HUDLayer);
            var presentersFactory = container.Resolve<MainMenuPresentersFactory>();

            return presentersFactory.CreateMainMenuScreenPresenter(mainMenuScreenView);
        }
    }
}
