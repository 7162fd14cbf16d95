/*
 * Holds the gameplay scene's three UI parents, set in the inspector: HUD, popups, and effects
 * drawn over popups.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    public class GameplayUIRoot : MonoBehaviour
    {
        [field: SerializeField] public Transform HUDLayer { get; private set; }
        [field: SerializeField] public Transform PopupsLayer { get; private set; }
        [field: SerializeField] public Transform VFXOverPopupsLayer { get; private set; }
    }
}
