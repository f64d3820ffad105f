// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour. Headless; lifecycle messages (Awake, OnEnable, Start, Update, LateUpdate, OnGUI,
// OnDisable, OnDestroy) are called by name through reflection, as Unity does. Instantiate deep-copies
// an object tree with its components' serialized fields, references inside the tree pointing at the
// copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        readonly int m_id = ++s_nextId;
        internal bool m_destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// Gives the bare name, unlike Unity, which appends the type in parentheses, such as
        /// "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !IsAlive(this);
        public override int GetHashCode() => m_id;

        static bool IsAlive(Object o) => !(o is null) && !o.m_destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), ba = IsAlive(b);
            if (!aa || !ba) return aa == ba;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => IsAlive(o);

        public static void Destroy(Object o) => Engine.QueueDestroy(o);
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        /// <summary>
        /// Only components on active objects are searched, so asking for typeof(GameObject) finds
        /// nothing here. Unity's FindObjectsOfType returns the active GameObjects themselves for
        /// that type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type t) =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components)
                .Where(c => t.IsInstanceOfType(c)).Cast<Object>().ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isTemplate;       // a prefab asset: never alive, never in the scene
        internal bool m_keepOnLoad;
        internal bool m_wasActive;        // activeInHierarchy as last applied to components

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_isTemplate = Engine.BuildingTemplate;
            AddComponent<Transform>();
            if (!m_isTemplate) Engine.Roots.Add(this);
            foreach (var c in components) AddComponent(c);
            Refresh();
        }

        public Transform transform => (Transform)m_components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => !m_isTemplate && !m_destroyed && m_activeSelf
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsTemplateTree => transform.root.gameObject.m_isTemplate;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Refresh();
        }

        // Applies activeInHierarchy to this object's components, then to its children.
        internal void Refresh()
        {
            bool active = activeInHierarchy;
            if (active != m_wasActive)
            {
                m_wasActive = active;
                foreach (var c in m_components.ToArray())
                    if (c is Behaviour b) { if (active) b.Activate(); else b.Deactivate(); }
            }
            foreach (Transform child in transform.Children.ToArray()) child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && m_components.Count > 0 && !(m_components[0] is RectTransform))
            {
                var rt = new RectTransform();
                rt.TakeOver(transform, this);
                m_components[0] = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type);
            // A UI graphic lives on a RectTransform, as Unity's own components require.
            if (c is UI.Graphic && !(transform is RectTransform)) AddComponent(typeof(RectTransform));
            Attach(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is Behaviour b) Engine.Behaviours.Add(b);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.IsTemplateTree) return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (var child in t.Children) Collect(child, includeInactive, list);
        }
        /// <summary>
        /// The search ignores whether an object is active. Unity's GetComponentInParent, with
        /// includeInactive left false, skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null)) return c;
            }
            return default;
        }

        /// <summary>
        /// The name is compared literally, so a name containing '/' is never found here. Unity's
        /// GameObject.Find treats '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;
        public override string name { get => m_gameObject?.name; set => m_gameObject.name = value; }
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken, m_started, m_on;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (value && m_awoken && gameObject.activeInHierarchy) TurnOn();
                else if (!value) TurnOff();
            }
        }
        public bool isActiveAndEnabled => m_on;

        internal void Activate()
        {
            if (!m_awoken) { m_awoken = true; Engine.Call(this, "Awake"); }
            if (m_enabled && !m_destroyed && gameObject.activeInHierarchy) TurnOn();
        }
        internal void Deactivate()
        {
            TurnOff();
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
        }
        void TurnOn()
        {
            if (m_on) return;
            m_on = true;
            Engine.Call(this, "OnEnable");
        }
        internal void TurnOff()
        {
            if (!m_on) return;
            m_on = false;
            Engine.Call(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_done = true; }
        public void StopAllCoroutines() =>
            Engine.Coroutines.Where(c => c.m_owner == this).ToList().ForEach(c => c.m_done = true);
    }

    // Instantiate: deep copy of a GameObject tree and its components' serialized fields.
    static class Cloner
    {
        public static Object Clone(Object original)
        {
            if (!(original is GameObject) && !(original is Component))
                return CloneAsset(original);
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            using (Engine.Templates()) copy = CopyTree(src, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            copy.name = src.name + "(Clone)";
            // Bring it alive: into the scene, then Awake/OnEnable as active.
            foreach (var g in Tree(copy)) g.m_isTemplate = false;
            Engine.Roots.Add(copy);
            copy.Refresh();
            return original is GameObject ? copy : (Object)map[original];
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType());
            CopyAllFields(original, copy, original.GetType(), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.Children.SelectMany(c => Tree(c.gameObject)));

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name);
            dst.m_activeSelf = src.m_activeSelf;
            map[src] = dst;
            for (int i = 0; i < src.m_components.Count; i++)
            {
                var sc = src.m_components[i];
                Component dc;
                if (i == 0)
                {
                    if (sc is RectTransform) dst.AddComponent(typeof(RectTransform));
                    dc = dst.transform;
                }
                else
                {
                    dc = (Component)Activator.CreateInstance(sc.GetType());
                    dst.Attach(dc);
                }
                map[sc] = dc;
            }
            foreach (var child in src.transform.Children)
                CopyTree(child.gameObject, map).transform.SetParentRaw(dst.transform);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Transform st) { ((Transform)dst).CopyLocal(st); if (!(src is RectTransform)) return; }
            CopyAllFields(src, dst, src.GetType(), map);
        }

        static readonly Assembly s_stubs = typeof(Object).Assembly;

        static void CopyAllFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !(t.Assembly == s_stubs)) continue;
                    if (t.Assembly != s_stubs && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (Map(f.GetValue(src), f.FieldType, map, out var value)) f.SetValue(dst, value);
                }
            }
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
        }

        // Maps one serialized value; false where Unity would not serialize the field.
        static bool Map(object v, Type type, Dictionary<object, object> map, out object result)
        {
            result = v;
            // A null string or null [Serializable] class field stays null in the copy. Unity's
            // serializer gives an empty string or a new instance instead.
            if (v == null) return !typeof(Delegate).IsAssignableFrom(type);
            var vt = v.GetType();
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) { Map(arr.GetValue(i), vt.GetElementType(), map, out var e); na.SetValue(e, i); }
                result = na; return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) { Map(e, vt.GetGenericArguments()[0], map, out var me); nl.Add(me); }
                result = nl; return true;
            }
            if (vt.IsSerializable && !typeof(Delegate).IsAssignableFrom(vt) && !(v is IDictionary))
            {
                // A plain [Serializable] object reached twice maps to one shared copy here,
                // keeping the aliasing. Unity's serializer stores such objects inline, so each
                // field that referenced the same object gets its own separate copy.
                if (map.TryGetValue(v, out var done)) { result = done; return true; }
                var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                map[v] = copy;
                foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && Map(f.GetValue(v), f.FieldType, map, out var fv)) f.SetValue(copy, fv);
                result = copy; return true;
            }
            return false;
        }
    }
}
