using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh engine with the player's scene registry and its own saved-data folder, per test.</summary>
    public abstract class Harness : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Player.Commands Commands;

        protected Harness()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            Engine.Reset();
            Engine.Seed(1);
            Player.Scenes.RegisterAll();
            Commands = new Player.Commands(Output);
        }

        /// <summary>Runs a typed command as the player does, with its wait, and returns what it printed.</summary>
        protected string Do(string line)
        {
            int before = Output.GetStringBuilder().Length;
            Engine.Run(Commands.Execute(line));
            return Output.ToString().Substring(before).Trim();
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
