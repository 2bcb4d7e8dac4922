using System;
using System.IO;
using Xunit;

// The stand-in engine keeps its scene and clock in static state, as Unity's player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Points the engine's persistent data at a fresh folder for the test run.</summary>
    public static class EngineSetup
    {
        static EngineSetup()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GAME_DATA", dir);
        }

        public static void Init() { }
    }
}
