/*
 * Fetches a pack's bytes over HTTP with WebClient, trying the URLs in order, and writes them to
 * the given path. Listeners subscribe before calling Download; events arrive as startLoading, then
 * progress, then either loadFailed, or startSaving followed by saveFailed or complete.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;

namespace DLC
{
    /// <summary>
    /// Downloads one pack from the first of its addresses that answers, then saves it to disk,
    /// reporting each stage through its events.
    /// </summary>
    public class DLCLoader
    {
        public string fileName;

        public event StringEvent startLoading;
        public event Action<float> loadProgress;
        public event StringEvent loadFailed;
        public event StringEvent startSaving;
        public event Action saveFailed;
        public event StringEvent complete;

        private readonly string[] _urls;
        private readonly string _path;

        public DLCLoader(string fileName, string[] urls, string path)
        {
            this.fileName = fileName;
            _urls = urls;
            _path = path;
        }

        /// <summary>
        /// Progress goes from 0 to 1. Awaits resume on the caller's context, so the events reach
        /// the frame loop.
        /// </summary>
        public async void Download()
        {
            DLCEvents.Send(startLoading, fileName);

            byte[] data = null;
            // If _urls is empty the loop never runs and this message reaches loadFailed.
            string error = "No download URL";
            foreach (var url in _urls)
            {
                using (var wc = new WebClient())
                {
                    // Each WebClient reports its own percentage, so progress restarts near 0 when
                    // a later URL is tried.
                    wc.DownloadProgressChanged += (sender, args) => SendProgress(args.ProgressPercentage / 100f);
                    try
                    {
                        data = await wc.DownloadDataTaskAsync(url);
                        break;
                    }
                    catch (Exception e)
                    {
                        // Only the last failure's message is kept for loadFailed.
                        error = $"{url} download error: {e.Message}";
                    }
                }
            }

            if (data == null)
            {
                DLCEvents.Send(loadFailed, error);
                return;
            }
            // Reports 1 once the data is in, whatever the last percentage event was.
            SendProgress(1f);

            DLCEvents.Send(startSaving, fileName);
            try
            {
                // GetDirectoryName gives the folder to create; CreateDirectory does nothing if it
                // already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllBytes(_path, data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                if (saveFailed != null)
                    saveFailed();
                return;
            }

            DLCEvents.Send(complete, fileName);
        }

        private void SendProgress(float value)
        {
            if (loadProgress != null)
                loadProgress(value);
        }
    }
}
