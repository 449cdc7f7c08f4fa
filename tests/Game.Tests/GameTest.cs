using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep static state, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs the game as the host joins it (its scene builders and commands), in a fresh data
    /// folder, against the config server stand-in on 127.0.0.1:8000 (started here when not yet up).
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        public const string ConfigsUrl = "http://127.0.0.1:8000/configs/";
        static Process server;
        static readonly TextWriter console = Console.Out;
        readonly List<Process> servers = new List<Process>();

        protected readonly string DataPath;

        protected GameTest()
        {
            StartConfigServer();
            Engine.Reset();
            DataPath = Directory.CreateTempSubdirectory("game-test").FullName;
            Engine.DataPath = DataPath;
            FreshStart();
        }

        /// <summary>
        /// The game's static state (the menu's remembered screen, the chosen mission, the texts of
        /// the saved language) as a new run of the app has it.
        /// </summary>
        static void FreshStart()
        {
            typeof(UI.Menu.UIStateManager).GetField("_autoOpenState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, UIState.MainMenu);
            AppData.SetCurrentMissionCard(null);
            typeof(Words).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// Starts from build index 0, as the host does.
        /// </summary>
        protected void StartGame(string configsUrl = ConfigsUrl)
        {
            Program.Start(configsUrl, DataPath);
        }

        /// <summary>
        /// Runs one host command (tap, wait, aim, slider, type) and returns what it printed.
        /// </summary>
        protected string Do(string command)
        {
            var output = new StringWriter();
            Program.Execute(command, output);
            return output.ToString();
        }

        protected static string Screen()
        {
            return Program.Screen();
        }

        protected static string Scene => SceneManager.GetActiveScene().name;

        protected static T Find<T>(string name) where T : Component => Program.Find(name).GetComponent<T>();

        /// <summary>
        /// Runs frames until the screen shows the text; false after maxSeconds of game time. With
        /// download, as WaitForDownload: for a text that comes only after a download.
        /// </summary>
        protected static bool WaitForScreen(string text, float maxSeconds = 30f, bool download = false)
        {
            Func<bool> shown = () => Program.Screen().Contains(text);
            return download ? WaitForDownload(shown, maxSeconds) : WaitFor(shown, maxSeconds);
        }

        protected static bool WaitFor(Func<bool> condition, float maxSeconds = 30f)
        {
            return Engine.RunUntil(condition, maxSeconds);
        }

        /// <summary>
        /// With download, as WaitForDownload: after StartGame, since the splash moves on only once
        /// its downloads are in (the configs, the language files, the DLC list).
        /// </summary>
        protected static bool Opened(string scene, bool download = false)
        {
            return download ? WaitForDownload(() => Scene == scene) : WaitFor(() => Scene == scene);
        }

        /// <summary>
        /// As WaitFor, giving background work (downloads) a millisecond of real time each frame.
        /// </summary>
        protected static bool WaitForDownload(Func<bool> condition, float maxSeconds = 30f)
        {
            return Engine.RunUntil(() => { System.Threading.Thread.Sleep(1); return condition(); }, maxSeconds);
        }

        /// <summary>
        /// From now until the test ends, what the game prints (Debug.Log, Metrica, Application.OpenURL)
        /// goes into the returned writer instead of the console.
        /// </summary>
        protected static StringWriter CaptureLog()
        {
            var log = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(log));
            return log;
        }

        /// <summary>
        /// A 127.0.0.1 port nothing listens on.
        /// </summary>
        protected static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Serves a copy of stubs/configs, whose file (a path under configs/) change has rewritten,
        /// from a second server on port (a free one by default) until the test ends; returns its
        /// configs URL.
        /// </summary>
        protected string ServeConfigs(string file = null, Func<string, string> change = null, int port = 0)
        {
            string root = Path.Combine(DataPath, "server");
            foreach (var from in Directory.GetFiles(Path.Combine(StubsFolder(), "configs"), "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(root, Path.GetRelativePath(StubsFolder(), from));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(from, to, true);
            }
            if (file != null)
            {
                string path = Path.Combine(root, "configs", file);
                File.WriteAllText(path, change(File.ReadAllText(path)));
            }
            port = port == 0 ? FreePort() : port;
            servers.Add(Serve(root, port));
            return $"http://127.0.0.1:{port}/configs/";
        }

        public void Dispose()
        {
            Console.SetOut(console);
            foreach (var s in servers)
                s.Kill();
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }

        static void StartConfigServer()
        {
            if (server != null || Answers(8000))
                return;
            server = Serve(StubsFolder(), 8000);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        }

        static string StubsFolder()
        {
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "configs")))
                root = Path.GetDirectoryName(root);
            return Path.Combine(root, "stubs");
        }

        static Process Serve(string folder, int port)
        {
            // Its request log goes nowhere, so it never stalls on a pipe, nor breaks on one that this
            // test run leaves closed.
            var process = Process.Start("sh", $"-c \"exec python3 -m http.server {port} --bind 127.0.0.1 --directory '{folder}' >/dev/null 2>&1\"");
            for (int i = 0; i < 100 && !Answers(port); i++)
                System.Threading.Thread.Sleep(50);
            return process;
        }

        static bool Answers(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }
    }
}
