using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    /// <summary>
    /// A dossier window's parts. Its ComputerWindowView is left unwired in the prefab and set up
    /// here, titled with the resident's name.
    /// </summary>
    public class ComputerResidentDossierView : MonoBehaviour
    {
        [SerializeField] private ComputerWindowView _window;
        [SerializeField] private RectTransform _dragArea;
        [SerializeField] private Button _closeButton;
        [SerializeField] private TMP_Text _title;
        [SerializeField] private TMP_Text _details;

        public ComputerWindowView Window => _window;

        public void Initialize(ComputerResidentRecord record)
        {
            _window.Initialize(record.FullName, transform as RectTransform, _dragArea, _closeButton, _title);
            _details.text = $"Квартира: {record.ApartmentNumber}\nВозраст: {record.Age}\n"
                + $"Род занятий: {record.Occupation}\n\n{record.Notes}";
        }
    }
}
