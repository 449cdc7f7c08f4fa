using System;
using System.Collections;
using System.Collections.Generic;
using GrandSniperZombieShow;
using UnityEngine;

namespace DLC
{
    /// <summary>
    /// The packs of the config server's DLC list (the one DLCManager uses): a loader per pack that
    /// downloads it to the DLC folder, and the packs loaded from there into a cache by file name.
    /// </summary>
    public class DLCSystem
    {
        public event Action assetBundlesListLoadComplete;
        public event StringEvent assetBundleLoadToCacheComplete;

        private readonly MonoBehaviour _host;
        private List<DLCLoader> _loaders = new List<DLCLoader>();
        private Dictionary<string, AssetBundle> _cache = new Dictionary<string, AssetBundle>();

        public DLCSystem(MonoBehaviour host)
        {
            _host = host;
        }

        private static string Folder
        {
            get { return $"{Application.persistentDataPath}/DLC/"; }
        }

        /// <summary>
        /// A list that does not arrive is logged and the complete event is not raised.
        /// </summary>
        public async void LoadAssetBundlesList()
        {
            var config = await HTTPConfigsController.LoadConfig<DLCManager.DLCConfig>($"DLCList[{Application.platform.ToString()}].json");
            if (config == null)
            {
                Debug.LogError("DLC list download error");
                return;
            }

            _loaders = new List<DLCLoader>();
            foreach (var item in config.DLCList)
            {
                _loaders.Add(new DLCLoader(item.Name, item.URL, Folder + item.Name));
            }

            if (assetBundlesListLoadComplete != null)
                assetBundlesListLoadComplete();
        }

        public List<DLCLoader> GetLoaders()
        {
            return _loaders;
        }

        public void LoadAssetBundleToCacheFromDiscAsync(string bundle)
        {
            _host.StartCoroutine(IELoadAssetBundleToCache(bundle));
        }

        /// <summary>
        /// A pack already in the cache is not loaded again; one that fails to load is logged and
        /// raises no event.
        /// </summary>
        private IEnumerator IELoadAssetBundleToCache(string bundle)
        {
            if (!_cache.ContainsKey(bundle))
            {
                var request = AssetBundle.LoadFromFileAsync(Folder + bundle);
                yield return request;
                if (request.assetBundle == null)
                {
                    Debug.LogError($"{bundle} load to cache error");
                    yield break;
                }
                _cache[bundle] = request.assetBundle;
            }

            DLCEvents.Send(assetBundleLoadToCacheComplete, bundle);
        }

        public T[] LoadAllAssetsFromCache<T>(string bundle) where T : UnityEngine.Object
        {
            return _cache[bundle].LoadAllAssets<T>();
        }
    }
}
