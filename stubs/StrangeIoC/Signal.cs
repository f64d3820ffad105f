// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): a listener list that
// Dispatch calls in order.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal<TDelegate> where TDelegate : Delegate
    {
        readonly List<TDelegate> m_listeners = new List<TDelegate>();
        public void AddListener(TDelegate callback) { if (!m_listeners.Contains(callback)) m_listeners.Add(callback); }
        public void RemoveListener(TDelegate callback) => m_listeners.Remove(callback);
        public void RemoveListenerAll() => m_listeners.Clear();
        protected void Each(Action<TDelegate> invoke)
        {
            foreach (var l in m_listeners.ToArray()) invoke(l);
        }
    }

    public class Signal : BaseSignal<Action> { public void Dispatch() => Each(a => a()); }
    public class Signal<T> : BaseSignal<Action<T>> { public void Dispatch(T t) => Each(a => a(t)); }
    public class Signal<T, U> : BaseSignal<Action<T, U>> { public void Dispatch(T t, U u) => Each(a => a(t, u)); }
    public class Signal<T, U, V, W> : BaseSignal<Action<T, U, V, W>> { public void Dispatch(T t, U u, V v, W w) => Each(a => a(t, u, v, w)); }
}
