using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Host;
using UnityEngine;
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

        protected readonly string DataPath;

        protected GameTest()
        {
            StartConfigServer();
            Engine.Reset();
            DataPath = Directory.CreateTempSubdirectory("game-test").FullName;
            Engine.DataPath = DataPath;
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

        /// <summary>
        /// Runs frames until the screen shows the text; false after maxSeconds of game time.
        /// </summary>
        protected static bool WaitForScreen(string text, float maxSeconds = 30f)
        {
            return Engine.RunUntil(() => Program.Screen().Contains(text), maxSeconds);
        }

        protected static bool WaitFor(Func<bool> condition, float maxSeconds = 30f)
        {
            return Engine.RunUntil(condition, maxSeconds);
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }

        static void StartConfigServer()
        {
            if (server != null || Answers())
                return;
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "configs")))
                root = Path.GetDirectoryName(root);
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8000 --bind 127.0.0.1 --directory stubs")
                { WorkingDirectory = root, RedirectStandardError = true, RedirectStandardOutput = true });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            for (int i = 0; i < 100 && !Answers(); i++)
                System.Threading.Thread.Sleep(50);
        }

        static bool Answers()
        {
            try { using (new TcpClient("127.0.0.1", 8000)) return true; }
            catch (SocketException) { return false; }
        }
    }
}
