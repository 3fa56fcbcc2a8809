using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts a fresh world: the example's scenes and prefabs, empty stand-in servers, prefs in a temp folder.
    public abstract class GameTest : IDisposable
    {
        protected readonly List<string> Log = new List<string>();
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Directory.CreateDirectory(m_Folder);
            World.Reset(m_Folder);
            Directory.SetCurrentDirectory(m_Folder);
            Host.Log = line => Log.Add(line);
        }

        public void Dispose()
        {
            Host.Reset();
            Host.Log = Console.WriteLine;
            Directory.SetCurrentDirectory(Path.GetTempPath());
            if (Directory.Exists(m_Folder)) Directory.Delete(m_Folder, true);
        }

        protected static T Find<T>(string name = null) where T : Component
        {
            return Host.Live<T>().FirstOrDefault(c => name == null || c.name == name);
        }

        // Runs one example command line, as typed into the start.
        protected void Do(params string[] lines)
        {
            var commands = new Commands(TextWriter.Null);
            foreach (string line in lines) commands.Run(line);
        }

        protected bool Logged(string text) { return Log.Any(l => l.Contains(text)); }
    }
}
