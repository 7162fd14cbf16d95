/*
 * Gives the storage key used for a save data type.
 */
namespace _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage
{
    public interface IDataKeysStorage
    {
        string GetKeyFor<TData>() where TData : ISaveData;
    }
}
