/*
 * Shows a list of residents on the computer's report screen and sends the chosen resident's room
 * id to the daily report service. Residents come either from the residents config, filtered
 * against the day's room states, or as given through SetResidents; either way the selection is
 * cleared and one button is rebuilt per resident. Clicking a row or calling SelectRoom stores a
 * room id and a list index: the index drives row colours, and the room id is what gets submitted.
 * Submitting swaps the content panel and submit button for the congratulation panel, and loading a
 * new list switches back. The submit button is enabled only after Initialize has supplied the
 * service and a room is selected.
 */
using System;
using System.Collections.Generic;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    public class ComputerReportWindowView : MonoBehaviour, IDailyReportServiceInitializable, IResidentsConfigInitializable
    {
        /// <summary>
        /// A selected row gets a dark blue background with white text, the reverse of the normal
        /// white background with black text, so its label stays readable.
        /// </summary>
        private static readonly Color NormalResidentColor = new Color(1f, 1f, 1f, 1f);
        private static readonly Color SelectedResidentColor = new Color(0f, 0f, 0.5f, 1f);
        private static readonly Color NormalTextColor = new Color(0f, 0f, 0f, 1f);
        private static readonly Color SelectedTextColor = new Color(1f, 1f, 1f, 1f);

        [SerializeField] private RectTransform _residentsContent;
        [SerializeField] private GameObject _contentPanel;
        [SerializeField] private GameObject _congratulatePanel;
        [SerializeField] private Button _residentButtonPrefab;
        [SerializeField] private Button _submitButton;

        /// <summary>
        /// Kept parallel to _residents: button i is built from resident i, and
        /// RefreshSelectionVisuals compares each button's position with _selectedIndex.
        /// </summary>
        private readonly List<Button> _residentButtons = new List<Button>();
        private readonly List<ResidentConfig> _residents = new List<ResidentConfig>();
        private DailyReportService _dailyReportService;
        /// <summary>
        /// The room id is what SubmitSelectedSuspect sends. The index only picks the highlighted
        /// row, and -1 means no row is lit.
        /// </summary>
        private string _selectedRoomId;
        private int _selectedIndex = -1;

        /// <summary>
        /// Starts on the selection view. The submit button stays disabled because no service or
        /// selection exists yet.
        /// </summary>
        private void Awake()
        {
            if (_submitButton != null)
            {
                _submitButton.onClick.AddListener(SubmitSelectedSuspect);
            }

            ShowContent();
            RefreshSubmitButton();
        }

        private void OnDestroy()
        {
            if (_submitButton != null)
            {
                _submitButton.onClick.RemoveListener(SubmitSelectedSuspect);
            }

            ClearResidentButtons();
        }

        /// <summary>
        /// The button is refreshed here because a missing service is one of the things that keeps
        /// it disabled.
        /// </summary>
        public void Initialize(DailyReportService dailyReportService)
        {
            _dailyReportService = dailyReportService;
            RefreshSubmitButton();
        }

        public void Initialize(ResidentsConfig config, DayDataProvider dayDataProvider)
        {
            _residents.Clear();
            if (config?.Residents != null)
            {
                foreach (ResidentConfig resident in config.Residents)
                {
                    // A resident is listed only if it is non-null, flagged ShowInReporter, has a
                    // non-blank RoomId, and that RoomId is not a key in the day's RoomStates. For
                    // example, with RoomStates holding "A", residents in rooms "A" and "B" leave
                    // only "B".
                    if (resident != null &&
                        resident.ShowInReporter &&
                        !string.IsNullOrWhiteSpace(resident.RoomId) &&
                        !dayDataProvider.RoomStates.ContainsKey(resident.RoomId))
                    {
                        _residents.Add(resident);
                    }
                }
            }

            // The selection is reset before the rebuild, so the RefreshSelectionVisuals call
            // inside the rebuild lights no row.
            ResetSelection();
            RebuildResidentsList();
            RefreshSubmitButton();
        }

        public void SelectSuspect(string suspectId)
        {
            SelectRoom(suspectId);
        }

        /// <summary>
        /// Highlights the listed row of that room id, or no row when none is listed.
        /// </summary>
        public void SelectRoom(string roomId)
        {
            _selectedRoomId = roomId;
            // FindIndex gives -1 when no listed resident has this id. No row is lit then, but
            // _selectedRoomId still holds the value and counts as a selection.
            _selectedIndex = _residents.FindIndex(resident => resident.RoomId == roomId);
            RefreshSelectionVisuals();
            RefreshSubmitButton();
        }

        /// <summary>
        /// Takes the residents as given, without the config filter. Null leaves an empty list.
        /// </summary>
        public void SetResidents(IEnumerable<ResidentConfig> residents)
        {
            _residents.Clear();
            if (residents != null)
            {
                _residents.AddRange(residents);
            }

            ResetSelection();
            RebuildResidentsList();
            RefreshSubmitButton();
        }

        public void SubmitSelectedSuspect()
        {
            // Does nothing until both a service and a non-blank room id exist.
            if (_dailyReportService == null || string.IsNullOrWhiteSpace(_selectedRoomId))
            {
                return;
            }

            _dailyReportService.SubmitReport(_selectedRoomId);
            ShowCongratulate();
            // Runs after the panel swap and re-reads the service's submitted state for the now
            // hidden button.
            RefreshSubmitButton();
        }

        private void RefreshSubmitButton()
        {
            if (_submitButton == null)
            {
                return;
            }

            // Enabled only when a service is set, it reports nothing submitted yet, and a room id
            // is selected.
            _submitButton.interactable = _dailyReportService != null &&
                                         !_dailyReportService.IsReportSubmitted &&
                                         !string.IsNullOrWhiteSpace(_selectedRoomId);
        }

        private void RebuildResidentsList()
        {
            if (_residentsContent == null)
            {
                return;
            }

            // Old buttons are removed first, so button positions restart at 0 and match resident
            // indices.
            ClearResidentButtons();

            for (int i = 0; i < _residents.Count; i++)
            {
                Button button = CreateResidentButton(_residentsContent, _residents[i]);
                
                // The copy gives each lambda its own index. A for loop shares one variable across
                // iterations, so without it every button would select _residents.Count.
                int residentIndex = i;
                button.onClick.AddListener(() => SelectResident(residentIndex));
                _residentButtons.Add(button);
            }

            RefreshSelectionVisuals();
        }

        private void SelectResident(int index)
        {
            // Rejects an index that is outside the current list.
            if (index < 0 || index >= _residents.Count)
            {
                return;
            }

            ResidentConfig resident = _residents[index];
            
            // Rows without a room id, which SetResidents can supply, are shown but cannot be
            // selected.
            if (string.IsNullOrWhiteSpace(resident.RoomId))
            {
                return;
            }

            _selectedIndex = index;
            _selectedRoomId = resident.RoomId;
            RefreshSelectionVisuals();
            RefreshSubmitButton();
        }

        private void RefreshSelectionVisuals()
        {
            for (int residentIndex = 0; residentIndex < _residentButtons.Count; residentIndex++)
            {
                Image image = _residentButtons[residentIndex].GetComponent<Image>();
                // A button without an Image is skipped entirely, so its text is not recoloured
                // either.
                if (image == null)
                {
                    continue;
                }

                bool isSelected = residentIndex == _selectedIndex;
                
                image.color = isSelected
                    ? SelectedResidentColor
                    : NormalResidentColor;
                   
                TMP_Text[] texts = _residentButtons[residentIndex].GetComponentsInChildren<TMP_Text>(true);
                foreach(TMP_Text text in texts)
                {
                    text.color = isSelected ? SelectedTextColor : NormalTextColor;
                }
            }
        }

        private void ClearResidentButtons()
        {
            foreach (Button button in _residentButtons)
            {
                if (button == null)
                {
                    continue;
                }

                // Drops the index lambdas added in RebuildResidentsList along with any other
                // listeners.
                button.onClick.RemoveAllListeners();
                // Destroy is deferred to the end of the frame and is meant for play mode. Outside
                // play mode, DestroyImmediate is used instead.
                if (Application.isPlaying)
                {
                    Destroy(button.gameObject);
                }
                else
                {
                    DestroyImmediate(button.gameObject);
                }
            }

            _residentButtons.Clear();
        }

        private void ResetSelection()
        {
            _selectedRoomId = null;
            _selectedIndex = -1;
            // Showing the content here means a list loaded after a submission returns to the
            // selection view.
            ShowContent();
        }

        private void ShowContent()
        {
            if (_contentPanel != null)
            {
                _contentPanel.SetActive(true);
            }

            if (_submitButton != null)
            {
                _submitButton.gameObject.SetActive(true);
            }

            if (_congratulatePanel != null)
            {
                _congratulatePanel.SetActive(false);
            }
        }

        private void ShowCongratulate()
        {
            if (_contentPanel != null)
            {
                _contentPanel.SetActive(false);
            }

            if (_submitButton != null)
            {
                _submitButton.gameObject.SetActive(false);
            }

            if (_congratulatePanel != null)
            {
                _congratulatePanel.SetActive(true);
            }
        }
        
        private Button CreateResidentButton(RectTransform parent, ResidentConfig resident)
        {
            // A missing prefab throws and stops the rebuild part way through.
            if (_residentButtonPrefab == null)
                throw new MissingReferenceException(nameof(_residentButtonPrefab));

            // Passing false keeps the prefab's local layout under the parent instead of its world
            // position.
            Button button = Instantiate(_residentButtonPrefab, parent, false);
            // For example, prefab "ResidentButton" and room "12" give the name
            // "ResidentButton_12".
            button.name = string.IsNullOrWhiteSpace(resident.RoomId)
                ? _residentButtonPrefab.name
                : _residentButtonPrefab.name + "_" + resident.RoomId;

            TMP_Text[] texts = button.GetComponentsInChildren<TMP_Text>(true);
            // Each value goes to the text named "Name" or "Apartment", or to the first or second
            // text found when no text has that name.
            SetButtonText(texts, "Name", 0, GetResidentDisplayName(resident));
            SetButtonText(texts, "Apartment", 1, GetApartmentDisplayName(resident));

            return button;
        }

        /// <summary>
        /// Falls back in order: FullName, then first name plus surname, then the room id. For
        /// example, FirstName "Ann" with a blank Surname gives "Ann " and trims to "Ann".
        /// </summary>
        private static string GetResidentDisplayName(ResidentConfig resident)
        {
            if (resident == null)
            {
                return string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(resident.FullName))
            {
                return resident.FullName;
            }

            if (string.IsNullOrWhiteSpace(resident.FirstName) && string.IsNullOrWhiteSpace(resident.Surname))
            {
                return resident.RoomId ?? string.Empty;
            }

            return (resident.FirstName + " " + resident.Surname).Trim();
        }

        private static string GetApartmentDisplayName(ResidentConfig resident)
        {
            if (resident == null || string.IsNullOrWhiteSpace(resident.ApartmentNumber))
            {
                return string.Empty;
            }

            // A blank apartment number yields an empty string rather than the fixed label alone.
            return "кв. " + resident.ApartmentNumber;
        }

        private static void SetButtonText(IReadOnlyList<TMP_Text> texts, string childName, int fallbackIndex, string value)
        {
            // If neither the named text nor the text at that position exists, the button text
            // stays as the prefab has it.
            TMP_Text text = FindChildText(texts, childName) ?? GetTextByIndex(texts, fallbackIndex);
            if (text != null)
            {
                text.text = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns the first text whose object name matches, skipping null entries.
        /// </summary>
        private static TMP_Text FindChildText(IEnumerable<TMP_Text> texts, string childName)
        {
            foreach (TMP_Text text in texts)
            {
                if (text != null && text.name == childName)
                {
                    return text;
                }
            }

            return null;
        }

        private static TMP_Text GetTextByIndex(IReadOnlyList<TMP_Text> texts, int index)
        {
            // An index outside the list yields null instead of throwing.
            return index < 0 || index >= texts.Count
                ? null
                : texts[index];
        }
    }
}
