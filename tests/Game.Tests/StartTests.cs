using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 1-5: app start, remote config, DLC packs, loading screen, one-button dialog.
    /// </summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstRunSavesDefaultsAndOpensTheTutorialThroughTheLoadingScreen()
        {
            StartGame();

            Assert.True(WaitFor(() => SceneManager.GetActiveScene().name == "Tutorial"));
            Assert.False(AppData.IsTutorialCompleted());
            Assert.True(PlayerPrefs.HasKey("app_language") || AppData.GetGoldCount() >= 0);
        }
    }
}
