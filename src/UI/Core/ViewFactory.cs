/*
 * Instantiates UI views from prefabs looked up by view ID. The constructor fixes the mapping from
 * ViewIDs constants to asset paths. Create loads the prefab, instantiates it under an optional
 * parent and returns its TView component, while Release destroys the view's GameObject.
 */
using System;
using System.Collections.Generic;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.UI.Core
{
    public class ViewFactory
    {
        private readonly ResourcesAssetsLoader _resourcesAssetsLoader;
        private Dictionary<string, string> _viewIDtoResourcesPath;

        public ViewFactory(ResourcesAssetsLoader resourcesAssetsLoader)
        {
            // A new view needs both a constant in ViewIDs and an entry here, because Create throws
            // for any id missing from this map.
            _viewIDtoResourcesPath = new Dictionary<string, string>()
            {
                { ViewIDs.MainMenuScreenView, "UI/MainMenu/MainMenuScreenView" },
                { ViewIDs.InspectionPopupView, "UI/Gameplay/InspectionPopupView" },
                { ViewIDs.InteractionCrosshairView, "UI/Gameplay/InteractionCrosshairView" },
                { ViewIDs.DialogueHudView, "UI/Gameplay/DialogueHudView" },
                { ViewIDs.GameplayMenuPopupView, "UI/Gameplay/GameplayMenuPopupView" },
                { ViewIDs.EndDayPopupView, "UI/Gameplay/EndDayPopupView" },
            };

            _resourcesAssetsLoader = resourcesAssetsLoader;
        }

        public TView Create<TView>(string viewID, Transform parent = null) where TView : MonoBehaviour, IView
        {
            if (_viewIDtoResourcesPath.TryGetValue(viewID, out string viewResourcePath) == false)
                throw new ArgumentException($"You didn't set resource path for {typeof(TView)}, searched id: {viewID}");

            // The prefab is loaded as a GameObject, and TView is looked up only on the instance's
            // root object, not on its children.
            TView viewInstance = UnityEngine.Object.Instantiate(_resourcesAssetsLoader.Load<GameObject>(viewResourcePath), parent).GetComponent<TView>();

            if (viewInstance == null)
                throw new InvalidOperationException($"Not found {typeof(TView)} component on view instance");

            return viewInstance;
        }

        public void Release<TView>(TView view) where TView : MonoBehaviour, IView
        {
            // Release destroys the whole GameObject, not just the view component.
            UnityEngine.Object.Destroy(view.gameObject);
        }
    }
}
