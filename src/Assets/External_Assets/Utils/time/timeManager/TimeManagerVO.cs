using System;
using System.Collections.Generic;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /// <summary>
    /// The persisted timers, by id.
    /// </summary>
    [Serializable]
    public class TimeManagerVO
    {
        public Dictionary<string, TimerInfoVO> _Timers = new Dictionary<string, TimerInfoVO>();
    }

    /// <summary>
    /// One timer: it runs until its UTC expiry time.
    /// </summary>
    [Serializable]
    public class TimerInfoVO
    {
        public string _Id;
        public DateTime _ExpireTimeUtc;
    }
}
