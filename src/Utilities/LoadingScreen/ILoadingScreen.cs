namespace _Project.Develop.Runtime.Utilities.LoadingScreen
{
    public interface ILoadingScreen
    {
        /// <summary>
        /// Shows the given text, or the default one when it is null or empty.
        /// </summary>
        void Show(string text = null);
        void Hide();
    }
}
