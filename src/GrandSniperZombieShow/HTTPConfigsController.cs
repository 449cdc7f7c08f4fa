/*
 * Loads game configuration files over HTTP for a Unity game, through a single persistent
 * controller object. The first access to the static instance starts a one-time initialization. It
 * fetches a per-platform first config, reloads localization, and may block on update dialogs
 * before marking itself ready. Later loads build paths that include the game name, app version and
 * the first config's DLCVersion. Each download tries every base address in ConfigsUrls in turn and
 * returns null or default when all of them fail.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GrandSniperZombieShow
{
    public class HTTPConfigsController : MonoBehaviour
    {
        /// <summary>
        /// Base addresses that get a relative path appended. After a failed attempt, the array
        /// itself is rotated. Because LoadObject uses this same array rather than a copy, the
        /// address that last succeeded stays first for later calls.
        /// </summary>
        public string[] ConfigsUrls = {
            "http://203.0.113.10/configs/",
            "https://configs-mirror.example/configs/",
        };
        private bool EditorLocalConfigs;
        /// <summary>
        /// Deserialized from "{Platform}.json". It decides whether the app must or may update, and
        /// it supplies the DLCVersion path segment used for every later config.
        /// </summary>
        [Serializable]
        public class FirstConfig
        {
            public bool NeedUpdate;
            public bool ForceUpdate;
            public string DLCVersion;
            public bool ForceUpdateConfig;
        }
        private FirstConfig _firstConfig;
        /// <summary>
        /// Created unstarted with an empty body, so anything awaiting it waits until
        /// FirstConfigInit runs it at the very end.
        /// </summary>
        public Task IsReadyTask { get; private set; } = new Task(() => {});
        public bool IsReady { get; private set;}
        /// <summary>
        /// Count of one: lets only one FirstConfigInit proceed past the IsReady check at a time.
        /// </summary>
        private SemaphoreSlim _initSemaphore = new SemaphoreSlim(1);
        private async void StartFirstConfigInit()
        {
            await FirstConfigInit();
        }
        private bool _isReady;
        /// <summary>
        /// First segment of every remote config path.
        /// </summary>
        public static string GameName = "GrandSniper";
        public string EditorConfigsURL => $"{Application.dataPath}/../configs/";
        private static HTTPConfigsController _instanse;
        /// <summary>
        /// Reuses a controller already in the scene, or creates one on a new "Configs" object. It
        /// keeps that object across scene loads and fires off initialization without awaiting it.
        /// Because this only happens when the cached reference tests false, initialization starts
        /// once per created instance.
        /// </summary>
        public static HTTPConfigsController Instanse
        {
            get
            {
                if (!_instanse)
                {
                    _instanse = FindObjectOfType<HTTPConfigsController>();
                    if (!_instanse)
                    {
                        GameObject g = new GameObject("Configs");
                        _instanse = g.AddComponent<HTTPConfigsController>();
                    }
                    DontDestroyOnLoad(_instanse.gameObject);
                    _instanse.StartFirstConfigInit();
                }
                return _instanse;
            }
        }
        public string Platform => Application.platform.ToString();
        public string EditorURL => $"{Application.dataPath}/../configs/{_firstConfig.DLCVersion}/";
        /// <summary>
        /// Double-checked under _initSemaphore, so callers arriving during a running initialization
        /// wait for it and then return. Example remote path: version "1.2" on Android requests
        /// "GrandSniper/1.2/Android.json".
        /// </summary>
        private async Task FirstConfigInit()
        {
            if (IsReady)
            {
                return;
            }
            await _initSemaphore.WaitAsync();
            if (IsReady)
            {
                _initSemaphore.Release();
                return;
            }

            string url = EditorLocalConfigs
                ? $"{Platform}.json"
                : $"{GameName}/{Application.version}/{Platform}.json";
             // _firstConfig must be assigned before UpdateLanguage runs. LoadConfigFromKey only
             // re-enters this method while _firstConfig is null, and re-entering would wait
             // forever on the semaphore held here.
             _firstConfig = await LoadObject<FirstConfig>(url);
             if (_firstConfig == null)
             {
                 Debug.LogError("Download first config error", this);
                 // There is no retry limit: the user gets a dialog after each failed download
                 // until the first config loads.
                 while (_firstConfig == null)
                 {
                    await AbstractUIManager.OneButtonDialog(new DialogLocalization("FirstConfigNotAvailable"));
                    _firstConfig = await LoadObject<FirstConfig>(url);
                 }
             }

            await UpdateLanguage();
            if (_firstConfig.NeedUpdate)
            {
                if (_firstConfig.ForceUpdate)
                {
                    await AbstractUIManager.OneButtonDialog(new DialogLocalization("ForceUpdate"));
                    UpdateApp();
                    // UpdateApp already calls Application.Quit. The 5000 ms wait and the second
                    // Quit only follow if the app is still running.
                    await Task.Delay(5000);
                    Application.Quit();
                }
                else
                {
                    // Starts at zero, so the await below holds initialization until the dialog's
                    // close button releases it. Choosing update instead calls UpdateApp, which
                    // quits.
                    var needUpdateSemaphore = new SemaphoreSlim(0);
                    var dialog = await AbstractUIManager.OneButtonDialog(new DialogLocalization("NeedUpdate"),
                        UpdateApp);
                    dialog.ShowCloseButton = true;
                    dialog.CloseButtonCallback = () => { needUpdateSemaphore.Release(); };
                    await needUpdateSemaphore.WaitAsync();
                }
            }

            IsReady = true;
            // Runs the empty task on this thread, completing IsReadyTask for its awaiters.
            IsReadyTask.RunSynchronously();
            _initSemaphore.Release();
        }

        /// <summary>
        /// English is loaded first. If the current language differs, its file is then passed to
        /// Rewrite as well. A failed download passes null to Rewrite.
        /// </summary>
        private async Task UpdateLanguage()
        {
            Localization.Instanse.Rewrite(await LoadConfig($"Languages/{SystemLanguage.English}.txt"));

            if (Localization.Instanse.CurrenLanguage != SystemLanguage.English)
            {
                Localization.Instanse.Rewrite(await LoadConfig($"Languages/{Localization.Instanse.CurrenLanguage}.txt"));
            }

            Localization.Instanse.OnChangeLanguageRequest.AddListener(OnChangeLanguageRequest);
        }
        
        /// <summary>
        /// async void, so an exception from Rewrite is not observed by the event that raised it.
        /// </summary>
        private async void OnChangeLanguageRequest()
        {
            Localization.Instanse.Rewrite(await LoadConfig($"Languages/{Localization.Instanse.CurrenLanguage}.txt"));
        }

        /// <summary>
        /// Opens the platform's store page for this app's identifier, or a web search on other
        /// platforms, then quits.
        /// </summary>
        private void UpdateApp()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=" + Application.identifier);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("itms-apps://itunes.apple.com/app/" + Application.identifier);
            }
            else
            {
                Application.OpenURL("https://www.google.ru/search?&rls=ru&q=update+" + Application.identifier);
            }

            Application.Quit();
        }
        
        /// <summary>
        /// Only logs an error and completes immediately; nothing is saved.
        /// </summary>
        public static Task SaveConfigInEditor(string key, string value)
        {
            Debug.LogError("Configuration Saving works only in the editor");
            return Task.CompletedTask;
        }
        public static Task SaveConfigInEditor<T>(string key, T value)
        {
            // Serializes the value as indented JSON before delegating.
            return SaveConfigInEditor(key, JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static async Task<string> LoadConfig(string key, Func<string> defaultValue)
        {
            // defaultValue is invoked only when the download yields null, which covers a missing
            // file or a failure on every address.
            return await Instanse.LoadConfigFromKey(key) ?? defaultValue.Invoke();
        }
        public static Task<string> LoadConfig(string key)
        {
            return Instanse.LoadConfigFromKey(key);
        }

        public static async Task<T> LoadConfig<T>(string key)
        {
            return  await Instanse.LoadConfigFromKey<T>(key); 
        }

        /// <summary>
        /// Waits for initialization only while _firstConfig is null; afterwards it goes straight to
        /// the download.
        /// </summary>
        private async Task<T> LoadConfigFromKey<T>(string key)
        {
            if (_firstConfig == null)
            {
                await FirstConfigInit();
            }

            return await LoadObject<T>(GetPathFromKey(key));
        }
        private async Task<string> LoadConfigFromKey(string key)
        {
            if (_firstConfig == null)
            {
                await FirstConfigInit();
            }

            return await LoadObject(GetPathFromKey(key));
        }

        /// <summary>
        /// Example: key "Languages/English.txt", version "1.2", DLCVersion "5" gives
        /// "GrandSniper/1.2/5/Languages/English.txt".
        /// </summary>
        private string GetPathFromKey(string key)
        {
            return EditorLocalConfigs ? $"{_firstConfig.DLCVersion}/{key}" : $"{GameName}/{Application.version}/{_firstConfig.DLCVersion}/{key}";
        }
        
        /// <summary>
        /// Deserialization sits inside the try, so malformed JSON counts as a failed attempt and
        /// moves on to the next address. Returns default for T once every address has failed.
        /// </summary>
        private async Task<T> LoadObject<T>(string secondPartUrl)
        {
            string[] urls;
            if (EditorLocalConfigs)
            {
                urls = new[] {$"{EditorURL}/{secondPartUrl}"};
            }
            else
            {
                urls = ConfigsUrls;
            }

            WebClient wc = null;
            int count = urls.Length;
            while (count > 0)
            {
                try
                {
                    wc = new WebClient()
                    {
                        Encoding = new UTF8Encoding()
                    };

                    // The random float after "?" makes repeated requests for the same file use
                    // different URLs.
                    var url = $"{urls[0]}{secondPartUrl}?{Random.value}";
                    Debug.Log($"{url} start download", this);
                    string data  = await wc.DownloadStringTaskAsync(url);

                    if (data == null)
                    {
                        throw new Exception($"{url} have null data");
                    }
                    Debug.Log($"{url} end download", this);
                    wc.Dispose();
                    return JsonConvert.DeserializeObject<T>(data);
                }
                catch (Exception e)
                {
                    Debug.LogError($"{$"{urls[0]}/{secondPartUrl}"} new error download", this);
                    Debug.LogException(e, this);
                    count--;
                    // Swapping element 0 with each index in turn rotates the array right. [a,b,c]
                    // becomes [c,a,b], so across n failures each address is tried once.
                    for (int i = 0; i < urls.Length; i++)
                    {
                        var url = urls[0];
                        urls[0] = urls[i];
                        urls[i] = url;
                    }

                    wc.Dispose();
                    if (count == 0)
                    {
                        Debug.LogError("Config Loading Error");
                    }
                }
            }
            Debug.LogError($"{secondPartUrl} default value download", this);
            return default;
        }
        /// <summary>
        /// Same rotation and attempt count as the generic version, but it returns the raw text and
        /// disposes each client in finally. The outer handler logs anything that escapes the
        /// per-attempt handling and rethrows it.
        /// </summary>
        private async Task<string> LoadObject(string secondPartUrl)
        {
            string[] urls;
            if (EditorLocalConfigs)
            {
                urls = new[] {$"{EditorURL}/{secondPartUrl}"};
            }
            else
            {
                urls = ConfigsUrls;
            }

            WebClient wc = null;
            int count = urls.Length;
            try
            {
                while (count > 0)
                {
                    try
                    {
                        wc = new WebClient()
                        {
                            Encoding = new UTF8Encoding()
                        };

                        var url = $"{urls[0]}{secondPartUrl}?{Random.value}";
                        Debug.Log(
                            $"{url} start download", this);
                        string data = await wc.DownloadStringTaskAsync(url);

                        if (data == null)
                        {
                            throw new Exception($"{url} have null data");
                        }

                        Debug.Log(
                            $"{url} end download", this);

                        return data;
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(
                            $"{$"{urls[0]}/{secondPartUrl}"} download error", this);
                        Debug.LogException(e, this);
                        count--;
                        for (int i = 0; i < urls.Length; i++)
                        {
                            var url = urls[0];
                            urls[0] = urls[i];
                            urls[i] = url;
                        }

                        if (count == 0)
                        {
                            Debug.LogError("Config Loading Error");
                        }
                    }
                    finally
                    {
                        if (wc != null)
                        {
                            wc.Dispose();
                        }
                    }
                }

                Debug.LogError($"{secondPartUrl} default value download", this);
                // For string this is null, which LoadConfig's default overload turns into its
                // fallback.
                return default;
            }
            catch (Exception e)
            {
                Debug.LogError($"{$" {urls[0]}/{secondPartUrl}"} global error in download", this);
                Debug.LogException(e, this);
                throw;
            }
        }
    }
}
