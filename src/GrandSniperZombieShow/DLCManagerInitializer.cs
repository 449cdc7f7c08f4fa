/*
 * Waits for authentication, then loads this platform's DLC list from the remote config and passes
 * it to the DLCManager on the same object. It then queues downloads for every map location and
 * keeps the object across scene loads.
 */
using System;
using UnityEngine;

namespace GrandSniperZombieShow
{
    [RequireComponent(typeof(DLCManager))]
    public class DLCManagerInitializer : MonoBehaviour
    {
        public DLCManager.DLCConfig Config;
        static DLCManagerInitializer _instanse;
        async void Start()
        {
            // Only the first instance to start goes on; the static field stops later ones from
            // loading the config again.
            if (_instanse != null)
                return;
            _instanse = this;
            var dlcManager = GetComponent<DLCManager>();
            await AbstractDataController.Instanse.AuthenticatedTask;
            string path = $"DLCList[{Application.platform.ToString()}].json";
            // After a failed load, a one-button dialog is awaited and the load is tried again,
            // repeating until a config arrives.
            do
            {
                Config = await HTTPConfigsController.LoadConfig<DLCManager.DLCConfig>(path);
                if (Config == null)
                {
                    await AbstractUIManager.OneButtonDialog(new DialogLocalization("DLCListDownloadError"));
                }
            }
            while (Config == null);
            dlcManager.Init(Config);
            // Every location's packs start downloading at once, so a location is ready when chosen.
            foreach (var chapter in MapsConfig.Instanse ? MapsConfig.Instanse.Chapters : new MapsConfig.Chapter[0])
                foreach (var location in chapter.Locations)
                    MapsConfig.Instanse.AddDownloadInQueue(location.Scene);
            DontDestroyOnLoad(gameObject);
        }
    }
}
