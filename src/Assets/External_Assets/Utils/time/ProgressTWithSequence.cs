namespace Assets.External_Assets.Utils.time
{
    /// <summary>
    /// A progress t that runs from 0 to 1 once per cycle. A sequence is `times` cycles (negative:
    /// endless) with `delay` seconds between them; it waits `firstDelay` seconds before the first
    /// cycle and is played again `repeatSequence` more times (negative: endlessly) with
    /// `sequenceDelay` seconds between plays. While a delay runs, t holds where it is: 0 before the
    /// first cycle, 1 after a finished one.
    /// </summary>
    public class ProgressTWithSequence
    {
        private int m_times = -1;
        private float m_delay;
        private float m_firstDelay;
        private int m_repeatSequence;
        private float m_sequenceDelay;

        private float m_t;
        private float m_wait;
        private bool m_waiting;
        private bool m_firstDelayPending = true;
        private int m_cycle;
        private int m_sequence;
        private bool m_completed;

        /// <summary>
        /// Takes new settings without touching the progress, so it can be called on every
        /// inspector change.
        /// </summary>
        public void SetSettings(int times, float delay, float firstDelay, int repeatSequence, float sequenceDelay)
        {
            m_times = times;
            m_delay = delay;
            m_firstDelay = firstDelay;
            m_repeatSequence = repeatSequence;
            m_sequenceDelay = sequenceDelay;
        }

        /// <summary>
        /// Starts over at t = 0 with all cycles and repeats ahead; with withFirstDelay the first
        /// delay is waited again.
        /// </summary>
        public void Reset(bool withFirstDelay)
        {
            m_t = 0;
            m_cycle = 0;
            m_sequence = 0;
            m_completed = false;
            m_waiting = false;
            m_firstDelayPending = withFirstDelay;
        }

        public bool IsCompleted()
        {
            return m_completed;
        }

        /// <summary>
        /// Advances by progressDelta (the part of a cycle this frame covers) and counts delays down
        /// by deltaTime (seconds). Returns t, 0..1.
        /// </summary>
        public float Update(float progressDelta, float deltaTime)
        {
            if (m_completed)
            {
                return m_t;
            }

            if (m_firstDelayPending)
            {
                m_firstDelayPending = false;
                if (m_firstDelay > 0)
                {
                    Wait(m_firstDelay);
                    return m_t;
                }
            }

            if (m_waiting)
            {
                m_wait -= deltaTime;
                if (m_wait > 0)
                {
                    return m_t;
                }
                // The delay is over: a new cycle starts from 0 this frame.
                m_waiting = false;
                m_t = 0;
            }

            m_t += progressDelta;
            if (m_t >= 1)
            {
                m_t = 1;
                EndCycle();
            }
            return m_t;
        }

        private void EndCycle()
        {
            m_cycle++;
            if (m_times < 0 || m_cycle < m_times)
            {
                Wait(m_delay);
                return;
            }

            m_cycle = 0;
            m_sequence++;
            if (m_repeatSequence < 0 || m_sequence <= m_repeatSequence)
            {
                Wait(m_sequenceDelay);
                return;
            }

            m_completed = true;
        }

        private void Wait(float seconds)
        {
            m_waiting = true;
            m_wait = seconds;
        }
    }
}
