using System.Collections.Generic;
using GrandSniperZombieShow;
using UI.AppLoader;
using UnityEngine;
using UnityEngine.UI;
using static Host.Inspector;

namespace Host
{
    /// <summary>
    /// The game's scenes, built as their scene files would hold them: one builder per scene,
    /// registered in build order.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// The config server's address, put into HTTPConfigsController.ConfigsUrls.
        /// </summary>
        public static string ConfigsUrl;

        /// <summary>
        /// Registers the scenes in build order (AppLoader is build index 0, which
        /// AsyncSceneLoader returns to; the demo scenes last) and the prefabs loaded from Resources.
        /// </summary>
        public static void RegisterAll(string configsUrl)
        {
            ConfigsUrl = configsUrl;
            Engine.RegisterScene("AppLoader", AppLoader);
            Engine.RegisterScene("Menu", Menu);
            Engine.RegisterScene(AppData.LoadingSceneName, Loading);
            Engine.RegisterScene("Tutorial", Tutorial);
            for (int i = 1; i <= 5; i++)
            {
                int n = i;
                Engine.RegisterScene("Location" + n, () => Location(n));
            }
            Engine.RegisterScene("DLCDemo", DLCDemo);
            Engine.RegisterScene("Demo", Demo);
            Engine.RegisterPrefab("OneButtonDialog", OneButtonDialogPrefab);
            RegisterUnitPrefabs();
            foreach (var type in (WeaponType[])System.Enum.GetValues(typeof(WeaponType)))
            {
                string name = type.ToString();
                Engine.RegisterPrefab("WeaponModels/" + name, () => new GameObject(name, typeof(MeshRenderer)));
            }
        }

        /// <summary>
        /// The splash, and the objects that live from the start: config client, DLC manager with
        /// the maps config, localization and ads.
        /// </summary>
        public static void AppLoader()
        {
            var cam = Camera("Main Camera", null);
            var canvas = Canvas(cam);
            var loader = canvas.gameObject.AddComponent<AppLoaderViewController>();
            loader.backImage = Add<Image>(canvas.transform, "BackImage");
            loader.fxPro = cam.gameObject.AddComponent<FxPro>();
            Label<PleaseWaitText>(canvas.transform);

            new GameObject("Configs").AddComponent<HTTPConfigsController>().ConfigsUrls = new[] { ConfigsUrl };
            new GameObject("Localization").AddComponent<Localization>();
            new GameObject("Ads").AddComponent<Ads.UnityAdsManager>();

            var dlc = new GameObject("DLC");
            dlc.AddComponent<DLCManager>();
            dlc.AddComponent<DLCManagerInitializer>();
            dlc.AddComponent<DLCManagerSingleton>();
            var maps = dlc.AddComponent<MapsConfig>();
            maps.Chapters = new[]
            {
                new MapsConfig.Chapter
                {
                    Locations = new[]
                    {
                        new MapsConfig.Location { Scene = "Location1" },
                        new MapsConfig.Location { Scene = "Location2" },
                        new MapsConfig.Location { Scene = "Location3" },
                        new MapsConfig.Location { Scene = "Location4", DLCList = new List<string> { "zombies" } },
                        new MapsConfig.Location { Scene = "Location5", DLCList = new List<string> { "zombies", "day_city" } },
                    },
                },
            };
            FillScene();
        }

        /// <summary>
        /// The dialog AbstractUIManager shows: header, message, a button and a close button.
        /// </summary>
        static GameObject OneButtonDialogPrefab()
        {
            var go = Panel("OneButtonDialog", null, typeof(Canvas), typeof(OneButtonDialog));
            var dialog = go.GetComponent<OneButtonDialog>();
            var button = But<Button>(go.transform, "DialogButton");
            Set(dialog, "Button", button);
            Set(dialog, "ButtonText", Add<Text>(button.transform, "ButtonText"));
            Set(dialog, "CloseButton", But<Button>(go.transform, "DialogCloseButton"));
            return FillPrefab(go);
        }

        /// <summary>
        /// Sets a private serialized field, as the Inspector does.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .SetValue(target, value);
        }

        static Camera Camera(string name, Transform parent, bool main = true)
        {
            var go = new GameObject(name, typeof(Camera), typeof(AudioListener));
            if (main)
                go.tag = "MainCamera";
            go.transform.SetParent(parent, false);
            return go.GetComponent<Camera>();
        }

        static Canvas Canvas(Camera cam, string name = "Canvas")
        {
            var canvas = Obj(name, null, typeof(Canvas)).GetComponent<Canvas>();
            canvas.worldCamera = cam;
            return canvas;
        }
    }
}
