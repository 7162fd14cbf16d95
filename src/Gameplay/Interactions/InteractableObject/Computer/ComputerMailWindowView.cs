/*
 * Builds a clickable list of mail messages and shows the selected one in a reader panel
 * instantiated from a prefab. Awake and SetMessages rebuild the button list from _messages and
 * select the first entry. AddMessage appends and rebuilds, and selects only when nothing is
 * selected. Each selection destroys the previous reader panel under _readerPanelParent, picks the
 * plain or with-button prefab for that message, instantiates it, calls Show and then recolours the
 * buttons. Objects are removed with Destroy in play mode and DestroyImmediate otherwise.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    public class ComputerMailWindowView : MonoBehaviour
    {
        /// <summary>
        /// Button i selects index i, so the order of this list is the order on screen.
        /// </summary>
        [SerializeField] private List<ComputerMailMessage> _messages = new List<ComputerMailMessage>();
        [SerializeField] private RectTransform _messagesContent;
        [SerializeField] private Button _messageButtonPrefab;
        [SerializeField] private RectTransform _readerPanelParent;
        [SerializeField] private ComputerMailReaderPanelView _readerPanelPrefab;
        [SerializeField] private ComputerMailReaderPanelView _readerPanelWithButtonPrefab;

        /// <summary>
        /// Buttons made by RebuildMessagesList, index-aligned with _messages.
        /// </summary>
        private readonly List<Button> _messageButtons = new List<Button>();

        /// <summary>
        /// -1 means no message is selected.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// ClearReaderPanel nulls this reference and finds panels to destroy by searching the
        /// parent's children, not through this field.
        /// </summary>
        private ComputerMailReaderPanelView _readerPanel;

        private void Awake()
        {
            RebuildMessagesList();

            if (_messages.Count > 0)
            {
                SelectMessage(0);
            }
        }

        private void OnDestroy()
        {
            ClearMessageButtons();
            ClearReaderPanel();
        }

        /// <summary>
        /// The list is copied, so later changes to the caller's list are not seen; the message
        /// objects themselves are shared. Null gives an empty list and leaves no panel shown.
        /// </summary>
        public void SetMessages(List<ComputerMailMessage> messages)
        {
            ClearMessageButtons();

            _messages = messages != null ? new List<ComputerMailMessage>(messages) : new List<ComputerMailMessage>();
            _selectedIndex = -1;
            ClearSelectedMessage();

            RebuildMessagesList();

            if (_messages.Count > 0)
            {
                SelectMessage(0);
            }
        }

        private void ClearSelectedMessage()
        {
            ClearReaderPanel();
        }

        public void AddMessage(string sender, string subject, string content)
        {
            // Appending leaves existing indices unchanged, so the current selection and its
            // highlight survive the rebuild.
            _messages.Add(new ComputerMailMessage(sender, subject, content, false));
            RebuildMessagesList();

            // Selects index 0 when nothing was selected, for example when the list was empty
            // before this call.
            if (_selectedIndex < 0)
            {
                SelectMessage(0);
            }
        }

        private void RebuildMessagesList()
        {
            if (_messagesContent == null)
            {
                return;
            }

            // This also destroys any other children of _messagesContent, not only the tracked
            // buttons.
            ClearMessageButtons();

            for (int i = 0; i < _messages.Count; i++)
            {
                Button button = CreateMessageButton(_messagesContent, _messages[i]);
                // Each lambda captures its own copy of the loop index, so every button selects its
                // own message.
                int messageIndex = i;
                button.onClick.AddListener(() => SelectMessage(messageIndex));
                _messageButtons.Add(button);
            }

            RefreshSelectionVisuals();
        }

        /// <summary>
        /// An out-of-range index is ignored and the selection is left unchanged.
        /// </summary>
        private void SelectMessage(int index)
        {
            if (index < 0 || index >= _messages.Count)
            {
                return;
            }

            _selectedIndex = index;
            ComputerMailMessage message = _messages[index];

            ShowReaderPanel(message);

            RefreshSelectionVisuals();
        }

        private void ShowReaderPanel(ComputerMailMessage message)
        {
            if (_readerPanelParent == null)
            {
                return;
            }

            ClearReaderPanel();

            ComputerMailReaderPanelView readerPanelPrefab = GetReaderPanelPrefab(message);
            if (readerPanelPrefab == null)
            {
                return;
            }

            _readerPanel = Instantiate(readerPanelPrefab, _readerPanelParent, false);
            _readerPanel.Show(message);
        }

        /// <summary>
        /// The with-button prefab is used only when the message asks for it and that prefab is
        /// assigned. Otherwise the plain prefab is used; if it is null, no panel is shown.
        /// </summary>
        private ComputerMailReaderPanelView GetReaderPanelPrefab(ComputerMailMessage message)
        {
            if (message != null && message.UseReaderPanelWithButton && _readerPanelWithButtonPrefab != null)
            {
                return _readerPanelWithButtonPrefab;
            }

            return _readerPanelPrefab;
        }

        private void RefreshSelectionVisuals()
        {
            for (int i = 0; i < _messageButtons.Count; i++)
            {
                Image image = _messageButtons[i].GetComponent<Image>();
                if (image == null)
                {
                    continue;
                }

                // The selected button gets the blue tint; all others get the same off-white that
                // CreateDefaultMessageButton uses.
                image.color = i == _selectedIndex
                    ? new Color(0.78f, 0.84f, 0.96f, 1f)
                    : new Color(0.94f, 0.94f, 0.91f, 1f);
            }
        }

        /// <summary>
        /// Runs in two passes: tracked buttons lose their listeners and are destroyed, then every
        /// remaining child of _messagesContent is destroyed as well.
        /// </summary>
        private void ClearMessageButtons()
        {
            foreach (Button button in _messageButtons)
            {
                if (button == null)
                {
                    continue;
                }

                button.onClick.RemoveAllListeners();

                if (Application.isPlaying)
                {
                    Destroy(button.gameObject);
                }
                else
                {
                    DestroyImmediate(button.gameObject);
                }
            }

            _messageButtons.Clear();

            if (_messagesContent == null)
            {
                return;
            }

            // Iterates backwards so DestroyImmediate, which detaches children at once, cannot
            // shift indices not yet visited.
            for (int i = _messagesContent.childCount - 1; i >= 0; i--)
            {
                Transform child = _messagesContent.GetChild(i);
                if (Application.isPlaying)
                {
                    Destroy(child.gameObject);
                }
                else
                {
                    DestroyImmediate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Removes only children that carry a ComputerMailReaderPanelView; other children of the
        /// parent are kept.
        /// </summary>
        private void ClearReaderPanel()
        {
            _readerPanel = null;

            if (_readerPanelParent == null)
            {
                return;
            }

            for (int i = _readerPanelParent.childCount - 1; i >= 0; i--)
            {
                Transform child = _readerPanelParent.GetChild(i);
                if (child.GetComponent<ComputerMailReaderPanelView>() == null)
                {
                    continue;
                }

                if (Application.isPlaying)
                {
                    Destroy(child.gameObject);
                }
                else
                {
                    DestroyImmediate(child.gameObject);
                }
            }
        }

        /// <summary>
        /// With a prefab, the texts on children named "Sender" and "Subject" are filled in. The
        /// instance is renamed to the prefab name, dropping Unity's "(Clone)" suffix.
        /// </summary>
        private Button CreateMessageButton(RectTransform parent, ComputerMailMessage message)
        {
            if (_messageButtonPrefab == null)
            {
                return CreateDefaultMessageButton(parent, message);
            }

            Button button = Instantiate(_messageButtonPrefab, parent, false);
            button.name = _messageButtonPrefab.name;

            SetMessageButtonText(button.transform, "Sender", message.Sender);
            SetMessageButtonText(button.transform, "Subject", message.Subject);

            return button;
        }

        private static void SetMessageButtonText(Transform button, string childName, string value)
        {
            TMP_Text text = FindChildText(button, childName);
            if (text != null)
            {
                text.text = value;
            }
        }

        /// <summary>
        /// Includes inactive children and returns the first name match in hierarchy order, or null
        /// when there is none.
        /// </summary>
        private static TMP_Text FindChildText(Transform parent, string childName)
        {
            TMP_Text[] texts = parent.GetComponentsInChildren<TMP_Text>(true);

            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i].name == childName)
                {
                    return texts[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Fallback button 54 units tall, stretched across the parent's width and hung from its top
        /// edge. The layout stacks Sender and Subject at 20 each: padding 5 + 20 + spacing 2 + 20 +
        /// padding 4 = 51, which fits.
        /// </summary>
        private static Button CreateDefaultMessageButton(RectTransform parent, ComputerMailMessage message)
        {
            GameObject buttonObject = new GameObject(
                "MessageButton",
                typeof(RectTransform),
                typeof(Image),
                typeof(Button));
            buttonObject.transform.SetParent(parent, false);

            RectTransform rect = buttonObject.GetComponent<RectTransform>();
            rect.anchorMin = new Vector2(0f, 1f);
            rect.anchorMax = new Vector2(1f, 1f);
            rect.pivot = new Vector2(0.5f, 1f);
            rect.sizeDelta = new Vector2(0f, 54f);

            Image image = buttonObject.GetComponent<Image>();
            image.color = new Color(0.94f, 0.94f, 0.91f, 1f);

            VerticalLayoutGroup layout = buttonObject.AddComponent<VerticalLayoutGroup>();
            layout.padding = new RectOffset(8, 8, 5, 4);
            layout.spacing = 2f;
            layout.childControlWidth = true;
            layout.childControlHeight = false;
            layout.childForceExpandWidth = true;
            layout.childForceExpandHeight = false;

            TMP_Text sender = CreateText("Sender", buttonObject.transform, message.Sender, 13, FontStyles.Bold);
            TMP_Text subject = CreateText("Subject", buttonObject.transform, message.Subject, 12, FontStyles.Normal);
            subject.color = new Color(0.12f, 0.12f, 0.12f, 1f);

            LayoutElement senderLayout = sender.gameObject.AddComponent<LayoutElement>();
            senderLayout.preferredHeight = 20f;
            LayoutElement subjectLayout = subject.gameObject.AddComponent<LayoutElement>();
            subjectLayout.preferredHeight = 20f;

            return buttonObject.GetComponent<Button>();
        }

        /// <summary>
        /// Text that is too long for its rect is cut off with an ellipsis instead of overflowing.
        /// </summary>
        private static TMP_Text CreateText(string name, Transform parent, string value, int fontSize, FontStyles fontStyle)
        {
            GameObject textObject = new GameObject(name, typeof(RectTransform), typeof(TextMeshProUGUI));
            textObject.transform.SetParent(parent, false);

            TextMeshProUGUI text = textObject.GetComponent<TextMeshProUGUI>();
            text.text = value;
            text.fontSize = fontSize;
            text.fontStyle = fontStyle;
            text.color = Color.black;
            text.alignment = TextAlignmentOptions.Left;
            text.overflowMode = TextOverflowModes.Ellipsis;

            return text;
        }
    }
}
