using System;
using System.Collections.Generic;
using UnityEngine;

namespace AsyncLoader.Animation
{
    /// <summary>
    /// A group of objects and particle systems of the bullet cut-scene, shown and run together.
    /// </summary>
    [Serializable]
    public class ParticlesObject
    {
        public List<GameObject> objects;
        public List<ParticleSystem> emitters;
        public float startDelay;
        public float lifeTime;

        public void EnableObjects()
        {
            foreach (var obj in objects)
            {
                obj.SetActive(true);
            }
        }

        public void DisableObjects()
        {
            foreach (var obj in objects)
            {
                obj.SetActive(false);
            }
        }

        public void EnableEmitters()
        {
            foreach (var emitter in emitters)
            {
                emitter.Play();
            }
        }

        /// <summary>
        /// Stops new particles; those already out live on.
        /// </summary>
        public void DisableEmitters()
        {
            foreach (var emitter in emitters)
            {
                emitter.Stop();
            }
        }

        public void SetSimulationSpeed(float value)
        {
            foreach (var emitter in emitters)
            {
                var main = emitter.main;
                main.simulationSpeed = value;
            }
        }
    }
}
