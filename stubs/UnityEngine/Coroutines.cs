// Stand-in for Unity's coroutines and yield instructions: yield return null (next frame),
// WaitForSeconds (game time), CustomYieldInstruction, AsyncOperation, a nested IEnumerator or
// Coroutine (waits for it to finish).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_resumeAt;
        int m_frame;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal void Resume()
        {
            if (m_done) return;
            if (m_owner == null) { m_done = true; return; }
            if (Time.frameCount == m_frame) return;
            bool ready = m_wait switch
            {
                WaitForSeconds w => Time.time >= m_resumeAt - 1e-5f,
                CustomYieldInstruction c => !c.keepWaiting,
                AsyncOperation a => a.isDone,
                Coroutine c => c.m_done,
                _ => true,
            };
            if (ready) Advance();
        }

        internal void Advance()
        {
            while (!m_done)
            {
                if (m_stack.Count == 0) { m_done = true; return; }
                var top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); m_done = true; return; }
                if (m_done) return;
                if (!more) { m_stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { m_stack.Push(nested); continue; }
                m_wait = cur;
                m_frame = Time.frameCount;
                if (cur is WaitForSeconds w) m_resumeAt = Time.time + w.m_seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string SceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine
{
    /// Unity's WWW on .NET's HTTP client. There is no network here: the URL's scheme and host are
    /// replaced by $GAME_SERVER_URL (a server on this machine); when that is unset the request
    /// fails at once with an error, as it would offline.
    public class WWW : CustomYieldInstruction
    {
        static readonly System.Net.Http.HttpClient s_client = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
        readonly System.Threading.Tasks.Task<string> m_request;

        readonly string m_url;

        public WWW(string url)
        {
            m_url = url;
            var server = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(server)) { error = "no network"; return; }
            if (string.IsNullOrEmpty(url)) { error = "no address"; return; }
            var uri = new System.Uri(url);
            m_request = s_client.GetStringAsync(server.TrimEnd('/') + uri.PathAndQuery);
        }

        public string error { get; private set; }
        public string text => m_request != null && m_request.IsCompletedSuccessfully ? m_request.Result : "";
        /// The downloaded picture, as a blank placeholder named after the URL; null until a download succeeded.
        public Texture2D texture => m_request != null && m_request.IsCompletedSuccessfully ? new Texture2D { name = m_url } : null;
        public bool isDone => m_request == null || m_request.IsCompleted;
        public override bool keepWaiting
        {
            get
            {
                if (m_request != null && m_request.IsCompleted && !m_request.IsCompletedSuccessfully && error == null)
                    error = m_request.Exception?.GetBaseException().Message ?? "cancelled";
                return !isDone;
            }
        }
        /// Nothing native is held here: the shared client keeps its own connections.
        public void Dispose() { }
    }
}
