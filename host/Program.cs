using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays Unity's part: loads scene 0 (or the scene named) from the registered scene builders,
    /// runs frames and passes a finger's commands read from standard input, one a line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Frames run after each command so its effect shows.
        /// </summary>
        public const int FramesAfterCommand = 3;

        /// <summary>
        /// Frames a finger's drag or pinch takes.
        /// </summary>
        public const int FingerFrames = 10;

        public static int Main(string[] args)
        {
            string configs = null, data = null, scene = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--configs")
                    configs = args[i + 1];
                else if (args[i] == "--data")
                    data = args[i + 1];
                else if (args[i] == "--scene")
                    scene = args[i + 1];
            }
            if (configs == null)
            {
                Console.Error.WriteLine("usage: Host --configs http://127.0.0.1:PORT/configs/ [--data DIR] [--scene NAME]");
                return 1;
            }
            Start(configs, data, scene);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Execute(line, Console.Out))
                        break;
                }
                catch (Exception e)
                {
                    Console.WriteLine(line + ": " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets the data folder (PlayerPrefs, DLC files), registers the scenes and loads build
        /// index 0, or the scene named (as the editor plays the scene open in it).
        /// </summary>
        public static void Start(string configsUrl, string dataPath, string scene = null)
        {
            if (dataPath != null)
            {
                Directory.CreateDirectory(dataPath);
                Engine.DataPath = dataPath;
            }
            Scenes.RegisterAll(configsUrl);
            if (scene == null)
                SceneManager.LoadScene(0);
            else
                SceneManager.LoadScene(scene);
            Engine.Run(FramesAfterCommand * Engine.FrameTime);
        }

        /// <summary>
        /// Runs one command; false when the command is quit.
        /// </summary>
        public static bool Execute(string line, TextWriter output)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return true;
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            GameObject go;
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    return true;
                case "screen":
                    output.Write(Screen());
                    return true;
                case "tap":
                    if ((go = Touched(arg, output)) == null)
                        break;
                    Engine.Tap(go);
                    // An object with no pointer handler gets a mouse press for one frame at its centre (first
                    // enabled collider's, or its place) on the main camera's screen, for scripts reading Input.
                    if (Camera.main != null && go.GetComponentInParent<IPointerClickHandler>() == null
                        && go.GetComponentInParent<IPointerDownHandler>() == null)
                    {
                        var collider = go.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled);
                        Engine.SetMouse(Camera.main.WorldToScreenPoint(collider != null ? collider.bounds.center : go.transform.position), true);
                        Engine.Step();
                        Engine.SetMouse(Input.mousePosition, false);
                    }
                    break;
                case "aim":
                    if ((go = Find(arg, output, Live)) != null)
                        Aim(go);
                    break;
                case "slider":
                case "type":
                    int cut = arg.IndexOf(' ');
                    if (cut < 0 || (go = Touched(arg.Substring(0, cut), output)) == null)
                        break;
                    string value = arg.Substring(cut + 1);
                    if (parts[0] == "slider")
                        go.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
                    else
                        go.GetComponent<InputField>().text = value;
                    break;
                case "drag":
                case "pinch":
                    var words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if ((go = Touched(words[0], output)) == null)
                        break;
                    var middle = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
                    if (parts[0] == "drag")
                        Fingers(go, new[] { middle }, new[] { new Vector2(Number(words[1]), Number(words[2])) });
                    else
                    {
                        var half = new Vector2(100, 0);
                        var spread = half * (Number(words[1]) - 1);
                        Fingers(go, new[] { middle - half, middle + half }, new[] { spread * -1, spread });
                    }
                    break;
                default:
                    output.WriteLine("commands: tap NAME, wait SECONDS, screen, slider NAME VALUE, type NAME TEXT, aim NAME, drag NAME DX DY, pinch NAME FACTOR, quit");
                    return true;
            }
            Engine.Run(FramesAfterCommand * Engine.FrameTime);
            return true;
        }

        /// <summary>
        /// The active object of that name (a clone's "(Clone)" may be left out), one that prefer
        /// accepts first (by default a visible one); "A/B" is the child B of an A.
        /// </summary>
        public static GameObject Find(string name, TextWriter output = null, Func<GameObject, bool> prefer = null)
        {
            int cut = name.IndexOf('/');
            string path = cut > 0 ? name.Substring(cut + 1) : null;
            string first = cut > 0 ? name.Substring(0, cut) : name;
            var all = Engine.AllObjects().Where(g => g.activeInHierarchy && (g.name == first || g.name == first + "(Clone)"))
                .Select(g => path == null ? g : g.transform.Find(path)?.gameObject).Where(g => g != null).ToList();
            var go = all.FirstOrDefault(prefer ?? Visible) ?? all.FirstOrDefault();
            if (go == null && output != null)
                output.WriteLine("no active object " + name);
            return go;
        }

        /// <summary>
        /// The object of that name that a finger reaches: one that screen shows, under no CanvasGroup
        /// that blocks no raycasts; else null, and output says there is none.
        /// </summary>
        static GameObject Touched(string name, TextWriter output)
        {
            var go = Find(name, null, Touchable);
            if (go != null && Touchable(go))
                return go;
            output.WriteLine("no tappable object " + name);
            return null;
        }

        /// <summary>
        /// Visible, and reached by the engine's pointer events.
        /// </summary>
        static bool Touchable(GameObject go)
        {
            return Visible(go) && Engine.Reachable(go);
        }

        /// <summary>
        /// Fingers put down at their starts move by their moves in even steps over FingerFrames
        /// frames and lift, their touches fed each frame; one finger's move is also a drag on go.
        /// </summary>
        static void Fingers(GameObject go, Vector2[] starts, Vector2[] moves)
        {
            for (int i = 0; i <= FingerFrames; i++)
            {
                Engine.SetTouches(starts.Select((start, f) => new Touch
                {
                    fingerId = f,
                    position = start + moves[f] * ((float)i / FingerFrames),
                    deltaPosition = moves[f] * (i == 0 ? 0f : 1f / FingerFrames),
                    phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved,
                }).ToArray());
                if (i > 0 && starts.Length == 1)
                    Engine.Drag(go, moves[0] * (1f / FingerFrames), i == 1 ? TouchPhase.Began : TouchPhase.Moved);
                Engine.Step();
            }
            Engine.SetTouches();
            if (starts.Length == 1)
                Engine.Drag(go, Vector2.zero, TouchPhase.Ended);
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A live target: one with an enabled collider.
        /// </summary>
        static bool Live(GameObject go)
        {
            return go.GetComponentsInChildren<Collider>().Any(c => c.enabled);
        }

        /// <summary>
        /// False under a faded-out, shrunk or off-screen parent.
        /// </summary>
        public static bool Visible(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (Hidden(t))
                    return false;
            return true;
        }

        /// <summary>
        /// Faded out (CanvasGroup), scaled to nothing, or moved off the 1920x1080 screen.
        /// </summary>
        static bool Hidden(Transform t)
        {
            var cg = t.GetComponent<CanvasGroup>();
            var rect = t as RectTransform;
            return (cg != null && cg.alpha < 0.01f) || t.localScale.x == 0 || t.localScale.y == 0
                || (rect != null && (Mathf.Abs(rect.anchoredPosition.x) > 1500 || Mathf.Abs(rect.anchoredPosition.y) > 1500));
        }

        /// <summary>
        /// The visible panels (objects with a CanvasGroup), tappable objects ([tap]), texts, sliders,
        /// filled bars and the enabled cameras' places, indented under each other.
        /// </summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.AllObjects().Where(g => g.transform.parent == null).ToArray())
                Print(root, 0, sb);
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf || Hidden(go.transform))
                return;
            var cg = go.GetComponent<CanvasGroup>();
            var text = go.GetComponent<Text>();
            var slider = go.GetComponent<Slider>();
            var image = go.GetComponent<Image>();
            var camera = go.GetComponent<Camera>();
            bool tap = go.GetComponents<MonoBehaviour>().Any(c => c.enabled && (c is IPointerClickHandler || c is IPointerDownHandler) && !(c is ScrollRect)) && Engine.Reachable(go);
            string line = null;
            if (text != null && text.enabled && text.color.a > 0.01f && !string.IsNullOrEmpty(text.text))
                line = ": " + text.text.Replace("\n", " / ");
            else if (slider != null)
                line = " = " + slider.value.ToString(CultureInfo.InvariantCulture);
            else if (image != null && image.enabled && (image.fillAmount < 0.999f || image.type == Image.Type.Filled))
                line = $" [fill {Mathf.RoundToInt(image.fillAmount * 100)}%]";
            else if (camera != null && camera.enabled)
                line = " at " + go.transform.position;
            if (line != null || tap || cg != null)
            {
                sb.Append(' ', depth * 2).Append(go.name).Append(tap ? " [tap]" : "").AppendLine(line);
                depth++;
            }
            foreach (Transform child in go.transform)
                Print(child.gameObject, depth, sb);
        }

        /// <summary>
        /// Turns the sniper camera onto the target (its first enabled collider's centre, or its
        /// place) and keeps it there while the target lives, as a player holding the aim.
        /// </summary>
        public static void Aim(GameObject target)
        {
            var cam = GunHandle.instance != null ? GunHandle.instance.aimCamera : null;
            if (cam == null)
            {
                Debug.Log("aim: no sniper camera in this scene");
                return;
            }
            var holder = cam.GetComponent<AimHold>() ?? cam.gameObject.AddComponent<AimHold>();
            holder.target = target;
            holder.LateUpdate();
        }

        /// <summary>
        /// Keeps a camera turned onto a target object.
        /// </summary>
        public class AimHold : MonoBehaviour
        {
            public GameObject target;

            public void LateUpdate()
            {
                if (target == null || !target.activeInHierarchy)
                    return;
                var colliders = target.GetComponentsInChildren<Collider>();
                var collider = colliders.FirstOrDefault(c => c.enabled);
                if (collider != null || colliders.Length == 0)
                    transform.rotation = Quaternion.LookRotation((collider != null ? collider.bounds.center : target.transform.position) - transform.position);
            }
        }
    }
}
