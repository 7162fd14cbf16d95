namespace _Project.Develop.Runtime.Utilities.SceneManagement
{
    /// <summary>
    /// Marks what a scene is given when it is switched to.
    /// </summary>
    public interface IInputSceneArgs
    {
    }
}
