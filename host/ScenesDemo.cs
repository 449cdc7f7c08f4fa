using System.Linq;
using Game.CameraFeatures;
using GrandSniperZombieShow;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Host.Inspector;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The DLC demo: the config client and the pack list, which makes one row (load button,
        /// title, info, progress) a pack from the Pack template.
        /// </summary>
        public static void DLCDemo()
        {
            new GameObject("Configs").AddComponent<HTTPConfigsController>().ConfigsUrls = new[] { ConfigsUrl };
            var demo = Add<DLCControllerExample>(Canvas(Camera("Main Camera", null)).transform, "DLCDemo");
            demo.donor = View<DLCLoaderViewController>(demo.transform, "Pack");
            FillScene();
        }

        /// <summary>
        /// The small components, each from its button or the scene start: camera switch, level
        /// reset, scene and URL loader, audio visualiser with its analyser, and on the main camera
        /// render-to-texture and the click-to-kill debug, with a zombie in front.
        /// </summary>
        public static void Demo()
        {
            var cam = Camera("Main Camera", null);
            cam.transform.position = Vector3.up;
            cam.gameObject.AddComponent<CameraClickKiller>();
            cam.gameObject.AddComponent<CameraRenderToTexture>().renderCamera = Camera("Feed", null, false);
            Object.Instantiate(Resources.Load<GameObject>("Units/Zombie"), new Vector3(0, 0, 10), Quaternion.identity);
            var canvas = Canvas(cam).transform;

            var cameras = Add<CameraSwitch>(canvas);
            cameras.objects = new[] { "Front", "Side", "Top" }.Select(n => Camera(n, null, false).gameObject).ToArray();
            cameras.text = Add<Text>(cameras.transform, "CameraName");
            Add<Button>(cameras.transform, "NextCameraBut").onClick.AddListener(cameras.NextCamera);
            Add<LevelReset>(canvas, "ResetBut");

            var loader = Add<SceneAndURLLoader>(canvas, "Loader");
            Add<PauseMenu>(loader.transform);
            Add<Button>(loader.transform, "MenuBut").onClick.AddListener(() => loader.SceneLoad("Menu"));
            Add<Button>(loader.transform, "SiteBut").onClick.AddListener(() => loader.LoadURL("https://example.org/"));

            var visualizer = Add<AudioVisualizer>(canvas, "Visualizer");
            visualizer.lengthOfLineRenderer = 100;
            visualizer.lineRenderer = visualizer.gameObject.AddComponent<LineRenderer>();
            visualizer.uiLineRenderer = Add<UILineRenderer>(visualizer.transform, "Line");
            var analyzer = visualizer.gameObject.AddComponent<AudioAnalyzer>();
            analyzer.audioVisualizer = visualizer;
            analyzer.audio = visualizer.gameObject.AddComponent<AudioSource>();
            FillScene();
        }
    }
}
