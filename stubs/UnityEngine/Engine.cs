// Stand-in for Unity's player loop. The host (player/ or a test) drives it: Engine.Frame() runs one
// fixed step of 1/30 s game time: Start for new behaviours, Update, coroutines, tweens, LateUpdate,
// OnGUI, then the destroys queued during the frame. Nothing waits on the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool BuildingTemplate;

        /// Called once a frame after coroutines (the tween engine hooks in here).
        public static event Action Tick;
        /// Scene builders by scene name, registered by the host.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string ActiveScene { get; internal set; } = "";
        /// The scene's root objects, in order (what the host shows).
        public static IReadOnlyList<GameObject> RootObjects => Roots;
        /// Counts the resets, so that a stand-in holding state of its own can tell a new world.
        public static int Generation { get; private set; }
        /// Set when the game calls Application.Quit.
        public static bool QuitRequested { get; internal set; }

        /// Clears the whole world: objects, coroutines, time (a test starts here).
        public static void Reset()
        {
            // The old world ends as a quitting player's does: every object is destroyed.
            foreach (var g in Roots.ToArray()) DestroyNow(g);
            Generation++;
            Roots.Clear(); Behaviours.Clear(); Coroutines.Clear(); s_destroyQueue.Clear();
            Time.Reset();
            ActiveScene = "";
            QuitRequested = false;
            s_pendingScene = null;
            Tick = null;
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance(Step);
            foreach (var b in Behaviours.ToArray())
                if (b.m_on && !b.m_started && !b.m_destroyed)
                {
                    b.m_started = true;
                    if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
                }
            foreach (var b in Behaviours.ToArray()) if (b.m_on && b.m_started) Call(b, "Update");
            foreach (var c in Coroutines.ToArray()) c.Resume();
            Coroutines.RemoveAll(c => c.m_done);
            Tick?.Invoke();
            foreach (var b in Behaviours.ToArray()) if (b.m_on && b.m_started) Call(b, "LateUpdate");
            GUI.BeginPass();
            foreach (var b in Behaviours.ToArray()) if (b.m_on && b.m_started) Call(b, "OnGUI");
            GUI.EndPass();
            Input.EndFrame();
            foreach (var d in s_destroyQueue.ToArray()) { s_destroyQueue.Remove(d); DestroyNow(d); }
            if (s_pendingScene != null) LoadScene();
        }

        /// Builds the first scene by its registered builder.
        public static void StartScene(string name)
        {
            ActiveScene = name;
            Scenes[name]();
        }

        static AsyncOperation s_pendingScene;
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            s_pendingScene = new AsyncOperation { SceneName = name };
            return s_pendingScene;
        }
        static void LoadScene()
        {
            var op = s_pendingScene;
            if (!op.allowSceneActivation) { op.progress = 0.9f; return; }
            s_pendingScene = null;
            foreach (var g in Roots.ToArray()) if (!g.m_keepOnLoad) DestroyNow(g);
            ActiveScene = op.SceneName;
            if (Scenes.TryGetValue(op.SceneName, out var build)) build();
            op.progress = 1; op.isDone = true;
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(Roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.Children.Count - 1; i >= 0; i--) stack.Push(t.Children[i]);
            }
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            return s_methods[(type, name)] = m;
        }

        internal static object Call(Behaviour b, string message)
        {
            var m = Find(b.GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// Sends a message by name to every behaviour on the object, as Unity's SendMessage does.
        public static void Send(GameObject go, string message)
        {
            foreach (var b in go.m_components.OfType<Behaviour>().ToArray()) Call(b, message);
        }

        internal static IDisposable Templates()
        {
            bool old = BuildingTemplate;
            BuildingTemplate = true;
            return new Restore(() => BuildingTemplate = old);
        }
        sealed class Restore : IDisposable
        {
            readonly Action m_a;
            public Restore(Action a) { m_a = a; }
            public void Dispose() => m_a();
        }

        internal static void QueueDestroy(Object o)
        {
            if (o is null) return;
            s_destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.m_destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.Children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.m_components.ToArray()) DestroyComponent(c);
                go.transform.SetParentRaw(null);
                Roots.Remove(go);
                go.m_destroyed = true;
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c) { DestroyComponent(c); c.gameObject.m_components.Remove(c); }
            else o.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                b.TurnOff();
                if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                if (b.m_awoken) Call(b, "OnDestroy");
                Behaviours.Remove(b);
            }
            c.m_destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            Coroutines.Add(c);
            c.Advance();
            return c;
        }
    }
}
