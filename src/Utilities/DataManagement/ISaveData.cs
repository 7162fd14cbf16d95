namespace _Project.Develop.Runtime.Utilities.DataManagement
{
    /// <summary>
    /// Marks data that can be saved and loaded.
    /// </summary>
    public interface ISaveData
    {
    }
}
