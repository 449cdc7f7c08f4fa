/*
 * Builds the tutorial scene in code: the player, a three-wave spawner feeding a mission
 * controller, the enter and exit triggers, the city and effects, then one tutorial object that
 * carries the camera manager, the tutorial manager and two timelines. Timeline stores (time,
 * message) pairs and, in a coroutine, waits out the gap between consecutive times before calling
 * SendMessage on its own object. Its messages therefore reach every component on that object. The
 * intro timeline plays on Start, while the outro plays only when the manager's helicopterAway
 * event is invoked. The HUD canvas then gets hints, the Ready panel, logo groups and the showman's
 * text view and lines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Missions;
using Game.ShowElements;
using UI;
using UI.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using static Host.Inspector;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The tutorial: TutorialManager with its cameras and timeline, the start point, hints,
        /// voice text and sound, the show host, the enter and exit triggers with the Ready button,
        /// and the player, spawner, mission and HUD of a location.
        /// </summary>
        public static void Tutorial()
        {
            var player = Player(new Vector3(0, 3, 0));
            var playerCam = player.GetComponent<FP_CameraLook>().cameraTransform.GetComponent<Camera>();
            player.GetComponent<FP_CameraLook>().inVehicle = true;
            Obj3("PlayerTutorialStartPoint", null, new Vector3(0, 3, 0), typeof(PlayerTutorialStartPoint));

            var spawner = Spawner(new Vector3(0, 0, 35), 12, 2, 0);
            spawner.wavesCount = 3;
            var mission = new GameObject("Mission").AddComponent<MissionController>();
            mission.npcSpawner = spawner;
            mission.playerDamage = player.GetComponent<PlayerDamage>();
            Trigger("EnterTrigger", new Vector3(0, 1, 20), false);
            Trigger("ExitTrigger", new Vector3(-5, 3, -5), true);
            City(0);
            Effects(playerCam);

            var tutorial = new GameObject("Tutorial", typeof(TutorialCameraManager), typeof(TutorialManager), typeof(Timeline));
            var cameras = tutorial.GetComponent<TutorialCameraManager>();
            cameras.cutsceneCamera = Camera("CutsceneCamera", tutorial.transform, false);
            cameras.cutsceneCamera.transform.position = new Vector3(0, 10, -15);
            cameras.playerCameras = player.GetComponentsInChildren<Camera>();
            var manager = tutorial.GetComponent<TutorialManager>();
            manager.tutorialCameraManager = cameras;
            var intro = tutorial.GetComponent<Timeline>();
            // Times are seconds from Play, so keys must be added in ascending order. Here the
            // waits are 0, 6, 5, 6, 5, 5 and 0 seconds, and SetPlayerCamera is sent before
            // ActivatePlayer.
            intro.Add(0, "Showman1").Add(6, "Step1").Add(11, "Showman2").Add(17, "Step2").Add(22, "Step3")
                .Add(27, "SetPlayerCamera").Add(27, "ActivatePlayer");
            // The second Timeline sits on the same object, so its messages reach the same
            // receivers as the intro's.
            var outro = tutorial.AddComponent<Timeline>();
            // This is cleared right after AddComponent, before Start reads it, so the outro waits
            // for helicopterAway.
            outro.playOnStart = false;
            outro.Add(0, "Showman3").Add(3, "SetTutorAchievement").Add(6, "LoadMenu");
            manager.helicopterAway = new UnityEngine.Events.UnityEvent();
            // helicopterAway is created here so the outro's Play can be registered on it.
            manager.helicopterAway.AddListener(outro.Play);

            var voice = new GameObject("SoundVoice", typeof(AudioSource), typeof(SoundVoice)).GetComponent<SoundVoice>();
            voice.audioSource = voice.GetComponent<AudioSource>();
            // Seven AudioClip objects named Step1 to Step7 fill tutorialSteps.
            voice.tutorialSteps = Enumerable.Range(1, 7).Select(i => new AudioClip { name = "Step" + i }).ToArray();

            var canvas = Hud(playerCam, player.GetComponent<PlayerDamage>());
            Add<HintViewController>(canvas, "Hints");
            // The panel is named after the TutorialReadyButClick type it carries.
            var ready = Panel(NameOf(typeof(TutorialReadyButClick)), canvas, typeof(Image), typeof(TutorialReadyButClick));
            Add<Text>(ready.transform, "ReadyText").text = "Ready";
            var logo = canvas.gameObject.AddComponent<ShowLogo>();
            logo.logoCG = Group("Logo", canvas);
            logo.mainCG = Group("Main", canvas);
            var show = new GameObject("Showman", typeof(AudioSource), typeof(ShowmanMediaController)).GetComponent<ShowmanMediaController>();
            show.audioSource = show.GetComponent<AudioSource>();
            show.textView = View<ShowmanTextViewController>(canvas, "ShowmanText");
            show.welcome = new ShowmanMediaController.ShowmanItem { text = "Welcome to the show!" };
            show.greetings = new ShowmanMediaController.ShowmanItem { text = "Zombies are coming. Get ready!" };
            show.finish = new ShowmanMediaController.ShowmanItem { text = "Well done! See you in the city." };
            FillScene();
        }

        static void Trigger(string name, Vector3 position, bool exit)
        {
            var trigger = Obj3(name, null, position, typeof(MeshRenderer), typeof(TutorialTrigger));
            // The same helper makes both triggers; only this flag tells the exit trigger from the
            // enter one.
            trigger.GetComponent<TutorialTrigger>().exit = exit;
        }

        /// <summary>
        /// Plays the engine's timeline part: at each time it sends its message to the components
        /// of its object, as a timeline track's signals do.
        /// </summary>
        public class Timeline : MonoBehaviour
        {
            public bool playOnStart = true;
            /// <summary>
            /// Keys are kept in insertion order, and IEPlay walks them in that order.
            /// </summary>
            private readonly List<(float time, string message)> _keys = new List<(float, string)>();

            public Timeline Add(float time, string message)
            {
                _keys.Add((time, message));
                return this;
            }

            private void Start()
            {
                if (playOnStart)
                    Play();
            }

            public void Play()
            {
                // Each call starts its own coroutine, so calling Play twice runs two passes at
                // once.
                StartCoroutine(IEPlay());
            }

            private IEnumerator IEPlay()
            {
                float at = 0;
                foreach (var key in _keys)
                {
                    // The wait is the distance from the previous key, not from Play. For keys at
                    // 0, 6 and 11 it waits 0, 6 and 5 seconds.
                    yield return new WaitForSeconds(key.time - at);
                    at = key.time;
                    // Without a receiver the message is dropped silently rather than logged as an
                    // error.
                    SendMessage(key.message, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
