// Stand-in for the engine's player (the start): loads a scene from the registry (by default
// "init", the game's first scene), runs the frame loop at 60 frames a second and takes one typed
// command a line from standard input. Answers go to standard output, the engine's log to standard
// error.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using StandIn;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.Out.Flush();
            Scenes.RegisterAll();
            Engine.LoadNow(args.Length > 0 ? args[0] : "init");

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.Add(null);
            }) { IsBackground = true };
            reader.Start();

            var commands = new Commands(Console.Out);
            var clock = Stopwatch.StartNew();
            long frame = 0;
            int waitFrames = 0;
            while (!Engine.QuitRequested)
            {
                while (waitFrames == 0 && !Engine.QuitRequested && lines.TryTake(out var line))
                {
                    if (line == null) { Engine.QuitRequested = true; break; }
                    waitFrames = commands.Execute(line);
                }
                if (Engine.QuitRequested) break;
                Engine.Frame();
                if (waitFrames > 0) waitFrames--;
                frame++;
                var ahead = frame * 1000.0 / 60.0 - clock.Elapsed.TotalMilliseconds;
                if (ahead > 1) Thread.Sleep((int)ahead);
            }
            UnityEngine.PlayerPrefs.Flush();
            Console.Out.Flush();
            return 0;
        }
    }
}
