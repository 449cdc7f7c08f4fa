using System.Collections.Generic;
using System.Linq;
using Game.Missions;
using NPC.Character;
using NPC.Character.AI;
using NPC.Vehicle;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The rules the mission jobs rest on: each card's end and place, damage and kills, the timer.
    /// </summary>
    public class MissionRulesTests : LocationTest
    {
        sealed class Clock : MonoBehaviour { }

        /// <summary>
        /// The card's mission as its scene's MissionController runs it, fed the game's shot, hit
        /// and kill events; place -1 means no result.
        /// </summary>
        [Theory]
        // The 8th kill ends area cleaning: 10 shots reach the first tier, 21 none of the three.
        [InlineData("AreaCleaning", 8, 10, 8, 0, false, 1, 5, 380)]
        [InlineData("AreaCleaning", 8, 21, 8, 0, false, 0, 0, 80)]
        // The 90 s count-down's end ranks 10 kills second.
        [InlineData("MaximumKillsInXTime", 10, 10, 10, 90, false, 2, 3, 300)]
        // The count-up stops at the third tier's 120 s: failed.
        [InlineData("XKillsInMinimumTime", 5, 5, 5, 120, false, 0, 0, 50)]
        // The player's death ends survival with the place its kills reach, and fails the others.
        [InlineData("Survival", 15, 20, 15, 0, true, 3, 2, 300)]
        [InlineData("AreaCleaning", 2, 4, 3, 0, true, 0, 0, 20)]
        [InlineData("Tutorial", 6, 6, 6, 0, true, -1, 0, 0)]
        public void CardEndsTheMissionAndPicksThePlace(string card, int kills, int shots, int hits, int seconds, bool playerKilled, int place, int gold, int money)
        {
            AppData.SetCurrentMissionCard(Resources.Load<MissionCard>("Missions/" + card));
            var player = new GameObject("Player").AddComponent<PlayerDamage>();
            new GameObject("Mission").AddComponent<MissionController>().playerDamage = player;
            new GameObject("Vehicle").AddComponent<VehicleDamage>();
            var zombie = new GameObject("Zombie");
            zombie.SetActive(false);
            zombie.AddComponent<BasicAI>();
            AppData.GameResult result = null;
            EventManager.GameResultEvent onResult = r => result = r;
            EventManager.gameResult += onResult;
            Engine.Step();
            EventManager.SendMissionStart();

            for (int i = 0; i < shots; i++)
            {
                EventManager.SendPlayerShot();
                if (i < hits)
                    EventManager.SendPlayerShotOnTarget();
            }
            for (int i = 0; i < kills; i++)
                EventManager.SendZombieKillObject(zombie);
            Engine.Run(seconds + 1);
            if (playerKilled)
                player.ApplyDamage(player.maxHealth, Vector3.zero, Vector3.zero, 0);
            EventManager.gameResult -= onResult;

            Assert.Equal(place, result?.place ?? -1);
            if (result == null)
                return;
            Assert.Equal(place > 0, result.completed);
            Assert.Equal(new[] { gold, money, kills * 10, kills, hits * 100 / shots },
                new[] { result.totalGold, result.totalMoney, result.experience, result.zombieKills, result.shotAccuracy });
            Assert.Equal(place > 0 && card != "Survival" ? 1 : 0, AppData.GetTotalMissionsCompleted());
            Assert.Equal(kills, AppData.GetTotalZombieKillsCount());
        }

        [Fact]
        public void BodyShotHurtsHeadshotKillsWithTheKillCamAndABarrelExplodes()
        {
            // Past the start missions, whose zombies have half health.
            for (int i = 0; i < 3; i++)
                AppData.AddTotalMissionsCompleted();
            Play("AreaCleaning");
            Assert.True(WaitForScreen("TimeText"));

            Shoot("Zombie");
            var hurt = Object.FindObjectsOfType<NPCCharacterDamage>().Single(d => d.currentHealthValue < d.maxHealth);
            // Level 1 adds 10 to the zombie's 100; the MSR's 50 hits the body once.
            Assert.Equal(110 - 50, hurt.currentHealthValue);

            Shoot("Zombie/Head");
            Assert.True(hurt.IsKilled());
            Assert.Contains("ProgressText: 1/8", Screen());
            Assert.True(ActionCamera.instance.GetComponent<Camera>().enabled);
            Assert.False(GunHandle.instance.aimCamera.enabled);
            Assert.True(Time.timeScale < 1);
            Assert.True(WaitFor(() => Time.timeScale == 1 && GunHandle.instance.aimCamera.enabled, 3));

            var barrel = Host.Program.Find("Barrel1");
            Shoot("Barrel1");
            Assert.False(barrel.GetComponent<BarrelExplosion>().barrel.activeSelf);
            Assert.True(barrel.GetComponent<BarrelExplosion>().particle.activeSelf);
            Assert.True(WaitFor(() => barrel == null, 5));
        }

        [Fact]
        public void KillCamComesToThisSideOfAWallBetweenItsSpotAndTheTarget()
        {
            var killCam = new GameObject("KillCam", typeof(Camera), typeof(AudioListener)).AddComponent<ActionCamera>();
            killCam.layerMask = ~0;
            var target = new GameObject("Zombie").transform;
            var wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.transform.position = new Vector3(2, 1, 0);
            wall.size = new Vector3(0.1f, 4, 20);
            Engine.Step();
            Random.InitState(0);

            // Spots lie 1 to 3 units off on x and z, so some are behind the wall at x = 2.
            for (int i = 0; i < 20; i++)
            {
                killCam.SetTarget(target);
                Assert.InRange(killCam.transform.position.x, -3, 1.99f);
            }
        }

        [Theory]
        [InlineData(TimerType.CountDown, 2, int.MaxValue, 19, 0, 1)]
        [InlineData(TimerType.CountUp, 0, 1, 1, 10, 1)]
        [InlineData(TimerType.CountUp, 0, int.MaxValue, 1, 30, 0)]
        public void TimerCountsTenthsAndEndsOnce(TimerType type, int start, int end, int first, int last, int ends)
        {
            var timer = new Timer();
            timer.Init(type, start, end);
            var ticks = new List<int>();
            int ended = 0;
            timer.currentTimeEvent += (time, frequency) => ticks.Add(time);
            timer.timerEnd += () => ended++;
            timer.Start(new GameObject("Clock").AddComponent<Clock>());
            Engine.Run(2.95f);

            Assert.Equal(first, ticks[0]);
            Assert.Equal(last, ticks.Last());
            Assert.Equal(System.Math.Abs(last - first) + 1, ticks.Count);
            Assert.Equal(ends, ended);
            Assert.InRange(timer.GetProgress01(), 0, 1);
        }
    }
}
