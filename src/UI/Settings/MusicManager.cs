/*
 * Keeps one music player that survives scene loads and cross-fades between several AudioSources,
 * following the saved music setting. Start silences every source and starts a coroutine that
 * checks once per real-time second. In the menu it keeps track 0 playing. Elsewhere, when a track
 * nears its end, it picks another random track, waits fifteen seconds and starts it. SetMusicById
 * only sets target volumes, and Update eases each source's actual volume toward its target.
 */
using System.Collections;
using UnityEngine;

namespace UI.Settings
{
    public class MusicManager : MonoBehaviour
    {
        private static MusicManager _instance;

        public static MusicManager instance
        {
            get { return _instance; }
        }

        public bool musicEnabled = false;

        [Header("AUDIOSOURCES WITH MUSIC TRACKS:")]
        public AudioSource[] audioSources;

        public bool isMenu;

        /// <summary>
        /// Target volume for each source, matched to audioSources by index; Update moves the actual
        /// volumes toward these.
        /// </summary>
        private float[] volume;
        private float maxVolume = 0.8f;
        private int curMusicId = 0;
        /// <summary>
        /// Starts at 1, so the first random track pick outside the menu rejects index 1.
        /// </summary>
        private int prevMusicId = 1;

        void Awake()
        {
            //Check if instance already exists
            if (_instance == null)
            {
                _instance = this;
            }
            else if (_instance != this)
            {
                Destroy(gameObject);
            }

            // Keeps the music object across scene loads, so playback continues through scene
            // changes.
            DontDestroyOnLoad(this);
        }

        // Start is called before the first frame update
        void Start()
        {
            Init();
        }

        private void Init()
        {
            musicEnabled = AppData.IsMusicEnabled();
            
            if (musicEnabled)
            {
                EventManager.SendMenuSettingsMusicButtonEnable();
            }
            else
            {
                EventManager.SendMenuSettingsMusicButtonDisable();
            }

            // Every source starts silent at both its actual and its target volume, so SetMusicById
            // then fades the chosen source in from zero.
            volume = new float[audioSources.Length];
            for (int i = 0; i < volume.Length; i++)
            {
                volume[i] = 0;
                audioSources[i].volume = 0;
            }

            StartCoroutine(CheckRelations());
        }

        IEnumerator CheckRelations()
        {
            SetMusicById(curMusicId);

            if (audioSources.Length > 0)
            {
                while (true)
                {
                    // WaitForSecondsRealtime ignores Time.timeScale, so these checks keep running
                    // while the game is paused.
                    yield return new WaitForSecondsRealtime(1f);
                    isMenu = AppData.GetCurrentSceneType() == SceneType.Menu;
                    if (isMenu)
                    {
                        curMusicId = 0;
                        // Restarts menu track 0 only when it has stopped playing.
                        if (!audioSources[curMusicId].isPlaying)
                        {
                            SetMusicById(curMusicId);
                        }
                    }
                    else
                    {
                        // For example, a 180 second clip triggers the switch once its time passes
                        // 170 seconds.
                        if (audioSources[curMusicId].time > (audioSources[curMusicId].clip.length - 10))
                        {
                            // Setting the target to zero starts fading out the current track
                            // during the wait below.
                            volume[curMusicId] = 0;
                            do
                            {
                                curMusicId = GetMusicId();
                            } while (curMusicId == prevMusicId && audioSources.Length > 1);

                            prevMusicId = curMusicId;

                            // Fifteen real seconds pass between the fade-out and the start of the
                            // next track, and the coroutine checks nothing else meanwhile.
                            yield return new WaitForSecondsRealtime(15f);
                            SetMusicById(curMusicId);
                        }
                    }
                }
            }
        }

        int GetMusicId()
        {
            return Random.Range(0, audioSources.Length);
        }

        private void SetMusicById(int id)
        {
            for (int i = 0; i < volume.Length; i++)
            {
                if (i == id)
                {
                    volume[i] = maxVolume;
                    // A playing source is stopped before Play, so the track starts over from the
                    // beginning.
                    if (audioSources[i].isPlaying)
                    {
                        audioSources[i].Stop();
                    }

                    audioSources[i].Play();
                }
                else
                {
                    volume[i] = 0;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < audioSources.Length; i++)
            {
                if (musicEnabled)
                {
                    // Lerp by 0.2*unscaledDeltaTime closes about 0.33 percent of the gap per frame
                    // at 60 fps. Going from 0 toward 0.8 gains about 0.0027 in the first frame, so
                    // fades take many seconds.
                    audioSources[i].volume = Mathf.Lerp(audioSources[i].volume, volume[i], 0.2f * Time.unscaledDeltaTime);
                }
                else
                {
                    // While music is off, volume is forced to 0 every frame, and on re-enable it
                    // fades back up from 0.
                    audioSources[i].volume = 0;
                }
            }
        }

        void EnableMusic()
        {
            AppData.EnableMusic();
            musicEnabled = true;
            EventManager.SendMenuSettingsMusicButtonEnable();
        }

        void DisableMusic()
        {
            AppData.DisableMusic();
            musicEnabled = false;
            EventManager.SendMenuSettingsMusicButtonDisable();
        }

        public void OnMusicButtonClick()
        {
            // Toggles from the stored setting rather than musicEnabled, and each branch updates
            // the store, the field and the button icon together.
            if (AppData.IsMusicEnabled())
            {
                DisableMusic();
            }
            else
            {
                EnableMusic();
            }
        }
    }
}
