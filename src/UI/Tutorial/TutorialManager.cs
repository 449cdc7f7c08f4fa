/*
 * Runs the tutorial as a step sequence, with _step holding the current step. _step picks the voice
 * clip in PlayVoice and decides where a completed wave leads: 4 to 5, 5 to 6, 6 to 7. Steps 1–3,
 * ActivatePlayer, the Showman calls, LoadMenu and SetTutorAchievement are public and not called
 * within this class. The enter-trigger event stops zombies and runs Step4. The exit-trigger event
 * sends the helicopter away, returns the player to vehicle look and completes the WellTrained
 * achievement. Progress is reported to Metrica as StepId 2 through 8.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using Game.ShowElements;
using UnityEngine;
using UnityEngine.Events;

namespace UI.Tutorial
{
    public class TutorialManager : MonoBehaviour
    {
        public TutorialCameraManager tutorialCameraManager;
        public UnityEvent returnToHelicopter;
        public UnityEvent helicopterAway;
        
        
        private int _step;
        
        /// <summary>
        /// Read from the PlayerObject singleton on every access; null when no instance exists.
        /// </summary>
        public GameObject player => PlayerObject.instance?.gameObject;
        
        public CanvasGroup logoCG => ShowLogo.instance?.logoCG;

        
        
        private void Start()
        {
            // The logo starts hidden and the cutscene camera active, and StepId 2 is reported once
            // on start.
            HideLogoCG();
            tutorialCameraManager.SetCutsceneCamera();

            Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 2 } });
        }

        private void Update()
        {
            
        }


        private void OnEnable()
        {
            // Trigger events come from the unqualified EventManager and wave completion from
            // Game.EventManager; OnDisable removes all three, so a disabled manager advances no
            // steps.
            EventManager.tutorialEnterTriggerAction += EnterTrigger;
            EventManager.tutorialExitTriggerAction += ExitTrigger;
            
            Game.EventManager.waveCompleted += WaveCompleted;
        }


        private void OnDisable()
        {
            EventManager.tutorialEnterTriggerAction -= EnterTrigger;
            EventManager.tutorialExitTriggerAction -= ExitTrigger;
            
            Game.EventManager.waveCompleted -= WaveCompleted;
        }


        public void ShowLogoCG()
        {
            logoCG.alpha = 1;
        }

        public void HideLogoCG()
        {
            logoCG.alpha = 0;
        }

        public void Showman1()
        {
            ShowmanMediaController.instance.TutorialWelcome();
        }

        public void Showman2()
        {
            ShowmanMediaController.instance.TutorialGreetings();
        }

        public void Showman3()
        {
            ShowmanMediaController.instance.TutorialFinish();
        }


        public void Step1()
        {
            // Each step sends phrase index step−1, sets _step, then calls PlayVoice, which picks
            // its clip from _step, so this order matters. Step1 also shows the voice bar and
            // starts zombie spawning.
            SendText(Words.tutorialVoicePhrases[0]);
            _step = 1;
            
            PlayVoice();

            EventManager.SendShowVoiceBar();

            Game.EventManager.SendStartSpawnZombies();
        }

        
        
        public void Step2()
        {
            SendText(Words.tutorialVoicePhrases[1]);
            _step = 2;
            
            PlayVoice();
        }
        
        
        
        public void Step3()
        {
            SendText(Words.tutorialVoicePhrases[2]);
            _step = 3;

            PlayVoice();
        }

        
        public void ActivatePlayer()
        {
            // Makes the rigidbody kinematic and leaves vehicle look mode, then shows the enter
            // trigger, whose event leads to Step4 through EnterTrigger.
            player.GetComponent<Rigidbody>().isKinematic = true;
            player.GetComponent<FP_CameraLook>().inVehicle = false;
            
            EventManager.SendTutorialEnterTriggerShow();
            
            
            Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 3 } });
        }


        private void EnterTrigger()
        {
            // Zombies are stopped before Step4 starts the mission and shows the gun and control
            // hints.
            Game.EventManager.SendStopZombies();
            Step4();
        }


        
        public void Step4()
        {
            SendText(Words.tutorialVoicePhrases[3]);
            
            Game.EventManager.SendMissionStart();
            Game.EventManager.SendShowGun();

            EventManager.SendShowAimHint();
            EventManager.SendShowReloadHint();
            EventManager.SendShowShootHint();
            EventManager.SendShowZoomHint();


            // From _step 4 on, each completed wave advances one step through IEWaveCompleted.
            _step = 4;
            PlayVoice();
            
            Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 4 } });
        }

        
        
        private void WaveCompleted()
        {
            StartCoroutine(IEWaveCompleted());
        }
        
        private IEnumerator IEWaveCompleted()
        {
            // _step is read after the 2 s wait. Only 4, 5 or 6 advance and report the next StepId;
            // 7 or any other value does nothing.
            yield return new WaitForSeconds(2);
            switch (_step)
            {
                case 4:
                    Step5();
                    
                    Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 5 } });
                    break;
                case 5:
                    Step6();
                    
                    Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 6 } });
                    break;
                case 6:
                    Step7();
                    
                    Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 7 } });
                    break;
            }
        }
        
        
        public void Step5()
        {
            SendText(Words.tutorialVoicePhrases[4]);
            _step = 5;
            
            PlayVoice();

            EventManager.SendHideScope();
            
            // The gun is hidden, switched to the MSR after 2 s and shown again; Step5 returns
            // without waiting for this.
            StartCoroutine(IEHideShowGun());
        }

        private IEnumerator IEHideShowGun()
        {
            Game.EventManager.SendHideGun();
            yield return new WaitForSeconds(2);
            Game.EventManager.SendSwitchGun(WeaponType.MSR);
            Game.EventManager.SendShowGun();
        }
        
        public void Step6()
        {
            SendText(Words.tutorialVoicePhrases[5]);
            _step = 6;
            
            PlayVoice();
            EventManager.SendHideScope();
        }
        
        
        public void Step7()
        {
            SendText(Words.tutorialVoicePhrases[6]);
            // Final step: shows the exit trigger, hides the gun and shooting UI, invokes
            // returnToHelicopter and marks the tutorial completed in AppData before the exit is
            // reached.
            EventManager.SendTutorialExitTriggerShow();
            
            _step = 7;
            
            PlayVoice();
            
            EventManager.SendHideScope();

            Game.EventManager.SendHideGun();
            EventManager.SendHideAimBar();
            EventManager.SendHideReloadBut();
            EventManager.SendHideShotBut();
            
            returnToHelicopter.Invoke();
            
            AppData.SetTutorialCompleted();
        }


        private void ExitTrigger()
        {
            // Runs on the exit-trigger event and reports the last StepId, 8.
            helicopterAway.Invoke();
            
            player.GetComponent<FP_CameraLook>().inVehicle = true;
            tutorialCameraManager.SetCutsceneCamera();
            
            Game.EventManager.SendAchievementShowingComplete(AchievementType.WellTrained);
            
            Metrica.ReportEvent("Tutorial", new Dictionary<string, object> { { "StepId", 8 } });
        }
        
        
        public void LoadMenu()
        {
            AppData.LoadSceneAsync(SceneType.Menu);
        }
        
        public void SetTutorAchievement()
        {
            Game.EventManager.SendAchievementProgress(AchievementTargetParam.TutorialCompleted, 1);
        }


        private void PlayVoice()
        {
            // The clip depends on _step, so every caller sets _step first.
            SoundVoice.instance.PlayTutorialStep(_step);
        }

        private void SendText(string text)
        {
            EventManager.SendVoiceText(text);
        }
    }
}
