/*
 * Holds the chapter and location layout of missions set up in the scene and tracks background
 * waits for mission DLC. AddDownloadInQueue enqueues a scene once and starts a single coroutine
 * that takes scenes in order. For each one it polls every frame until its DLC progress, found by
 * matching the scene name across all chapters' locations, reaches 100.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GrandSniperZombieShow
{
    public class MapsConfig : MonoBehaviour
    {
        private static MapsConfig _instanse;
        private Queue<string> _downloadQueue = new Queue<string>();
        private HashSet<string> _addedInQueue = new HashSet<string>();
        private bool _downloadQueueStarted;
        public Chapter[] Chapters;
        public SystemScenesClass SystemScenes = new SystemScenesClass();

        [Serializable]
        public class SystemScenesClass
        {
            public string Location_1;
            public string Location_2;
            public string Location_3;
            public string Location_4;
            public string Location_5;
        }

        [Serializable]
        public class Chapter
        {
            public string Name;
            public Location[] Locations;

        }

        [Serializable]
        public class Location
        {
            public string Name;
            public string Scene;
            public bool Released;
            public List<string> DLCList = new List<string>();

            public string LocalName
            {
                get
                {
                    // E.g. Name "Forest" is looked up as "MapWindow.Forest"; an empty Name gives
                    // an empty string with no lookup.
                    return string.IsNullOrEmpty(Name) ? string.Empty : Localization.Instanse[string.Format("MapWindow.{0}", Name)];
                }
            }

            public System.Collections.IEnumerator LoadScreenShot(Action<Sprite> callback)
            {
                // Reads a PNG named after the scene from streaming assets; the callback runs only
                // when a texture was obtained.
                string url = string.Format("{0}/MissionScreenShots/{1}.png", Application.streamingAssetsPath, Scene);
                var localFile = new WWW(url);
                yield return localFile;
                var texture = localFile.texture;
                localFile.Dispose();
                if (texture)
                {
                    var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                    callback(sprite);
                }
            }
        }

        public static MapsConfig Instanse
        {
            get
            {
                // No object is created here; the result is null when no MapsConfig exists in the
                // loaded scenes.
                if (!_instanse)
                {
                    _instanse = FindObjectOfType<MapsConfig>();
                    if (!_instanse)
                        return null;
                    DontDestroyOnLoad(_instanse.gameObject);
                }
                return _instanse;
            }
        }

        public MapsConfig AddDownloadInQueue(string missionScene)
        {
            // The set is never cleared, so each scene is accepted at most once for this object's
            // lifetime. Returns this so that calls can be chained.
            if (!_addedInQueue.Contains(missionScene))
            {

                _addedInQueue.Add(missionScene);
                _downloadQueue.Enqueue(missionScene);
                if (!_downloadQueueStarted)
                {
                    StartCoroutine(QueueDownloadCoroutine());
                }
            }
            return this;
        }

        System.Collections.IEnumerator QueueDownloadCoroutine()
        {
            // Set before the first yield, so the queue is already marked as running when
            // StartCoroutine returns, and later adds start no second coroutine.
            _downloadQueueStarted = true;

            while (_downloadQueue.Count > 0)
            {
                var missionScene = _downloadQueue.Dequeue();

                // Scenes wait one after another, so a scene stuck at 99 holds back every scene
                // queued behind it.
                yield return new WaitUntil(() => DLCIsDownloaded(missionScene));

                Debug.Log(string.Format("Mission loaded success:{0}", missionScene), this);
            }

            _downloadQueueStarted = false;

        }

        public bool DLCIsDownloaded(string missionScene)
        {
            return DLCIsDownloadedProgress(missionScene) == 100;
        }

        public int DLCIsDownloadedProgress(string missionScene)
        {
            foreach (var chapter in Chapters)
            {
                foreach (var location in chapter.Locations)
                {
                    if (location.Scene == missionScene)
                    {
                        return DLCManagerSingleton.Instanse.GetDownloadedProgressDLC(location.DLCList, true, true);
                    }
                }
            }

            // A scene found in no chapter counts as fully downloaded.
            return 100;

        }

    }
}
