using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    /// <summary>
    /// At day start gives each resident flagged for a dossier a desktop icon, a window and a
    /// taskbar button on the screen. Each new icon and taskbar button is shifted by its spacing
    /// from the one before, since nothing lays them out.
    /// </summary>
    public class ComputerDossiersBuilder : MonoBehaviour, IResidentsConfigInitializable
    {
        [SerializeField] private ComputerScreenView _screenView;
        [SerializeField] private RectTransform _iconsParent;
        [SerializeField] private RectTransform _windowsParent;
        [SerializeField] private RectTransform _taskbarButtonsParent;
        [SerializeField] private ComputerDesktopIcon _iconPrefab;
        [SerializeField] private ComputerResidentDossierView _windowPrefab;
        [SerializeField] private Button _taskbarButtonPrefab;
        [SerializeField] private Vector2 _iconSpacing = new Vector2(0f, -90f);
        [SerializeField] private Vector2 _taskbarButtonSpacing = new Vector2(130f, 0f);

        public void Initialize(ResidentsConfig config, DayDataProvider dayDataProvider)
        {
            if (config?.Residents == null)
                return;

            int index = 0;
            foreach (ResidentConfig resident in config.Residents)
            {
                if (resident == null || resident.CreateComputerDossier == false)
                    continue;

                var record = new ComputerResidentRecord(
                    resident.GetDisplayName(),
                    resident.ApartmentNumber,
                    resident.Age,
                    resident.Occupation,
                    resident.Notes);

                ComputerDesktopIcon icon = Create(_iconPrefab, _iconsParent, resident, record, _iconSpacing * index);
                Button taskbarButton = Create(_taskbarButtonPrefab, _taskbarButtonsParent, resident, record, _taskbarButtonSpacing * index);
                ComputerResidentDossierView window = Instantiate(_windowPrefab, _windowsParent, false);
                window.name = _windowPrefab.name + "_" + resident.ResidentId;
                window.Initialize(record);

                _screenView.RegisterWindowBinding(icon, window.Window, taskbarButton);
                index++;
            }
        }

        /// <summary>
        /// Names the copy after the resident, so each one can be told apart, and puts the name on
        /// its label.
        /// </summary>
        private static T Create<T>(T prefab, RectTransform parent, ResidentConfig resident, ComputerResidentRecord record, Vector2 offset)
            where T : Component
        {
            T instance = Instantiate(prefab, parent, false);
            instance.name = prefab.name + "_" + resident.ResidentId;
            ((RectTransform)instance.transform).anchoredPosition += offset;

            TMP_Text label = instance.GetComponentInChildren<TMP_Text>(true);
            if (label != null)
                label.text = record.FullName;

            return instance;
        }
    }
}
