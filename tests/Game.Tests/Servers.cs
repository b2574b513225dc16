/*
 * Runs the Node server script from stubs/server on a loopback port and waits for its first output
 * line before going on. It then sets STUB_HOSTS so that every host named in hosts.txt points at
 * that port. Emit and Get make blocking HTTP calls to the same port. Dispose clears the variable
 * and stops the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace Game.Tests
{
    /// <summary>The servers stand-in, started on a free port, with STUB_HOSTS pointing the game's hosts at it.</summary>
    public sealed class Servers : IDisposable
    {
        readonly Process node;
        public readonly int Port;

        public Servers()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            var dir = Path.Combine(root, "stubs", "server");
            Port = FreePort();
            node = Process.Start(new ProcessStartInfo("node", "server.js " + Port) { WorkingDirectory = dir, RedirectStandardOutput = true });
            // The first line the server prints serves as its ready signal, so no request races its
            // startup.
            node.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("STUB_HOSTS", string.Join(",", File.ReadAllLines(Path.Combine(dir, "hosts.txt"))
                .Where(h => h.Length > 0).Select(h => h + "=127.0.0.1:" + Port)));
        }

        /// <summary>A port no one listens on now.</summary>
        public static int FreePort()
        {
            // Port 0 lets the OS choose, and the listener is stopped at once to free the port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start(); int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            return port;
        }

        /// <summary>Sends an operator event (to every client, or to a room) through POST /emit.</summary>
        public void Emit(string ev, string json, string room = null) => new HttpClient().PostAsync("http://127.0.0.1:" + Port + "/emit/" + ev
            + (room == null ? "" : "?room=" + Uri.EscapeDataString(room)), new StringContent(json)).Result.EnsureSuccessStatusCode();

        public string Get(string path) => new HttpClient().GetStringAsync("http://127.0.0.1:" + Port + path).Result;

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("STUB_HOSTS", null);
            // Kill throws InvalidOperationException when the process has already exited; catching
            // it keeps Dispose from failing.
            try { node.Kill(); node.WaitForExit(2000); } catch (InvalidOperationException) { }
        }
    }
}
