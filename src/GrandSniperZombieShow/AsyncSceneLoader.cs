/*
 * Loads the scene named by AppData behind a loading screen, first activating any DLC that the maps
 * config lists for that scene. If DLC activation fails, it shows an error dialog and falls back to
 * scene index 0. The load runs in a coroutine that fills the progress bar and, at 90 percent,
 * enables the continue button and raises the complete event. Unless autoOpenScene is set,
 * activation waits for the open-scene event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UI;


namespace GrandSniperZombieShow
{
	public class AsyncSceneLoader : MonoBehaviour
	{
        public LoadingUIViewController loadingUI;
		private AsyncOperation _asyncLoad;

        public bool autoOpenScene;
        
		
        public static string currentScene
        {
            get { return AppData.GetSceneNameToLoad();}
        }

        /// <summary>
        /// Returns the DLC list of the first location whose scene matches; null, when there is no
        /// config or no match, means no DLC needs activating.
        /// </summary>
        private List<string> GetDLCList()
        {
            if (!MapsConfig.Instanse)
                return null;

            foreach (var chapter in MapsConfig.Instanse.Chapters)
            {
                foreach(var location in chapter.Locations)
                {
                    if (location.Scene == currentScene)
                    {
                        return location.DLCList;
                    }
                }
            }

            return null;
        }

        private async void Start()
        {
            loadingUI.Show();

            var dlcList = GetDLCList();

            if (dlcList != null && DLCManagerSingleton.Instanse != null && !(await DLCManagerSingleton.Instanse.TrySetActiveDLCTask(dlcList, Progress)))
            {
                await AbstractUIManager.OneButtonDialog(new DialogLocalization("DlcActivatingError"));
                SceneManager.LoadScene(0);

                return;
            }

            if (autoOpenScene)
            {
                StartAsyncLoadingAutoOpenScene();
            }
            else
            {
                StartAsyncLoading();
            }
        }
        

        private void OnEnable()
		{
			EventManager.asyncLoaderComplete		+= OnComplete;
			EventManager.asyncLoaderProceedButClick += OnProceed;
			EventManager.asyncLoaderOpenScene 		+= OnSceneOpen;
		}

		private void OnDisable()
		{
			EventManager.asyncLoaderComplete        -= OnComplete;
			EventManager.asyncLoaderProceedButClick -= OnProceed;
			EventManager.asyncLoaderOpenScene       -= OnSceneOpen;
		}
		
		private void StartAsyncLoading()
		{
			StartCoroutine(IELoadSceneAsync(false));
			loadingUI.Show();
		}
        
        private void StartAsyncLoadingAutoOpenScene()
        {
            StartCoroutine(IELoadSceneAsync(true));
            loadingUI.Show();
        }
        
		private void OnComplete()
		{
            // Only tutorial and menu scenes open immediately; other scenes wait for an open-scene
            // event, such as the one the bullet animation sends after proceed.
            if (AppData.GetSceneToLoad() == SceneType.Tutorial || AppData.GetSceneToLoad() == SceneType.Menu)
            {
                EventManager.SendAsyncLoaderOpenScene();
            }
		}
		
		private void OnProceed()
		{
			loadingUI.SetButtonNOTInteractable();
		}
		
		private void OnSceneOpen()
		{
			// The event can arrive before the coroutine has started a load, in which case it is
			// ignored.
			if (_asyncLoad != null)
			{
				_asyncLoad.allowSceneActivation = true;
			}
		}

		private IEnumerator IELoadSceneAsync(bool autoLoad)
		{
			_asyncLoad = SceneManager.LoadSceneAsync(AppData.GetSceneNameToLoad(), LoadSceneMode.Single);
			// While activation is held, Unity stops progress at 0.9, so the check below treats 0.9
			// as finished; breaking there ends the coroutine, so the complete event is sent once.
			_asyncLoad.allowSceneActivation = autoLoad;
			
			while (!_asyncLoad.isDone)
			{
				if (_asyncLoad.progress >= 0.9f)
				{
					loadingUI.SetLineFill(1f);
					loadingUI.SetButtonInteractable();
                    loadingUI.SetTextClickToContinue();
                    EventManager.SendAsyncLoaderComplete();
                    break;
                }
				
				loadingUI.SetLineFill(_asyncLoad.progress);
               	yield return null;
			}
		}

        void Progress(float progress)
        {
            // Scales DLC progress by 0.005, so a reported 100 fills half the bar.
            loadingUI.SetLineFill(progress * 0.005f);
        }
	}
}
