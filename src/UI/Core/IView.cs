namespace _Project.Develop.Runtime.UI.Core
{
    /// <summary>
    /// Marks a component that ViewFactory may create from a prefab.
    /// </summary>
    public interface IView
    {
    }
}
