/*
 * Lets an object receive the audio service through one Initialize call.
 */
namespace _Project.Develop.Runtime.Utilities.AudioManagement
{
    public interface IAudioServiceInitializable
    {
        void Initialize(AudioService audioService);
    }
}
