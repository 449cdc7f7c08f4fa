/*
 * Opens the host's Demo and DLCDemo scenes directly by name and checks what a player meets there:
 * DLC rows that download, load and spawn their packs, the audio visualiser and the
 * render-to-texture camera, a tappable zombie, the camera switch with its scene reset, and the
 * site and menu buttons. Each test advances frames with Engine.Run, WaitFor or WaitForDownload and
 * taps through host commands or Engine.Tap. It then reads components found by object name or by
 * type.
 */
using System.IO;
using System.Linq;
using Game.CameraFeatures;
using NPC.Character;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 29-30: the host's DLCDemo and Demo scenes, started as `--scene NAME` starts them.
    /// </summary>
    public class ComponentTests : GameTest
    {
        /// <summary>
        /// Unlike StartGame, which begins at build index 0, this passes the scene name so the host
        /// opens that scene at once.
        /// </summary>
        void Open(string scene)
        {
            Host.Program.Start(ConfigsUrl, DataPath, scene);
        }

        [Fact]
        public void DlcDemoListsThePacksAndDownloadsLoadsAndSpawnsOne()
        {
            Open("DLCDemo");

            // The two rows exist only once the DLC list has downloaded, so this waits with the
            // real-time sleep that lets the download go on.
            Assert.True(WaitForDownload(() => Object.FindObjectsOfType<DLCLoaderViewController>().Length == 2));
            Engine.Step();
            var row = Find<DLCLoaderViewController>("Pack");
            Do("tap Pack/LoadButton");
            // A ZombieWalker in the scene shows the pack has been downloaded, loaded and spawned;
            // the row's texts and its hiding are checked only after that.
            Assert.True(WaitForDownload(() => Host.Program.Find("ZombieWalker") != null));
            Assert.Equal("zombies", row.title.text);
            Assert.Equal("Load complete", row.info.text);
            Assert.False(row.gameObject.activeSelf);
            Assert.True(File.Exists(Path.Combine(DataPath, "DLC", "zombies")));
            Assert.NotNull(Host.Program.Find("ZombieRunner"));
        }

        [Fact]
        public void TwoPacksDownloadedBeforeEitherIsLoadedEachSpawnOnce()
        {
            Open("DLCDemo");
            Assert.True(WaitForDownload(() => Object.FindObjectsOfType<DLCLoaderViewController>().Length == 2));
            Engine.Step();

            // Both taps in one frame, and both downloads done before the next frame runs.
            foreach (var row in Object.FindObjectsOfType<DLCLoaderViewController>())
                Engine.Tap(row.loadButton.gameObject);
            // A second of real time with no frames run lets both downloads finish before either
            // pack is loaded, which is the case under test.
            System.Threading.Thread.Sleep(1000);
            // The query is lazy, so each Count() inside the wait below looks at the objects anew;
            // the filter leaves out the clones whose names start with Pack.
            var spawned = Engine.AllObjects().Select(g => g.name).Where(n => n.EndsWith("(Clone)") && !n.StartsWith("Pack")).OrderBy(n => n);
            Assert.True(WaitForDownload(() => spawned.Count() >= 4));
            // Exactly these four sorted names, with no repeats, shows that neither pack spawned
            // twice.
            Assert.Equal(new[] { "Barricade(Clone)", "BurnedBus(Clone)", "ZombieRunner(Clone)", "ZombieWalker(Clone)" }, spawned);
        }

        [Fact]
        public void VisualiserAndRenderToTextureRunFromTheSceneStart()
        {
            Open("Demo");
            var rtt = Camera.main.GetComponent<CameraRenderToTexture>();
            var first = rtt.targetMaterial.mainTexture;
            Engine.Run(0.5f);

            var vis = Object.FindObjectOfType<AudioVisualizer>();
            Assert.Equal(10, vis.lineRenderer.positionCount);
            Assert.Equal(vis.transform.position + new Vector3(90, 0, 0), vis.lineRenderer.GetPosition(9));
            Assert.Equal(new Vector2(90, 0), vis.uiLineRenderer.Points[9]);
            Assert.Equal(1000f, vis.waveSpeed);
            Assert.Equal(0.01f, vis.waveFrequency);
            Assert.Equal(64, rtt.targetMaterial.mainTexture.width);
            Assert.NotSame(first, rtt.targetMaterial.mainTexture);
            // The texture of the frame before is destroyed as the next one replaces it.
            var shown = rtt.targetMaterial.mainTexture;
            Engine.Run(0.1f);
            // A destroyed Unity object compares equal to null through Object's ==, so this checks
            // the destruction and not a missing reference.
            Assert.True(shown == null);
            Assert.Null(rtt.renderCamera.targetTexture);
        }

        [Fact]
        public void TapOnTheZombieClicksItAndKillsIt()
        {
            Open("Demo");
            var zombie = Find<NPCCharacterDamage>("Zombie");
            Engine.Run(0.2f);
            // Frames alone must not kill it; only the tap below should.
            Assert.False(zombie.IsKilled());

            Do("tap Zombie");
            Assert.True(zombie.IsKilled());
        }

        [Fact]
        public void CameraSwitchCyclesAndLevelResetReloadsTheScene()
        {
            Open("Demo");
            var cameras = Object.FindObjectOfType<CameraSwitch>();
            Assert.Contains("CameraName: Front", Screen());
            Do("tap NextCameraBut");
            Assert.Contains("CameraName: Side", Screen());
            // After one tap only the second of the three camera objects is active.
            Assert.Equal(new[] { false, true, false }, cameras.objects.Select(o => o.activeSelf));
            Do("tap NextCameraBut");
            Do("tap NextCameraBut");
            Assert.Contains("CameraName: Front", Screen());
            // A fourth tap leaves Side showing, so seeing Front after the reset proves the reset
            // restored the start.
            Do("tap NextCameraBut");

            Do("tap ResetBut");
            // The old CameraSwitch compares to null because the reload destroyed it.
            Assert.True(cameras == null);
            Assert.Equal("Demo", Scene);
            Assert.Contains("CameraName: Front", Screen());
        }

        [Fact]
        public void SceneAndUrlLoaderOpensUrlsAndClosesThePauseMenuToLoadTheMenu()
        {
            Open("Demo");
            var log = CaptureLog();
            Do("tap SiteBut");
            Assert.Contains("https://example.org/", log.ToString());

            // Pausing first shows that the menu button sets timeScale back to 1 on its way out.
            Time.timeScale = 0;
            Do("tap MenuBut");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("Menu", Scene);
        }
    }
}
