/*
 * Starts the whole game against the test config server and follows it through the loading scene
 * into the tutorial, the menu or a location, reading screen text and AppData on the way. Packs are
 * checked through DLCManagerSingleton. Before the start, some tests patch or remove config and DLC
 * list files on the server to bring out the error and retry dialogs. Tests that skip the tutorial
 * mark it completed before calling StartGame.
 */
using System.IO;
using System.Linq;
using GrandSniperZombieShow;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 1-5: app start, remote config, DLC packs, loading screen, one-button dialog.
    /// </summary>
    public class StartTests : GameTest
    {
        /// <summary>
        /// Without a completed tutorial, the start opens the tutorial, gives the starting gold from
        /// the settings and logs the first tutorial step; with it completed, the menu opens and
        /// gold stays 0.
        /// </summary>
        [Theory]
        [InlineData(false, "Tutorial")]
        [InlineData(true, "Menu")]
        public void AppStartOpensTheTutorialOrTheMenuThroughTheLoadingScreen(bool tutorialCompleted, string scene)
        {
            if (tutorialCompleted)
                AppData.SetTutorialCompleted();
            // The log is captured before the start so that the tutorial step message can be found.
            var log = CaptureLog();
            StartGame();

            Assert.True(Opened(AppData.LoadingSceneName, download: true));
            Assert.True(Opened(scene));
            Assert.Equal(tutorialCompleted ? 0 : AppData.settings.playerSettings.startGoldCount, AppData.GetGoldCount());
            Assert.Equal(!tutorialCompleted, log.ToString().Contains("Metrica: Tutorial {StepId: 1}"));
        }

        [Fact]
        public void TheFirstConfigAndTheLanguageFilesComeFromTheConfigServer()
        {
            // Choosing Russian before the start makes the game fetch the Russian language file,
            // whose text for this key is checked.
            PlayerPrefs.SetString("Language", "Russian");
            StartGame();

            Assert.True(WaitForDownload(() => HTTPConfigsController.Instanse.IsReady));
            Assert.Equal("Локация не готова", Localization.Instanse["DlcActivatingError.Header"]);
        }

        [Fact]
        public void ALocationsPacksAreDownloadedCheckedAndLoadedBeforeItOpens()
        {
            AppData.SetTutorialCompleted();
            StartGame();
            Assert.True(Opened("Menu", download: true));
            // Both packs must be fully downloaded before they are activated.
            Assert.True(WaitForDownload(() => DLCManagerSingleton.Instanse.GetDownloadedProgressDLC(new[] { "zombies", "day_city" }, false, false) == 100));
            // Two overlapping activations: the second one's loads of the same packs fail and change nothing.
            Assert.True(DLCManagerSingleton.Instanse.TrySetActiveDLC(new[] { "zombies", "day_city" }, null));
            Assert.True(DLCManagerSingleton.Instanse.TrySetActiveDLC(new[] { "zombies", "day_city" }, null));

            // The loading scene waits for a tap once the location's packs are loaded.
            AppData.LoadSceneAsyncBullet(SceneType.Location5);
            Assert.True(WaitForScreen(Words.tap_screen_to_continue));
            // The active packs' GameObject assets, sorted by name, are exactly these four.
            Assert.Equal(new[] { "Barricade", "BurnedBus", "ZombieRunner", "ZombieWalker" },
                DLCManagerSingleton.Instanse.LoadAllAssetsFromActiveDLC<GameObject>().Select(a => a.name).OrderBy(n => n));
            Do("tap ProceedBut");
            Assert.True(Opened("Location5"));
        }

        [Fact]
        public void APackThatFailsItsCheckShowsDlcActivatingErrorAndReturnsToTheStart()
        {
            AppData.SetTutorialCompleted();
            // The zombies pack's hash in the served DLC list is replaced with "0", so that pack
            // fails its check.
            StartGame(ServeConfigs("GrandSniper/1.0/1/DLCList[Android].json", s => s.Replace("D149AF8A39B3F89568E87BC21B7E93D0", "0")));
            Assert.True(Opened("Menu", download: true));

            AppData.LoadSceneAsyncBullet(SceneType.Location4);
            Assert.True(WaitForScreen("Location not ready", download: true));
            // The failed check keeps the game out of Location4, and the dialog's button restarts
            // from AppLoader.
            Assert.NotEqual("Location4", Scene);
            Do("tap DialogButton");
            Assert.True(Opened("AppLoader"));
        }

        [Fact]
        public void TheStartWaitsForTheDLCListThroughItsRetriesThenDownloadsThePacks()
        {
            AppData.SetTutorialCompleted();
            // The DLC list that ServeConfigs wrote under DataPath is read and then deleted, so the
            // start cannot get it.
            string configs = ServeConfigs(), list = Path.Combine(DataPath, "server", "configs", "GrandSniper/1.0/1/DLCList[Android].json");
            string text = File.ReadAllText(list);
            File.Delete(list);
            StartGame(configs);
            Assert.True(WaitForScreen("The list of game content could not be loaded.", download: true));
            // While the list is missing, the start does not reach the menu within 10 s of retries.
            Assert.False(WaitFor(() => Scene == "Menu", 10));

            // Putting the file back and retrying lets the start finish and download both packs.
            File.WriteAllText(list, text);
            Do("tap DialogButton");
            Assert.True(Opened("Menu", download: true));
            Assert.True(WaitForDownload(() => DLCManagerSingleton.Instanse.GetDownloadedProgressDLC(new[] { "zombies", "day_city" }, false, false) == 100));
        }

        [Fact]
        public void TheLoadingScreenRevealsTheMissionThenTheProceedTapOpensIt()
        {
            AppData.SetTutorialCompleted();
            StartGame();
            Assert.True(Opened("Menu", download: true));
            // The mission card is set before loading so that the loading screen can describe it.
            AppData.SetCurrentMissionCard(Resources.Load<MissionCard>("Missions/XKillsInMinimumTime"));

            AppData.LoadSceneAsyncBullet(SceneType.Location1);
            Assert.True(WaitForScreen(Words.tap_screen_to_continue, download: true));
            // Once 02:00 appears, the screen also shows the mission number, its description with
            // 10 kills, the times and a full progress bar.
            Assert.True(WaitForScreen("02:00", 5));
            string screen = Screen();
            foreach (var text in new[] { Words.mission + " 1", string.Format(Words.Get("mission_XKillsInMinimumTime"), 10), ": 10", "01:00", "01:30", "[fill 100%]" })
                Assert.Contains(text, screen);
            // The game stays on the loading scene until ProceedBut is tapped.
            Assert.Equal(AppData.LoadingSceneName, Scene);

            Do("tap ProceedBut");
            Assert.True(Opened("Location1"));
        }

        [Fact]
        public void TheOneButtonDialogShowsItsKeysTextsAndCompletesWhenClosed()
        {
            StartGame();
            bool pressed = false;
            // The NeedUpdate dialog's task is already complete when it returns, and its callback
            // runs only on the button tap.
            var shown = AbstractUIManager.OneButtonDialog(new DialogLocalization("NeedUpdate"), () => pressed = true);
            Assert.True(shown.IsCompleted);
            Assert.Contains("Update available", Screen());
            Assert.Contains("A new version of the game is available.", Screen());
            Do("tap DialogButton");
            Assert.True(pressed);
            // Closing a dialog removes its object from the scene.
            Assert.Null(Program.Find("OneButtonDialog"));

            // Without a callback, the ForceUpdate dialog's task stays open until the close button
            // is tapped.
            var closed = AbstractUIManager.OneButtonDialog(new DialogLocalization("ForceUpdate"));
            Assert.Contains("Update required", Screen());
            Assert.False(closed.IsCompleted);
            Do("tap DialogCloseButton");
            Assert.True(closed.IsCompleted);
            Assert.Null(Program.Find("OneButtonDialog"));
        }
    }
}
