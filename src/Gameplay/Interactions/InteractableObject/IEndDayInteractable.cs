namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject
{
    /// <summary>
    /// Marks the object that ends the day when interacted with.
    /// </summary>
    public interface IEndDayInteractable
    {
    }
}
