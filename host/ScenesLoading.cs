/*
 * Builds the loading scene from code. It creates a camera and a canvas that carries the loading
 * view, and wires in the view's bar, proceed button and text. It then adds a scene loader pointed
 * at that view, the objectives panel, and the bullet cut-scene. Path lays the cut-scene's objects
 * out in a straight row along z, and FillScene runs only after everything else exists.
 */
using System.Collections.Generic;
using AsyncLoader.Animation;
using GrandSniperZombieShow;
using UI;
using UnityEngine;
using UnityEngine.UI;
using static Host.Inspector;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The loading screen: the loader, its bar and proceed button, the mission objectives and
        /// the bullet cut-scene.
        /// </summary>
        public static void Loading()
        {
            var cam = Camera("BulletCamera", null);
            var canvas = Canvas(cam, "LoadingCanvas").transform;
            var ui = View<LoadingUIViewController>(canvas, "LoadingUI");
            ui.line = Bar(ui.transform, "Line");
            // But returns the click component, but the view keeps the Image on the same object.
            ui.proceedButton = But<ProceedButClick>(ui.transform).GetComponent<Image>();
            ui.text = Label<LoadingText>(ui.transform).GetComponent<Text>();
            // The loader gets the same view instance that the canvas shows, so the loader and the
            // screen share one bar and button.
            new GameObject("AsyncSceneLoader").AddComponent<AsyncSceneLoader>().loadingUI = ui;
            Add<MissionObjectivesViewController>(canvas, "MissionObjectives");

            // The bullet flies to point 1 (particles slow down) and 2 (it waits for proceed), then on.
            var bullet = new GameObject("BulletAnimation").AddComponent<BulletAnimationController>();
            bullet.detonatorCube = Path("DetonatorCube", bullet.transform, 2);
            bullet.bullet = Path("Bullet", bullet.transform, 4);
            // Only points 1 and 2 report being reached. The bullet path has four points, so index
            // 2 exists.
            bullet.bullet.pathPoints[1].sendReachedPointEvent = bullet.bullet.pathPoints[2].sendReachedPointEvent = true;
            // The camera path starts with an empty point list and follows the bullet camera's
            // transform.
            bullet.camera = new ObjectPathMoving { target = cam.transform, pathPoints = new List<ObjectPathPoint>() };
            // The trail is a child of the bullet's moving target, so it travels with it.
            var trail = Obj3("Trail", bullet.bullet.target, Vector3.zero, typeof(ParticleSystem));
            bullet.bulletParticlesController = new BulletParticlesController
            {
                particleObjects = new List<ParticlesObject>
                {
                    new ParticlesObject { objects = new List<GameObject> { trail }, emitters = new List<ParticleSystem> { trail.GetComponent<ParticleSystem>() } },
                },
            };
            // Runs last, once every object above exists.
            FillScene();
        }

        /// <summary>
        /// An object moving along count points two units apart, one unit a second.
        /// </summary>
        static ObjectPathMoving Path(string name, Transform parent, int count)
        {
            var path = new ObjectPathMoving { target = Obj3(name, parent, Vector3.zero).transform, pathPoints = new List<ObjectPathPoint>() };
            foreach (var point in Points(name + "Point", parent, count, Vector3.zero, 0f))
            {
                // Uses the count from before the add, so four points sit at z 0, 2, 4 and 6.
                // Points built them with step 0, all at the centre, and this overrides that.
                point.localPosition = new Vector3(0, 0, 2 * path.pathPoints.Count);
                path.pathPoints.Add(new ObjectPathPoint { point = point, linearSpeed = 500f });
            }
            return path;
        }
    }
}
