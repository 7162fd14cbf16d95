/*
 * Saved player data; it has no members, so its JSON is an empty object.
 */
namespace _Project.Develop.Runtime.Utilities.DataManagement.DataProviders
{
    public class PlayerData : ISaveData
    {
    }
}
