/*
 * Runs a scripted loading-screen animation in which a detonator cube, a bullet and a camera each
 * follow a waypoint path. Reaching flagged waypoints triggers the next stage. The MonoBehaviour
 * steps all three paths every frame, because ObjectPathMoving is a plain serializable class that
 * Unity never calls on its own. After half a second the particles switch on and the bullet starts,
 * and the bullet's waypoints 1 and 2 first slow the particles and then halt the bullet and camera.
 * A proceed click restarts both paths and speeds up the particles, and one second later it asks
 * for the loaded scene to open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AsyncLoader.Animation
{
    public class BulletAnimationController : MonoBehaviour
    {
        public ObjectPathMoving detonatorCube;
        public BulletParticlesController  bulletParticlesController;
        public ObjectPathMoving bullet;
        public ObjectPathMoving camera;

        /// <summary>
        /// Puts every path back on its first waypoint and hides all particle objects before
        /// anything moves; the bullet is held still until the detonator stage releases it.
        /// </summary>
        private void Awake()
        {
            detonatorCube.SetStartPosition();
            
            bulletParticlesController.SetSimulationSpeed(1f);
            bulletParticlesController.DisableAllObjects();
            
            bullet.SetStartPosition();
            bullet.update = false;
            
            camera.SetStartPosition();
        }

        private IEnumerator Start()
        {
            // The handler is called with point 1 directly, so the bullet launches after half a
            // second whether or not the cube ever sends that event.
            yield return new WaitForSeconds(0.5f);
            OnDetonatorCubePointReached(1);
        }
        
        private void OnEnable()
        {
            detonatorCube.pointReached              += OnDetonatorCubePointReached;
            bullet.pointReached                     += OnBulletPointReached;
            UI.EventManager.asyncLoaderProceedButClick += OnProceed;
        }

        private void OnDisable()
        {
            detonatorCube.pointReached              -= OnDetonatorCubePointReached;
            bullet.pointReached                     -= OnBulletPointReached;
            UI.EventManager.asyncLoaderProceedButClick -= OnProceed;
        }

        private void OnDetonatorCubePointReached(int pointId)
        {
            if (pointId == 1)
            {
                bulletParticlesController.EnableAll();
                bullet.update = true;
            }
        }

        private void OnBulletPointReached(int pointId)
        {
            // Point ids are waypoint indexes in the bullet's path, delivered only for waypoints
            // with sendReachedPointEvent set; any id other than 1 or 2 is ignored.
            switch (pointId)
            {
                case 1:
                    bulletParticlesController.SetSimulationSpeed(0.2f);
                    break;
                
                case 2:
                    bullet.update = false;
                    camera.update = false;
                    break;
            }
        }

        private void OnProceed()
        {
            // Runs particles at five times normal speed with emission stopped, so existing
            // particles play out quickly while the bullet and camera continue past waypoint 2.
            bulletParticlesController.SetSimulationSpeed(5f);
            bulletParticlesController.DisableAllEmitters();
            bullet.update = true;
			
            camera.update = true;
            
            StartCoroutine(IEOpenNextScene());
        }

        private IEnumerator IEOpenNextScene()
        {
            yield return new WaitForSeconds(1f);
            UI.EventManager.SendAsyncLoaderOpenScene();
        }
        
        private void Update()
        {
            detonatorCube.Update();
            bullet.Update();
            camera.Update();
        }
    }
    
    [Serializable]
    public class BulletParticlesController
    {
        public List<ParticlesObject> particleObjects;

        public void DisableAllObjects()
        {
            foreach (var particleObject in particleObjects)
            {
                particleObject.DisableObjects();
            }
        }
        
        public void DisableAllEmitters()
        {
            foreach (var particleObject in particleObjects)
            {
                particleObject.DisableEmitters();
            }
        }
        
        public void EnableAll()
        {
            foreach (var particleObject in particleObjects)
            {
                particleObject.EnableObjects();
                particleObject.EnableEmitters();
            }
        }

        /// <summary>
        /// Starts one coroutine per particle object on the given MonoBehaviour; each enables its
        /// object after startDelay and stops its emitters after lifeTime, but leaves the objects
        /// enabled.
        /// </summary>
        public void Simulate(MonoBehaviour mb)
        {
            foreach (var particleObject in particleObjects)
            {
                mb.StartCoroutine(IESimulateParticleLife(particleObject));
            }
        }
        
        public void SetSimulationSpeed(float value)
        {
            foreach (var particleObject in particleObjects)
            {
                particleObject.SetSimulationSpeed(value);
            }
        }

        private IEnumerator IESimulateParticleLife(ParticlesObject particleObject)
        {
            yield return new WaitForSeconds(particleObject.startDelay);
            particleObject.EnableObjects();
            particleObject.EnableEmitters();
            
            yield return new WaitForSeconds(particleObject.lifeTime);
            particleObject.DisableEmitters();
        }
    }

    [Serializable]
    public class ObjectPathMoving
    {
        public delegate void ReachedPointEvent(int pointId);
        public event ReachedPointEvent pointReached;

        public Transform target;
        public List<ObjectPathPoint> pathPoints;
        public bool update = false;
        
        /// <summary>
        /// Index of the waypoint last reached; the target always moves toward the one after it.
        /// </summary>
        protected int _currentPointId = 0;

        public void SetStartPosition()
        {
            _currentPointId = 0;

            if (pathPoints.Count > 0)
            {
                target.position = pathPoints[0].point.position;
            }
        }

        public void Update()
        {
            // Nothing moves while update is false or once the last waypoint is reached, and a list
            // with fewer than two points never moves.
            if (update && _currentPointId < pathPoints.Count - 1)
            {
                float linearSpeed = pathPoints[_currentPointId].linearSpeed;
				
                // Speed is divided by 500, so the default linearSpeed of 100 gives 0.2 units per
                // second; MoveTowards never overshoots and lands exactly on the waypoint.
                target.position = Vector3.MoveTowards(target.position,
                    pathPoints[_currentPointId + 1].point.position, linearSpeed * Time.deltaTime / 500f);

                // Rotation is applied per frame, not scaled by deltaTime, so the spin rate follows
                // the frame rate.
                target.Rotate(pathPoints[_currentPointId].angularSpeed);

                if (IsPointReached(pathPoints[_currentPointId + 1].point))
                {
                    _currentPointId++;

                    if (pathPoints[_currentPointId].sendReachedPointEvent)
                    {
                        SendReachedEvent(_currentPointId);
                    }
                }
            }
        }

        /// <summary>
        /// Interpolates between the two waypoints' speeds by the fraction of the segment still
        /// left: with speeds 100 and 200 and the target halfway, it returns 200 - 100 * 0.5 = 150.
        /// </summary>
        public float GetCurrentSpeed(Transform targetTransform, int curPointId, int nextPointId)
        {
            return Mathf.Abs(pathPoints[nextPointId].linearSpeed - (pathPoints[nextPointId].linearSpeed - pathPoints[curPointId].linearSpeed) 
                   * (Vector3.Distance(targetTransform.position, pathPoints[nextPointId].point.position)
                      / Vector3.Distance(pathPoints[nextPointId].point.position, pathPoints[curPointId].point.position)));
        }

        protected bool IsPointReached(Transform transform)
        {
            // Unity's Vector3 equality is approximate, and MoveTowards snaps onto the waypoint, so
            // this holds on the arrival frame.
            return target.position == transform.position;
        }

        public void SendReachedEvent(int pointId)
        {
            if (pointReached != null)
            {
                pointReached(pointId);
            }
        }
    }

    [Serializable]
    public class ObjectPathPoint
    {
        public Transform point;
        public float    linearSpeed;
        public Vector3  angularSpeed;
        public bool     sendReachedPointEvent;

        public ObjectPathPoint()
        {
            linearSpeed = 100f;
        }
    }
}
