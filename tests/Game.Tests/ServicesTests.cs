/*
 * Exercises the services behind the game's start against the local config server and against free
 * local ports where nothing answers. It covers DLCManager downloading and hash-checking a pack,
 * HTTPConfigsController falling back across mirrors, the start's retry dialog, and the update
 * dialogs driven by a patched Android.json. The DLC test waits by polling progress with short
 * sleeps, while the others use the base class's wait helpers.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GrandSniperZombieShow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules under jobs 1-5: DLC download checks, config mirrors, an absent server, update dialogs.
    /// </summary>
    public class ServicesTests : GameTest
    {
        const string ZombiesHash = "D149AF8A39B3F89568E87BC21B7E93D0";

        /// <summary>
        /// Rows give the pack's URL list, with dead being a free local port, the hash it must match
        /// and the final progress: a good URL reached directly or after a dead one gives 100, a
        /// wrong hash stops at 99, and only dead URLs give -1.
        /// </summary>
        [Theory]
        [InlineData("good", ZombiesHash, 100)]
        [InlineData("dead good", ZombiesHash, 100)]
        [InlineData("good", "F0A73E0ECA76E4C257C7A46D3B3AB30A", 99)]
        [InlineData("dead", ZombiesHash, -1)]
        public void AStalePackIsDownloadedAndCountsOnlyWhenItsHashMatches(string urls, string hash, int progress)
        {
            // A stale file of the pack is already on the device.
            Directory.CreateDirectory(Path.Combine(DataPath, "DLC"));
            File.WriteAllText(Path.Combine(DataPath, "DLC", "zombies"), "stale");
            // The good URL points at the pack on the config server under the game's path.
            string good = ConfigsUrl + "GrandSniper/1.0/1/DLC/zombies", dead = $"http://127.0.0.1:{FreePort()}/zombies";
            var manager = new GameObject("DLC").AddComponent<DLCManager>();
            manager.Init(new DLCManager.DLCConfig { DLCList = new[] { new DLCManager.DLCListItem
                { Name = "zombies", Hash = hash, URL = urls.Split(' ').Select(u => u == "dead" ? dead : good).ToArray() } } });
            var names = new[] { "zombies" };

            // The first call, with its second argument true, reports 0 because the stale file does
            // not count.
            Assert.Equal(0, manager.GetDownloadedProgressDLC(names, true, false));
            // Polls for up to 300 × 10 ms, about 3 s, until the expected value appears.
            for (int i = 0; i < 300 && manager.GetDownloadedProgressDLC(names, false, false) != progress; i++)
                Thread.Sleep(10);
            // The extra 200 ms checks that the value holds and was not just passed on the way.
            Thread.Sleep(200);
            Assert.Equal(progress, manager.GetDownloadedProgressDLC(names, false, false));
        }

        [Fact]
        public async Task ConfigsComeFromTheNextMirrorWhenTheFirstFails()
        {
            var configs = new GameObject("Configs").AddComponent<HTTPConfigsController>();
            // The first mirror is a free local port, so loading must fall over to the real config
            // server.
            configs.ConfigsUrls = new[] { $"http://127.0.0.1:{FreePort()}/configs/", ConfigsUrl };

            var english = HTTPConfigsController.LoadConfig("Languages/English.txt");
            Assert.True(WaitForDownload(() => english.IsCompleted));
            // The key's English text shows that the file came from the second mirror.
            Assert.Contains("DlcActivatingError.Header|Location not ready", await english);
            // The mirror that answered is asked first from then on.
            Assert.Equal(ConfigsUrl, configs.ConfigsUrls[0]);
        }

        [Fact]
        public void AServerThatDoesNotAnswerShowsFirstConfigNotAvailableAndRetries()
        {
            int port = FreePort();
            // The game starts against a port where no server listens yet.
            StartGame($"http://127.0.0.1:{port}/configs/");
            Assert.True(WaitForScreen("No connection", download: true));
            Do("tap DialogButton");
            // A tap retries, and while the server is still absent the same dialog returns.
            Assert.True(WaitForScreen("No connection", download: true));

            // Serving configs on that same port lets the next retry succeed.
            ServeConfigs(port: port);
            Do("tap DialogButton");
            Assert.True(WaitForDownload(() => HTTPConfigsController.Instanse.IsReady));
            Assert.DoesNotContain("No connection", Screen());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnOutdatedVersionShowsTheUpdateDialogAndOnlyASoftOneLetsTheGameGoOn(bool force)
        {
            // The version config is patched to need an update, forced or not, by replacing its
            // JSON flags.
            StartGame(ServeConfigs("GrandSniper/1.0/Android.json", s => s.Replace("\"NeedUpdate\": false", "\"NeedUpdate\": true")
                .Replace("\"ForceUpdate\": false", "\"ForceUpdate\": " + force.ToString().ToLower())));
            Assert.True(WaitForScreen("DialogButton [tap]", download: true));

            if (!force)
                Do("tap DialogCloseButton");
            // Only the soft dialog can be closed; with a forced update the configs do not become
            // ready within 5 s.
            Assert.Equal(!force, WaitForDownload(() => HTTPConfigsController.Instanse.IsReady, 5));
        }
    }
}
