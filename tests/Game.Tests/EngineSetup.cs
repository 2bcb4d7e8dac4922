using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The stand-in engine keeps its scene and clock in static state, as Unity's player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh data folder for the run, the game server stand-in on a free port of this
    /// machine, and the client's settings read, then pointed at that port.</summary>
    public static class EngineSetup
    {
        public static readonly string ServerUrl;
        /// <summary>The main server's address as the settings file gave it.</summary>
        public static readonly string SettingsPath;

        static EngineSetup()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GAME_DATA", dir);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new Thread(() => Server.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
            ServerUrl = "http://127.0.0.1:" + port;
            for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(50);

            App app = App.Instance;
            SettingsPath = WebPath.DefaultPath;
            WebPath.DefaultPath = ServerUrl;
            WebPath.DefaultOtherServerPath = WebPath.DefaultOtherServerDomainPath = ServerUrl + "/admin";
        }

        // Asked of the system, not by connecting: a connection made while the listener starts can crash its start.
        static bool Listening(int port) =>
            System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port);

        public static void Init() { }
    }
}
