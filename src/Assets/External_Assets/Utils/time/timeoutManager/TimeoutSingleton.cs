/*
 * Keeps pending one-shot callbacks with their due times on Time.unscaledTime; Add queues one, and
 * each XUpdateFunction call runs and drops the timeouts that are due.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeoutManager
{
    /// <summary>
    /// Runs callbacks once after a delay. XUpdateFunction is the tick, registered with
    /// UpdateSingleton by BasicContext.
    /// </summary>
    public static class TimeoutSingleton
    {
        private class Timeout
        {
            public float At;
            public Action Callback;
        }

        private static readonly List<Timeout> _timeouts = new List<Timeout>();

        public static void Add(float delay, Action callback, int tag = 0)
        {
            _timeouts.Add(new Timeout { At = Time.unscaledTime + delay, Callback = callback });
        }

        public static void XUpdateFunction()
        {
            // A copy is walked so callbacks can add timeouts; those added now wait for the next
            // call.
            foreach (Timeout timeout in _timeouts.ToArray())
            {
                if (Time.unscaledTime >= timeout.At)
                {
                    // Removed before the call, so a throwing callback is not run again.
                    _timeouts.Remove(timeout);
                    timeout.Callback();
                }
            }
        }
    }
}
