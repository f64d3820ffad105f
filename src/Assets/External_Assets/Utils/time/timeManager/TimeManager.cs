using System;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /// <summary>
    /// Named wall-clock timers that outlive the application: they are kept in a TimeManagerVO,
    /// and every change is handed to the save callback given to Init.
    /// </summary>
    public class TimeManager
    {
        private static TimeManager _instance;
        public static TimeManager Instance
        {
            get { return _instance ?? (_instance = new TimeManager()); }
        }

        private TimeManagerVO _state = new TimeManagerVO();
        private Action _save;

        public void Init(TimeManagerVO state, Action save)
        {
            _state = state;
            _save = save;
        }

        public bool IsExist(string id)
        {
            return _state._Timers.ContainsKey(id);
        }

        /// <summary>
        /// Creates or replaces the timer; a timer of 0 seconds has already expired.
        /// </summary>
        public void CreateTimer(string id, float seconds)
        {
            _state._Timers[id] = new TimerInfoVO { _Id = id, _ExpireTimeUtc = DateTime.UtcNow.AddSeconds(seconds) };
            Changed();
        }

        public bool IsRunning(string id)
        {
            TimerInfoVO timer = GetTimerInfo(id);
            return timer != null && GetTimerInfoExpireteTime(timer) > 0;
        }

        public void SetExpiredIfRunning(string id, bool remove)
        {
            if (IsRunning(id))
            {
                _state._Timers[id]._ExpireTimeUtc = DateTime.UtcNow;
            }
            if (remove)
            {
                _state._Timers.Remove(id);
            }
            Changed();
        }

        public TimerInfoVO GetTimerInfo(string id)
        {
            TimerInfoVO timer;
            return _state._Timers.TryGetValue(id, out timer) ? timer : null;
        }

        /// <summary>
        /// Seconds left, 0 once expired.
        /// </summary>
        public double GetTimerInfoExpireteTime(TimerInfoVO timer)
        {
            return Math.Max(0, (timer._ExpireTimeUtc - DateTime.UtcNow).TotalSeconds);
        }

        /// <summary>
        /// Time left as hours:minutes:seconds.
        /// </summary>
        public string GetTimerInfoExpireteTimeFormat(TimerInfoVO timer)
        {
            TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(GetTimerInfoExpireteTime(timer)));
            return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
        }

        public void RemoveTimer(string id)
        {
            _state._Timers.Remove(id);
            Changed();
        }

        private void Changed()
        {
            if (_save != null)
            {
                _save();
            }
        }
    }
}
