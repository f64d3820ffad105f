/*
 * Keeps callbacks with an interval and a next due time on Time.unscaledTime; Add and Remove edit
 * the list, and each CoreUpdate call runs the entries that are due.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    /// <summary>
    /// Calls registered functions from one per-frame update (BasicContext drives CoreUpdate), each
    /// every frame or once per its interval in seconds.
    /// </summary>
    public class UpdateSingleton
    {
        private static UpdateSingleton _instance;
        public static UpdateSingleton Instance
        {
            get { return _instance ?? (_instance = new UpdateSingleton()); }
        }

        private class Entry
        {
            public Action Callback;
            public float Interval;
            public float Next;
        }

        private readonly List<Entry> _entries = new List<Entry>();

        public void Add(Action callback, float interval = 0)
        {
            // Re-adding a delegate replaces its entry, which restarts its interval.
            Remove(callback);
            _entries.Add(new Entry { Callback = callback, Interval = interval, Next = Time.unscaledTime + interval });
        }

        public void Remove(Action callback)
        {
            _entries.RemoveAll(e => e.Callback == callback);
        }

        public void CoreUpdate()
        {
            // A copy is walked so callbacks may add or remove entries; entries removed during this
            // pass are skipped.
            foreach (Entry entry in _entries.ToArray())
            {
                if (!_entries.Contains(entry) || Time.unscaledTime < entry.Next)
                {
                    continue;
                }
                // Timed from now, not from the due time it missed: with interval 2, an entry due
                // at 10 but run at 10.3 is next due at 12.3.
                entry.Next = Time.unscaledTime + entry.Interval;
                entry.Callback();
            }
        }
    }
}
