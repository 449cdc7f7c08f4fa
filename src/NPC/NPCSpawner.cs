using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace NPC
{
    /// <summary>
    /// On startSpawnZombies places the civilians and the first wave of zombies at the spawn points
    /// in turn, reusing dead (deactivated) units before making new ones. When a wave is dead it
    /// sends waveCompleted and, while waves remain (wavesCount 0 = endless), brings the next one
    /// after waveDelay. After stopZombies every unit, present or new, stands still.
    /// </summary>
    public class NPCSpawner : MonoBehaviour
    {
        public List<Unit> zombiePrefabs = new List<Unit>();
        public List<Unit> civilianPrefabs = new List<Unit>();
        public List<Transform> spawnPoints = new List<Transform>();
        public int zombiesInWave = 5;
        public int civiliansCount;
        public int wavesCount;
        public float waveDelay = 2f;

        private List<Unit> _zombies = new List<Unit>();
        private List<Unit> _civilians = new List<Unit>();
        private List<CharacterDamage> _wave = new List<CharacterDamage>();
        private int _waves;
        private int _point;
        private bool _stopped;

        private void OnEnable()
        {
            Game.EventManager.startSpawnZombies += StartSpawn;
            Game.EventManager.stopZombies += Stop;
        }

        private void OnDisable()
        {
            Game.EventManager.startSpawnZombies -= StartSpawn;
            Game.EventManager.stopZombies -= Stop;
        }

        private void StartSpawn()
        {
            for (int i = 0; i < civiliansCount; i++)
            {
                Spawn(civilianPrefabs, _civilians);
            }
            SpawnWave();
            StartCoroutine(IEWaves());
        }

        private void SpawnWave()
        {
            _waves++;
            for (int i = 0; i < zombiesInWave; i++)
            {
                _wave.Add(Spawn(zombiePrefabs, _zombies).GetComponent<CharacterDamage>());
            }
        }

        private IEnumerator IEWaves()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.5f);
                _wave.RemoveAll(damage => damage.IsKilled());
                if (_wave.Count > 0)
                {
                    continue;
                }

                Game.EventManager.SendWaveCompleted();
                if (wavesCount > 0 && _waves >= wavesCount)
                {
                    yield break;
                }
                yield return new WaitForSeconds(waveDelay);
                SpawnWave();
            }
        }

        /// <summary>
        /// Units are children of the spawner, so the AI sees a parented target.
        /// </summary>
        private Unit Spawn(List<Unit> prefabs, List<Unit> pool)
        {
            Transform point = spawnPoints[_point++ % spawnPoints.Count];
            Unit unit = pool.Find(u => !u.gameObject.activeSelf);
            if (unit == null)
            {
                unit = Instantiate(prefabs[Random.Range(0, prefabs.Count)], point.position, point.rotation, transform);
                pool.Add(unit);
            }
            else
            {
                unit.transform.position = point.position;
                unit.transform.rotation = point.rotation;
            }
            unit.gameObject.SetActive(true);
            unit.GetComponent<NavMeshAgent>().isStopped = _stopped;
            return unit;
        }

        private void Stop()
        {
            _stopped = true;
            foreach (var pool in new[] { _zombies, _civilians })
            {
                foreach (var unit in pool)
                {
                    if (unit.gameObject.activeSelf)
                    {
                        unit.GetComponent<NavMeshAgent>().isStopped = true;
                    }
                }
            }
        }
    }
}
