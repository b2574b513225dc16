/*
 * Gives each test a fresh engine and its own saved-data folder. The constructor points the
 * saved-data environment variable at a new temp folder, resets the engine, and puts the game's
 * writable statics back to a snapshot. It then reseeds, registers the player's scenes and builds
 * the command runner over Output. The snapshot is taken once, when Harness first initialises, so
 * it holds the values from before any test ran. Do sends one typed command and returns only the
 * text that command added. Because statics and environment variables are process-wide, the
 * assembly attribute runs tests one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh engine with the player's scene registry and its own saved-data folder, per test.</summary>
    public abstract class Harness : IDisposable
    {
        /// <summary>
        /// A fresh name for each test instance, so saved files never carry over from one test to
        /// the next.
        /// </summary>
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Player.Commands Commands;

        protected Harness()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            Engine.Reset();
            ResetGameStatics();
            Engine.Seed(1);
            Player.Scenes.RegisterAll();
            Commands = new Player.Commands(Output);
        }

        /// <summary>The game's own statics as at a fresh start of the program (collections copied).</summary>
        static readonly List<(FieldInfo field, object value)> statics = typeof(GameState).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<") && Initialised(t))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();

        /// <summary>
        /// A type whose static constructor throws is left out of the snapshot instead of failing
        /// the whole Harness type initialiser.
        /// </summary>
        static bool Initialised(Type t)
        {
            try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return true; }
            catch (TypeInitializationException) { return false; }
        }

        /// <summary>
        /// Makes a one-level copy. Arrays are cloned. Dictionaries are rebuilt entry by entry into
        /// a new instance of their own type. Other non-string sequences are passed to their own
        /// type's constructor, as in new List&lt;T&gt;(old). The elements themselves are shared
        /// with the source.
        /// </summary>
        static object Copy(object v)
        {
            if (v is Array a) return a.Clone();
            if (v is IDictionary d)
            {
                var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in d) copy.Add(e.Key, e.Value);
                return copy;
            }
            return v is IEnumerable && !(v is string) ? Activator.CreateInstance(v.GetType(), v) : v;
        }

        static void ResetGameStatics()
        {
            // Copies again on each reset, so a test that adds to a restored list cannot change the
            // snapshot used by the next test.
            foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
        }

        /// <summary>Runs a typed command as the player does, with its wait, and returns what it printed.</summary>
        protected string Do(string line)
        {
            // Records the output length first, so the returned text leaves out everything printed
            // by earlier commands.
            int before = Output.GetStringBuilder().Length;
            Engine.Run(Commands.Execute(line));
            return Output.ToString().Substring(before).Trim();
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            // An IOException while deleting is ignored, so cleanup never fails a test that already
            // passed.
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
