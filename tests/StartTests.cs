using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheLoadingScreenThenTheMainMenu()
        {
            var session = new GameSession().Run("wait 0.5");
            Assert.True(session.Shows("Загрузка..."));

            session.Run("wait 2");

            Assert.Equal("MainMenu", UnityEngine.Host.ActiveSceneName);
            Assert.True(session.Shows("Играть"));
            Assert.False(session.Shows("Загрузка..."));
        }
    }
}
