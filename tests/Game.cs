// Starts the game as the player does, in a fresh data folder and at a fixed seed.
using System;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Game
    {
        public static string Start(int seed = 1, string dataDir = null)
        {
            dataDir ??= Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            UnityEngine.Random.InitState(seed);
            Host.Boot();
            return dataDir;
        }

        public static string Do(params string[] commands)
        {
            var output = "";
            foreach (var c in commands) output += Host.Command(c);
            return output;
        }
    }
}
