using System;
using System.IO;
using System.Linq;
using Game.CameraFeatures;
using GrandSniperZombieShow;
using NPC.Character;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static Host.Inspector;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 29-30: components no host scene holds, each in the small scene it needs, built with
    /// the host's Inspector helpers and started as a scene.
    /// </summary>
    public class ComponentTests : GameTest
    {
        int _builds;

        /// <summary>
        /// Registers the host's scenes and prefabs, then opens a scene the builder makes.
        /// </summary>
        void Open(Action build)
        {
            Host.Scenes.RegisterAll(ConfigsUrl);
            Engine.RegisterScene("Demo", () => { _builds++; build(); FillScene(); });
            SceneManager.LoadScene("Demo");
            Engine.Step();
        }

        static T Cam<T>(Vector3 at) where T : Component
        {
            var cam = new GameObject("Main Camera", typeof(Camera), typeof(T));
            cam.tag = "MainCamera";
            cam.transform.position = at;
            return cam.GetComponent<T>();
        }

        [Fact]
        public void DlcDemoListsThePacksAndDownloadsLoadsAndSpawnsOne()
        {
            Open(() =>
            {
                new GameObject("Configs").AddComponent<HTTPConfigsController>().ConfigsUrls = new[] { ConfigsUrl };
                var demo = Add<DLCControllerExample>(null, "DLCDemo");
                demo.donor = Add<DLCLoaderViewController>(demo.transform, "Pack");
            });

            Assert.True(WaitForDownload(() => Object.FindObjectsOfType<DLCLoaderViewController>().Length == 2));
            Engine.Step();
            var row = Host.Program.Find("Pack").GetComponent<DLCLoaderViewController>();
            Do("tap Pack/LoadButton");
            Assert.True(WaitForDownload(() => Host.Program.Find("ZombieWalker") != null));
            Assert.Equal("zombies", row.title.text);
            Assert.Equal("Load complete", row.info.text);
            Assert.False(row.gameObject.activeSelf);
            Assert.True(File.Exists(Path.Combine(DataPath, "DLC", "zombies")));
            Assert.NotNull(Host.Program.Find("ZombieRunner"));
        }

        [Fact]
        public void AudioVisualiserDrawsTheWaveTheAnalyserDrives()
        {
            AudioVisualizer vis = null;
            Open(() =>
            {
                vis = Add<AudioVisualizer>(null, "Visualizer");
                vis.transform.position = new Vector3(0, 5, 0);
                vis.lengthOfLineRenderer = 100;
                vis.lineRenderer = vis.gameObject.AddComponent<LineRenderer>();
                vis.uiLineRenderer = Add<UILineRenderer>(vis.transform, "Line");
                var analyzer = vis.gameObject.AddComponent<AudioAnalyzer>();
                analyzer.audioVisualizer = vis;
                analyzer.audio = vis.gameObject.AddComponent<AudioSource>();
            });
            Engine.Run(0.5f);

            Assert.Equal(10, vis.lineRenderer.positionCount);
            Assert.Equal(new Vector3(90, 5, 0), vis.lineRenderer.GetPosition(9));
            Assert.Equal(new Vector2(90, 0), vis.uiLineRenderer.Points[9]);
            Assert.Equal(1000f, vis.waveSpeed);
            Assert.Equal(0.01f, vis.waveFrequency);
        }

        [Fact]
        public void RenderToTextureFillsTheMaterialAfterEachRender()
        {
            CameraRenderToTexture rtt = null;
            Open(() =>
            {
                rtt = Cam<CameraRenderToTexture>(Vector3.zero);
                rtt.renderCamera = new GameObject("Feed").AddComponent<Camera>();
                rtt.renderWidth = 32;
            });
            var first = rtt.targetMaterial.mainTexture;
            Engine.Step();

            Assert.Equal(32, rtt.targetMaterial.mainTexture.width);
            Assert.NotSame(first, rtt.targetMaterial.mainTexture);
            Assert.Null(rtt.renderCamera.targetTexture);
        }

        [Fact]
        public void ClickKillsTheNpcUnderTheMouse()
        {
            Open(() =>
            {
                Cam<CameraClickKiller>(Vector3.up);
                Object.Instantiate(Resources.Load<GameObject>("Units/Zombie"), new Vector3(0, 0, 10), Quaternion.identity);
            });
            var zombie = Host.Program.Find("Zombie").GetComponent<NPCCharacterDamage>();
            Engine.Run(0.2f);
            Assert.False(zombie.IsKilled());

            Engine.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(0, 0.8f, 10)), true);
            Engine.Step();
            Assert.True(zombie.IsKilled());
        }

        [Fact]
        public void CameraSwitchShowsTheNextCameraAndItsName()
        {
            CameraSwitch cameras = null;
            Open(() =>
            {
                cameras = Add<CameraSwitch>(null, "CameraSwitch");
                cameras.objects = new[] { "Front", "Side", "Top" }.Select(n => new GameObject(n, typeof(Camera))).ToArray();
                cameras.text = Add<Text>(cameras.transform, "CameraName");
                Add<Button>(cameras.transform, "NextCameraBut").onClick.AddListener(cameras.NextCamera);
            });

            Assert.Contains("CameraName: Front", Screen());
            Do("tap NextCameraBut");
            Assert.Contains("CameraName: Side", Screen());
            Assert.Equal(new[] { false, true, false }, cameras.objects.Select(o => o.activeSelf));
            Do("tap NextCameraBut");
            Do("tap NextCameraBut");
            Assert.Contains("CameraName: Front", Screen());
        }

        [Fact]
        public void LevelResetReloadsTheScene()
        {
            Open(() => Add<LevelReset>(null, "ResetBut"));
            var first = Host.Program.Find("ResetBut");

            Do("tap ResetBut");
            Assert.Equal(2, _builds);
            Assert.True(first == null);
            Assert.Equal("Demo", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SceneAndUrlLoaderClosesThePauseMenuLoadsTheSceneAndOpensUrls()
        {
            SceneAndURLLoader loader = null;
            Open(() =>
            {
                loader = Add<SceneAndURLLoader>(null, "Loader");
                Add<PauseMenu>(loader.transform, "PauseMenu");
                Add<Button>(loader.transform, "MenuBut").onClick.AddListener(() => loader.SceneLoad("Other"));
                Add<Button>(loader.transform, "SiteBut").onClick.AddListener(() => loader.LoadURL("https://example.org/"));
            });
            Engine.RegisterScene("Other", () => { });
            var log = CaptureLog();
            Do("tap SiteBut");
            Assert.Contains("https://example.org/", log.ToString());

            Time.timeScale = 0;
            Do("tap MenuBut");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("Other", SceneManager.GetActiveScene().name);
        }
    }
}
