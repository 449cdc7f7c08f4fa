/*
 * Tracks downloadable asset-bundle packs described by a config and checks which local files match
 * their expected MD5 hashes. Missing packs are downloaded on pool threads, and bundles are loaded
 * or unloaded so the requested set becomes the active one. Init builds the packs and must run
 * first. GetDownloadedProgressDLC reports download progress and can start downloads. The
 * TrySetActiveDLC methods refuse to proceed until every named pack is current, then run a
 * coroutine that frees unnamed packs, loads new ones asynchronously and reports progress weighted
 * by size.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Threading.Tasks;

namespace GrandSniperZombieShow
{
    public class DLCManager : MonoBehaviour
    {
        [Serializable]
        public class DLC
        {
            public int ByteSize { get; private set; }
            public AssetBundle AssetBundle;

            public DLCListItem Config;
            public string LocalFileName;

            public bool Actual { get; private set; }
            public string LocalFileHash { get; private set; }

            public bool Active;

            public bool IsDownloading { get; private set; }
            public string Error { get; private set; }
            public int DownloadProgressPercentage { get; private set; }

            /// <summary>
            /// Returns the file's MD5 as uppercase hex with the dashes removed, and stores the file
            /// length in ByteSize along the way; when no file exists at LocalFileName it returns an
            /// empty string.
            /// </summary>
            public string GetHash(string path)
            {
                if (File.Exists(LocalFileName))
                {
                    using (var md5 = MD5.Create())
                    {
                        using (var stream = File.OpenRead(path))
                        {
                            ByteSize = (int)stream.Length;
                            var hash = md5.ComputeHash(stream);
                            return BitConverter.ToString(hash).Replace("-", String.Empty);
                        }
                    }
                }
                return string.Empty;
            }

            public void StartDownload()
            {
                if (IsDownloading)
                {
                    Debug.LogError("File already downloaded");
                    return;
                }
                IsDownloading = true;
                // Clearing the hash and Actual up front makes progress reports treat the pack as
                // not ready until the download and the recheck finish.
                LocalFileHash = String.Empty;
                Actual = false;
                Error = null;
                ThreadPool.QueueUserWorkItem(async o =>
                {
                    // Flags and properties are written from a thread-pool thread and read on the
                    // main thread with no locking. Each address is tried in turn; Error is set
                    // only when all of them fail.
                    string error = "No download URL";
                    Directory.CreateDirectory(Path.GetDirectoryName(LocalFileName));
                    foreach (var url in Config.URL)
                    {
                        using (var wc = new WebClient())
                        {
                            wc.DownloadProgressChanged += DownloadProgressChanged;
                            try
                            {
                                await wc.DownloadFileTaskAsync(url, LocalFileName);
                                error = null;
                                break;
                            }
                            catch (Exception e)
                            {
                                error = $"{url} download error: {e.Message}";
                            }
                        }
                    }
                    Error = error;
                    // Init runs before IsDownloading clears, so polling never restarts a finished
                    // download.
                    Init();
                    IsDownloading = false;
                });
            }

            private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs args)
            {
                // Capped at 99, so a pack reaches 100 percent only through a matching hash that
                // sets Actual.
                DownloadProgressPercentage = Mathf.Min(99, args.ProgressPercentage);
            }

            /// <summary>
            /// Rehashes the local file and sets Actual only when the hash equals Config.Hash;
            /// GetHash also refreshes ByteSize.
            /// </summary>
            public void Init()
            {
                LocalFileHash = GetHash(LocalFileName);
                Actual = LocalFileHash == Config.Hash;
            }
        }

        [Serializable]
        public class DLCListItem
        {
            public string Name;
            public string[] URL;
            public string Hash;
        }

        [Serializable]
        public class DLCConfig
        {
            public DLCListItem[] DLCList;
        }

        public string AssetBundlesFolderName = "DLC";

        [SerializeField]
        private List<DLC> _dlcList = new List<DLC>();
        /// <summary>
        /// Indexes the same packs by name; a duplicate name in the config overwrites the earlier
        /// entry here, while both entries stay in _dlcList.
        /// </summary>
        private Dictionary<string, DLC> _dlcDic = new Dictionary<string, DLC>();

        public float ActivatedDLCProgressValue { get; private set; }

        public bool Initialized { get; private set; }

        /// <summary>
        /// Replaces all packs from the config and hashes each existing local file immediately.
        /// Initialized is set before the loop, so it already reads true while the packs are being
        /// built.
        /// </summary>
        public void Init(DLCConfig config)
        {
            Initialized = true;
            _dlcList.Clear();
            _dlcDic.Clear();
            foreach (var item in config.DLCList)
            {
                var dlc = new DLC()
                {
                    Config = item,
                    LocalFileName = AssetBundlesFolder + item.Name,
                };
                dlc.Init();
                _dlcList.Add(dlc);
                _dlcDic[dlc.Config.Name] = dlc;
            }
        }

        /// <summary>
        /// Averages percentages over the named packs that exist: a current pack counts as 100 and
        /// any other pack as its download percentage, so one current pack and one at 40 give (100 +
        /// 40) / 2 = 70. Unknown names are logged and skipped. With ignoreError false, any pack
        /// holding an error returns -1 at once. With autoStartDownloading set, idle packs that are
        /// not current start downloading; packs with errors are retried only when errors are
        /// ignored.
        /// </summary>
        public int GetDownloadedProgressDLC(IEnumerable<string> actualDLC, bool autoStartDownloading, bool ignoreError)
        {
            if (!Initialized)
            {
                return 0;
            }
            int result = 0;
            int count = 0;
            foreach (var dlcName in actualDLC)
            {
                DLC dlc;
                if (!_dlcDic.TryGetValue(dlcName, out dlc))
                {
                    Debug.LogError($"Not found DLC {dlcName}", this);
                    continue;
                }
                if (!ignoreError && dlc.Error != null)
                {
                    return -1;
                }
                ++count;
                if (dlc.Actual)
                {
                    result += 100;
                    continue;
                }
                result += dlc.DownloadProgressPercentage;
                if (autoStartDownloading && !dlc.IsDownloading)
                {
                    if (ignoreError || dlc.Error == null)
                    {
                        dlc.StartDownload();
                    }
                }
            }
            // Integer division rounds down, so the result is 100 only when every counted pack is
            // current: packs at 100, 100 and 99 give 299 / 3 = 99. An empty or all-unknown list
            // gives 100.
            return count == 0 ? 100 : result / count;
        }

        public bool TrySetActiveDLC(IEnumerable<string> actualDLC, Action completedCallback)
        {
            // Passing true for both flags keeps downloads going, including retries of failed
            // packs, and only a result of exactly 100 lets activation proceed.
            if (GetDownloadedProgressDLC(actualDLC, true, true) != 100)
            {
                return false;
            }
            StartCoroutine(SetActiveDLCCoroutine(actualDLC, completedCallback, null));
            return true;
        }

        public async Task<bool> TrySetActiveDLCTask(IEnumerable<string> actualDLC, Action<float> progressChanged)
        {
            if (GetDownloadedProgressDLC(actualDLC, true, true) != 100)
            {
                return false;
            }
            // The semaphore starts at zero, so the await resumes only when the coroutine's
            // completion callback releases it.
            SemaphoreSlim ss = new SemaphoreSlim(0);
            StartCoroutine(SetActiveDLCCoroutine(actualDLC, () => ss.Release(), progressChanged));
            await ss.WaitAsync();
            return true;
        }

        public List<T> LoadAllAssetsFromActiveDLC<T>() where T : UnityEngine.Object
        {
            List<T> result = new List<T>();
            for (int i = 0; i < _dlcList.Count; i++)
            {
                var dlc = _dlcList[i];
                if (dlc.Active)
                {
                    AssetBundle assetBundle = dlc.AssetBundle;
                    T[] assets = assetBundle.LoadAllAssets<T>();
                    result.AddRange(assets);
                }
            }
            return result;
        }

        private string AssetBundlesFolder
        {
            get { return $"{Application.persistentDataPath}/{AssetBundlesFolderName}/"; }
        }

        private IEnumerator SetActiveDLCCoroutine(IEnumerable<string> actualDLC, Action completedCallback, Action<float> progressChanged)
        {
            ActivatedDLCProgressValue = 0f;
            var dlcSet = new HashSet<string>(actualDLC);
            List<DLC> NeedLoadDLC = new List<DLC>();
            List<DLC> NeedFreeDLC = new List<DLC>();
            Resources.UnloadUnusedAssets();
            // Named packs that are inactive are queued for loading, active packs that are not
            // named are queued for unloading, and all other packs stay as they are.
            foreach (var item in _dlcList)
            {
                if (dlcSet.Contains(item.Config.Name))
                {
                    if (!item.Active)
                        NeedLoadDLC.Add(item);
                }
                else
                {
                    if (item.Active)
                        NeedFreeDLC.Add(item);
                }
            }
            foreach (var dlc in NeedFreeDLC)
            {
                dlc.Active = false;
                // Unload(true) also destroys the objects already loaded from the bundle.
                dlc.AssetBundle.Unload(true);
            }
            var AllLoadingSize = NeedLoadDLC.Sum(d => d.ByteSize);
            List<AssetBundleCreateRequest> requests = new List<AssetBundleCreateRequest>();
            foreach (var dlc in NeedLoadDLC)
            {
                // Each pack's share of overall progress is its byte size over the total; sizes 30
                // and 70 give shares of 0.3 and 0.7.
                var sizePart = (float)dlc.ByteSize / AllLoadingSize;
                var request = AssetBundle.LoadFromFileAsync(dlc.LocalFileName);
                StartCoroutine(LoadAssetToCacheCoroutine(request, sizePart, dlc));
                requests.Add(request);
            }
            // With a progress callback, the coroutine checks each request once a second and
            // reports the shared value; without one, it simply waits on each request in turn.
            if (progressChanged != null)
            {
                progressChanged(ActivatedDLCProgressValue);
                foreach (var request in requests)
                {
                    while (!request.isDone)
                    {
                        yield return new WaitForSeconds(1f);
                        progressChanged(ActivatedDLCProgressValue);
                    }
                }
            }
            else
            {
                foreach (var request in requests)
                {
                    yield return request;
                }
            }
            completedCallback?.Invoke();
        }

        private IEnumerator LoadAssetToCacheCoroutine(AssetBundleCreateRequest request, float sizePart, DLC dlc)
        {
            float oldCurrenProgress = 0f;
            while (!request.isDone)
            {
                yield return null;
                // Adds only the change since the last frame to the shared total: with sizePart
                // 0.3, progress moving from 0.5 to 0.9 adds 0.27 - 0.15 = 0.12.
                var newCurrenProgress = sizePart * request.progress;
                ActivatedDLCProgressValue += -oldCurrenProgress + newCurrenProgress;
                oldCurrenProgress = newCurrenProgress;
            }
            // Active is set only after loading ends, and only when a bundle loaded; a failed load
            // (such as a second load of the same pack) leaves the pack as it was.
            if (request.assetBundle != null)
            {
                dlc.Active = true;
                dlc.AssetBundle = request.assetBundle;
            }
        }
    }
}
