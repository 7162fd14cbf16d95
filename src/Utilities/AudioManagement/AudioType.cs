/*
 * Two audio categories: Sound and Music.
 */
namespace _Project.Develop.Runtime.Utilities.AudioManagement
{
    public enum AudioType
    {
        Sound,
        Music
    }
}
