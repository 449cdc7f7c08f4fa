/*
 * LocationTest opens a location scene by the same path the game takes, from the menu through the
 * loading screen, and gives tests helpers that aim and fire through the on-screen controls.
 * MissionTests then plays whole missions with those helpers, checking on-screen text together with
 * game objects such as guns, AIs, damage components and boosters. AppData settings made before
 * Play (tutorial done, control hand, mission card) decide what opens. After the scene opens, the
 * random generator is seeded so NPC moves repeat from run to run. Gun, Shoot and Headshots read
 * GunHandle.instance, so they work only after Play or a tutorial start.
 */
using System;
using System.Linq;
using Game.Effects;
using NPC.Character.AI;
using NPC.Vehicle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// A location scene opened as the map's Start opens it.
    /// </summary>
    public abstract class LocationTest : GameTest
    {
        /// <summary>
        /// Read through the singleton on every use, so it always gives the gun currently held, and
        /// it has nothing to return before a location scene exists.
        /// </summary>
        protected static Gun Gun => GunHandle.instance.CurrentGun;

        /// <summary>
        /// From the menu, with the card chosen, through the loading screen's proceed tap.
        /// </summary>
        protected void Play(string card)
        {
            // Without this, StartGame opens the tutorial instead of the menu, as the tutorial test
            // below shows.
            AppData.SetTutorialCompleted();
            StartGame();
            Assert.True(Opened("Menu", download: true));
            AppData.SetCurrentMissionCard(Resources.Load<MissionCard>("Missions/" + card));
            // The card is chosen first, so the location loads with that mission already set.
            AppData.LoadSceneAsyncBullet(SceneType.Location1);
            Assert.True(WaitForScreen("to continue", download: true));
            Do("tap ProceedBut");
            Assert.True(Opened("Location1"));
            // The NPCs take the same random turns each run.
            UnityEngine.Random.InitState(0);
        }

        /// <summary>
        /// Aims at the target and fires once the gun is ready.
        /// </summary>
        protected void Shoot(string target)
        {
            // Waits up to 10 s for the gun to finish reloading or cycling, so the tap below comes
            // when it can fire; if it never does, the test fails.
            Assert.True(WaitFor(() => Gun.GunState == GunStates.Idle, 10));
            // Do returns an empty string when it succeeds and error text when it fails. A failed
            // aim fails the test, so no shot goes at nothing.
            Assert.Equal("", Do("aim " + target));
            Do("tap ShootBut");
        }

        /// <summary>
        /// Shoots zombies in the head until the condition holds.
        /// </summary>
        protected void Headshots(Func<bool> until, int max = 30)
        {
            // Each pass either fires one shot or runs one second of game time. The loop stops as
            // soon as the condition holds, or after max passes.
            for (int i = 0; i < max && !until(); i++)
            {
                // Only heads with an enabled collider count. The ?. chain gives null when there is
                // none, and == true turns that null into false, so the loop waits for a target
                // instead of aiming at nothing.
                if (Host.Program.Find("Zombie/Head", null, g => g.GetComponent<Collider>().enabled)?.GetComponent<Collider>().enabled == true)
                    Shoot("Zombie/Head");
                else
                    Engine.Run(1);
            }
            // Checked once more, so running out of passes fails the test.
            Assert.True(until());
        }
    }

    /// <summary>
    /// Jobs 20-27: mission start, aim and shoot, rules and result, NPCs, boosters, pause,
    /// tutorial, survival vehicle.
    /// </summary>
    public class MissionTests : LocationTest
    {
        [Fact]
        public void CutSceneShowsTheGunThenStartsTheMissionOnTheSavedHand()
        {
            AppData.SetLeftHandControls();
            Play("AreaCleaning");
            var cutscene = Object.FindObjectOfType<StartCutsceneCamera>();

            // Straight after the loading screen the cutscene runs, so the mission timer is not
            // shown yet.
            Assert.DoesNotContain("TimeText", Screen());
            // The gun reloads within 2 s of the cutscene. Once the timer shows one second, the
            // clip is full at 5 of 5.
            Assert.True(WaitFor(() => Gun.GunState == GunStates.Reloading, 2));
            Assert.True(WaitForScreen("TimeText: 00:01"));
            Assert.Contains("ClipText: 5/5", Screen());
            Assert.Equal(0, cutscene.logoCG.alpha);
            Assert.Equal(TextAnchor.MiddleRight, Find<Text>("Voice").alignment);
            // Counts live AIs by race: the area-cleaning card starts with 5 zombies and 1
            // civilian.
            var npcs = BasicAI.all.GroupBy(a => a.type).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(5, npcs[NPCRace.Zombie]);
            Assert.Equal(1, npcs[NPCRace.Civilian]);
            // At least one NPC stands within 5 units of the cutscene camera.
            Assert.True(BasicAI.all.Min(a => Vector3.Distance(a.transform.position, cutscene.transform.position)) < 5);
        }

        [Fact]
        public void ZoomStepsAndAShotUsesTheClipUntilReloaded()
        {
            Play("AreaCleaning");
            Assert.True(WaitForScreen("TimeText"));
            // Base field of view; 2x zoom must halve it.
            float fov = GunHandle.instance.aimCamera.fieldOfView;

            Do("tap ZoomPlusBut");
            Assert.Contains("ZoomText: 2x", Screen());
            Assert.Equal(fov / 2, GunHandle.instance.aimCamera.fieldOfView);
            Assert.True(UIScope.instance.GetImage().enabled);
            // Zoom moves in doubling steps: 2x from one plus tap, 8x with the slider at 3, then
            // back to 4x after one minus tap.
            Do("slider AimSlider 3");
            Assert.Contains("ZoomText: 8x", Screen());
            Do("tap ZoomMinusBut");
            Assert.Contains("ZoomText: 4x", Screen());

            Shoot("Zombie/Head");
            // One shot takes the clip from 5 to 4, and the headshot counts as 1 of the 8 kills.
            Assert.Contains("ClipText: 4/5", Screen());
            Assert.Contains("ProgressText: 1/8", Screen());
            Shoot("Zombie/Head");
            Assert.True(WaitFor(() => Gun.GunState == GunStates.Idle));
            // This tap comes after the second shot, so the clip reads 3 of 5 before it refills to
            // 5 within 3 s.
            Do("tap ReloadBut");
            Assert.Contains("ClipText: 3/5", Screen());
            Assert.True(WaitForScreen("ClipText: 5/5", 3));
        }

        [Fact]
        public void ClearedAreaShowsThePlacePaysItAndTheAdDoublesIt()
        {
            Play("AreaCleaning");
            int gold = AppData.GetGoldCount(), money = AppData.GetMoneyCount();
            // Kills by headshot, up to 30 passes, until the result screen says the mission is
            // complete.
            Headshots(() => Screen().Contains("Mission complete"));
            Assert.True(WaitForScreen("DataName: Total reward"));
            // One more second, and by then the result icon is fully opaque.
            Engine.Run(1);
            Assert.Equal(1, Object.FindObjectOfType<UI.GameScene.GameResultViewController>().resultIcon.image.color.a);
            // Splits the screen dump into trimmed lines. From the "Your place" row onward it takes
            // each value; Substring(15) strips the 15-character "DataValueText: " prefix.
            string[] lines = Screen().Split('\n').Select(l => l.Trim()).ToArray();
            int from = Array.IndexOf(lines, "DataName: Your place");
            // Place 1 (8 shots), XP, kills, headshots, accuracy, 300 silver + 8 x 20 per headshot, 5 gold.
            Assert.Equal(new[] { "1", "80", "8", "8", "100", "460", "5" },
                lines.Skip(from).Where(l => l.StartsWith("DataValueText: ")).Select(l => l.Substring(15)));
            // The reward is paid when the results show: 5 gold and 460 silver.
            Assert.Equal(gold + 5, AppData.GetGoldCount());
            Assert.Equal(money + 460, AppData.GetMoneyCount());
            Assert.Equal(1, AppData.GetTotalMissionsCompleted());

            // The doubling pays the same amount again, bringing the totals to +10 gold and +920
            // silver.
            Do("tap DoubleRewardBut");
            Assert.True(WaitForScreen("Total reward x2", 3));
            Assert.Equal(gold + 10, AppData.GetGoldCount());
            Assert.Equal(money + 920, AppData.GetMoneyCount());
            Do("tap GameResultOkBut");
            Assert.True(Opened("Menu"));
        }

        [Fact]
        public void APlayerWhoKeepsShootingSeesTheCountDownThroughAndIsPaid()
        {
            Play("MaximumKillsInXTime");
            int money = AppData.GetMoneyCount();
            // Allows up to 150 passes, because the count-down has to run out before any result
            // text appears.
            Headshots(() => Screen().Contains("ResultText"), 150);
            Assert.Contains("ResultText: Mission complete", Screen());
            Assert.True(WaitForScreen("DataName: Total reward"));
            Assert.True(AppData.GetMoneyCount() > money);
        }

        [Fact]
        public void ZombiesChaseAndClawThePlayerToDeathCiviliansFleeAndTheEndStopsThem()
        {
            Play("Survival");
            var player = Object.FindObjectOfType<PlayerDamage>();
            // Waits until the player is hurt but still alive. The extra 0.1 s lets the health bar
            // and damage panel update before the screen is read.
            Assert.True(WaitFor(() => player.currentHealthValue is > 0 and < 100, 40));
            Engine.Run(0.1f);

            Assert.Contains($"HealthLine [fill {player.currentHealthValue}%]", Screen());
            Assert.Contains("DamagePanel", Screen());
            Assert.Contains("Claws", Screen());
            Assert.Contains(BasicAI.all, a => a.type == NPCRace.Zombie && Vector3.Distance(a.transform.position, player.transform.position) < 2.5f);
            Assert.Contains(BasicAI.all, a => a.type == NPCRace.Zombie && a.state == AIState.Pursuit);
            Assert.All(BasicAI.all.Where(a => a.type == NPCRace.Civilian), a => Assert.Equal(AIState.Escape, a.state));
            // Every NPC stays on the ground, at height 0 to three decimal places.
            Assert.All(BasicAI.all, a => Assert.Equal(0, a.transform.position.y, 3));

            Assert.True(WaitFor(() => player.currentHealthValue == 0, 30));
            Assert.True(WaitForScreen("Mission failed"));
            // Positions are taken once the mission has failed. Two seconds later nothing has
            // moved, which shows the end stops every AI.
            var at = BasicAI.all.Select(a => a.transform.position).ToArray();
            Engine.Run(2);
            Assert.Equal(at, BasicAI.all.Select(a => a.transform.position));
        }

        [Fact]
        public void BoostersTakeEffectAndEnd()
        {
            Play("AreaCleaning");
            Assert.True(WaitForScreen("TimeText"));
            var boosters = BoosterFXController.instance;
            var building = Find<Renderer>("Building0");
            var zombie = Host.Program.Find("Zombie").GetComponentInChildren<Renderer>();
            var normal = building.sharedMaterial;
            var scanner = Object.FindObjectOfType<ScannerCameraEffect>();

            var looks = zombie.GetComponentInParent<BoosterFXMaterialSwitcher>().switcherItem;
            // Unity names an instanced material "<name> (Instance)". Renaming the switcher's
            // materials makes the names checked below predictable.
            looks.detector.name = "Detector";
            looks.xray.name = "XRay";
            boosters.EnableBooster(BoosterType.ZombieDetect);
            Engine.Run(0.5f);
            Assert.NotNull(Host.Program.Find("ZombieDetector"));
            Assert.True(scanner.m_Material.GetFloat("_ScanDistance") > 10);
            Assert.Equal("Detector (Instance)", zombie.sharedMaterial.name);
            // The detector leaves the aim camera unscaled.
            Assert.Equal(Vector3.one, GunHandle.instance.aimCamera.transform.localScale);
            boosters.DisableBooster();

            boosters.EnableBooster(BoosterType.XRay);
            // X-ray replaces the building's shared material with the switcher's x-ray material.
            // Disabling it puts back the material saved above.
            Assert.Equal(Object.FindObjectOfType<XRayMapMaterialSwitcher>().xRayMaterial, building.sharedMaterial);
            Assert.NotNull(Host.Program.Find("XRay"));
            Assert.Equal("XRay (Instance)", zombie.sharedMaterial.name);
            boosters.DisableBooster();
            Assert.Equal(normal, building.sharedMaterial);
            Assert.Equal("ZombieSkin (Instance)", zombie.sharedMaterial.name);
            // A unit the spawner brings back after the booster looks normal too.
            var unit = zombie.GetComponentInParent<Unit>().gameObject;
            unit.SetActive(false);
            unit.SetActive(true);
            Assert.Equal("ZombieSkin (Instance)", zombie.sharedMaterial.name);

            boosters.EnableBooster(BoosterType.DoubleBonus);
            Assert.Equal(2, Object.FindObjectOfType<DoubleBonusController>().multiplier);
            boosters.DisableBooster();
            Assert.Equal(1, Object.FindObjectOfType<DoubleBonusController>().multiplier);

            boosters.EnableBooster(BoosterType.Rage);
            // Rage slows game time to a tenth. Disabling it restores normal speed.
            Assert.Equal(0.1f, Time.timeScale);
            boosters.DisableBooster();
            Assert.Equal(1f, Time.timeScale);

            boosters.EnableBooster(BoosterType.UnlimitedAmmo);
            // Within 5 s the clip shows 999, a shot does not lower it, and disabling the booster
            // leaves a full 5-round clip rather than the old count.
            Assert.True(WaitFor(() => Gun.AmmoIn == 999, 5));
            Shoot("Zombie/Head");
            Assert.Equal(999, Gun.AmmoIn);
            boosters.DisableBooster();
            Assert.Equal(5, Gun.AmmoIn);
            // By now no x-ray object is left over from the earlier booster.
            Assert.Null(Host.Program.Find("XRay"));
            // A booster that ends while the gun still fires leaves no unlimited ammo behind.
            Shoot("Zombie/Head");
            boosters.EnableBooster(BoosterType.UnlimitedAmmo);
            boosters.DisableBooster();
            // Three seconds cover the shot and its reload before the flag is checked.
            Engine.Run(3);
            Assert.False(Gun.InfinityAmmo);
        }

        [Fact]
        public void PauseStopsTimeResumesAndLeavesForTheMenu()
        {
            Play("AreaCleaning");
            Assert.True(WaitForScreen("TimeText: 00:01"));

            Do("tap GamePauseBut");
            Assert.Contains("PauseText", Screen());
            // With time stopped, two seconds of engine run leave the timer text at 00:01.
            Assert.Equal(0, Time.timeScale);
            Engine.Run(2);
            Assert.Contains("TimeText: 00:01", Screen());
            // The popup's shade lies over the pause button.
            Assert.Contains("no tappable object GamePauseBut", Do("tap GamePauseBut"));
            Do("tap GamePauseResumeBut");
            // Resuming restores normal speed, and the timer goes on to 00:02.
            Assert.Equal(1, Time.timeScale);
            Assert.True(WaitForScreen("TimeText: 00:02"));
            Assert.DoesNotContain("PauseText", Screen());

            Do("tap GamePauseBut");
            // The pause popup's menu button leaves the mission for the menu.
            Do("tap GamePauseMenuBut");
            Assert.True(Opened("Menu"));
        }

        [Fact]
        public void TutorialRunsItsStepsSavesCompletionAndReturnsToTheMenu()
        {
            // The tutorial is not marked done here, so StartGame opens the tutorial scene.
            StartGame();
            Assert.True(Opened("Tutorial", download: true));
            Assert.True(WaitForScreen("Voice: Welcome"));
            // The entry trigger appears within 40 s. Aiming at it and tapping ready starts the
            // shooting step.
            Assert.True(WaitFor(() => Host.Program.Find("EnterTrigger") != null, 40));
            Do("aim EnterTrigger");
            Do("tap TutorialReadyBut");
            Assert.Contains("ShootHint", Screen());
            Do("wait 1");
            // Tapped while it still faded in, the button stays hidden.
            Assert.DoesNotContain("TutorialReadyBut", Screen());
            // Zooming in hides the zoom hint.
            Do("tap ZoomPlusBut");
            Assert.DoesNotContain("ZoomHint", Screen());

            // Headshots go on until AppData records the tutorial as done, up to 40 passes, ending
            // at 6 of 6 kills.
            Headshots(AppData.IsTutorialCompleted, 40);
            Assert.Contains("ProgressText: 6/6", Screen());
            Assert.DoesNotContain("ShootHint", Screen());
            // Once finished, the scope image is off and the gun is the MSR.
            Assert.False(UIScope.instance.GetImage().enabled);
            Assert.Equal(WeaponType.MSR, Gun.type);
            Assert.True(WaitFor(() => Host.Program.Find("ExitTrigger") != null));
            Do("aim ExitTrigger");
            Do("tap TutorialReadyBut");
            Assert.True(Opened("Menu"));
        }

        [Fact]
        public void SurvivalVehicleHealthBarsFollowItsDamageAndItsDestructionEndsSurvival()
        {
            Play("Survival");
            // Turns in which the zombie strikes the vehicle before the player.
            UnityEngine.Random.InitState(1);
            var vehicle = Object.FindObjectOfType<VehicleDamage>();
            Assert.Contains("VehicleHealthLine [fill 100%]", Screen());
            // Waits up to 40 s for the vehicle's first damage. The bar text and fill amount both
            // follow its health, read as a percentage and as health / 100.
            Assert.True(WaitFor(() => vehicle.currentHealthValue < vehicle.maxHealth, 40));
            Assert.Contains($"VehicleHealthLine [fill {vehicle.currentHealthValue}%]", Screen());
            Assert.Equal(vehicle.currentHealthValue / 100f, Find<Image>("VehicleHealthBar/HealthLine").fillAmount);

            // Destroying the vehicle ends survival as a failure within 2 s, while the player is
            // still alive.
            Assert.True(WaitFor(vehicle.IsKilled, 20));
            Assert.True(WaitForScreen("Mission failed", 2));
            Assert.True(Object.FindObjectOfType<PlayerDamage>().currentHealthValue > 0);
        }
    }
}
