/*
 * Holds one resident's record as inspector-serialized fields exposed through read-only properties.
 * The constructor fills every field except the room id, which it sets to an empty string, so a
 * record gets a room id only from serialized data.
 */
using System;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    [Serializable]
    public class ComputerResidentRecord
    {
        [SerializeField] private string _roomId;
        [SerializeField] private string _fullName;
        [SerializeField] private string _apartmentNumber;
        [SerializeField] private int _age;
        [SerializeField] private string _occupation;
        /// <summary>
        /// Shown in the inspector as a text area of 3 to 10 lines.
        /// </summary>
        [SerializeField, TextArea(3, 10)] private string _notes;

        public ComputerResidentRecord(string fullName, string apartmentNumber, int age, string occupation, string notes)
        {
            _roomId = string.Empty;
            _fullName = fullName;
            _apartmentNumber = apartmentNumber;
            _age = age;
            _occupation = occupation;
            _notes = notes;
        }

        public string RoomId => _roomId;
        public string FullName => _fullName;
        public string ApartmentNumber => _apartmentNumber;
        public int Age => _age;
        public string Occupation => _occupation;
        public string Notes => _notes;
    }
}
