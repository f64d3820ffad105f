// Starts the game as the player does, in a fresh data folder and at a fixed seed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Main.src.app.model;
using DorlaVia.Adverts;
using DorlaVia.Utils;
using Player;
using Soomla.Store;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Game
    {
        /// What the game printed (Debug lines and sounds) since the last start.
        public static readonly List<string> Log = new List<string>();
        static string s_fresh;

        public static string Start(int seed = 1, string dataDir = null)
        {
            Log.Clear();
            UnityEngine.Debug.Output = Log.Add;
            if (dataDir == null)
            {
                // A fresh start forgets the data of the last fresh start.
                if (s_fresh != null && Directory.Exists(s_fresh)) Directory.Delete(s_fresh, true);
                dataDir = s_fresh = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            }
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            UnityEngine.Engine.Reset();
            UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
            ForgetStatics();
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

        public static string TopPopup() => ScreenHolder.Instance._openedPopups.LastOrDefault()?.ScreenId;

        public static T Private<T>(object o, string field) =>
            (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        // Runs game time until the reels have stopped and the win count has ended.
        public static void WaitUntilCounted(object engine)
        {
            Do("wait 3");
            for (int i = 0; i < 60 && (Private<bool>(engine, "_isSpinning") || Private<bool>(engine, "_isCountingWin")); i++)
            {
                Do("wait 1");
            }
        }

        // One test process starts the game many times, and the game's static singletons, queues and
        // store event handlers outlive a start; each start forgets them, as a new process would.
        static void ForgetStatics()
        {
            var types = typeof(GameModel).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .Append(typeof(Singleton<AAdsManager>)).Append(typeof(StoreEvents));
            foreach (var field in types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                if (field.IsLiteral) continue;
                if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
                if (!field.IsInitOnly && field.Name.TrimStart('_').Replace("m_", "") is "instance" or "Instance" or "applicationIsQuitting")
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                else if (field.GetValue(null) is IList list && !list.IsReadOnly && !list.IsFixedSize) list.Clear();
                else if (field.GetValue(null) is IDictionary map) map.Clear();
            }
        }
    }
}
