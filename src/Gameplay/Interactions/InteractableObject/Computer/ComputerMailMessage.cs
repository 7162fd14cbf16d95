/*
 * Holds one mail entry: sender, subject, body, and whether it opens in the reader panel with a
 * button. The properties are serialized through their backing fields, so entries can be edited in
 * the inspector while other code can only read them. The body is edited in a text box 5 to 10
 * lines tall.
 */
using System;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    [Serializable]
    public class ComputerMailMessage
    {
        public ComputerMailMessage(string sender, string subject, string content, bool useReaderPanelWithButton)
        {
            Sender = sender;
            Subject = subject;
            Content = content;
            UseReaderPanelWithButton = useReaderPanelWithButton;
        }

        [field: SerializeField] public string Sender { get; private set; }
        [field: SerializeField] public string Subject { get; private set; }
        [field: SerializeField, TextArea(5, 10)] public string Content { get; private set; }
        [field: SerializeField] public bool UseReaderPanelWithButton { get; private set; }
    }
}
