/*
 * Holds the string IDs of UI views, which ViewFactory uses as keys to find each view's prefab
 * path. Each value matches its constant's name.
 */
namespace _Project.Develop.Runtime.UI.Core
{
    public class ViewIDs
    {
        public const string MainMenuScreenView = "MainMenuScreenView";
        public const string InspectionPopupView = "InspectionPopupView";
        public const string InteractionCrosshairView = "InteractionCrosshairView";
        public const string DialogueHudView = "DialogueHudView";
        public const string GameplayMenuPopupView = "GameplayMenuPopupView";
        public const string EndDayPopupView = "EndDayPopupView";
    }
}
