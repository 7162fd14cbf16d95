/*
 * Stores text by key: read it, write it, and check that a key exists.
 */
namespace _Project.Develop.Runtime.Utilities.DataManagement.DataRepository
{
    public interface IDataRepository
    {
        string Read(string key);
        void Write(string key, string serializedData);
        bool Exists(string key);
    }
}
