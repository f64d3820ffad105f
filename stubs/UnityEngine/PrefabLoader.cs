// Stand-in for Unity's prefab assets: builds a view from a small text file.
//
// Format (one object a line; two more spaces of indent make a child):
//   # comment
//   StartScreen: StartScreenView              object "StartScreen" with that component
//     PlayButton: MainMenuItem, SaveMouseDown  child with two components
//       .someField = 3                         sets a field or property on the object's component that has it
//       .activeSelf = false                    the object starts inactive (as unticked in Unity's editor)
// Values: a number, true/false, "a string", an enum name, (x, y) or (x, y, z) for a vector,
// [A, B] (objects of this prefab by name:
// the GameObject or its component of the field's type), @Path (another prefab, as a template),
// Sprite*12 (a list of 12 blank art placeholders).
// A reference field left unset binds to the nearest descendant named like the field (the GameObject,
// or its component of the field's type); an art field left unset gets a blank placeholder named after it;
// any other serialized field left null gets what Unity's serializer gives (empty string, list, array,
// or a [Serializable] object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PrefabLoader
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static GameObject Load(string file, string path)
        {
            var sets = new List<(GameObject go, string field, string value, int line)>();
            var stack = new List<GameObject>();
            GameObject root = null;
            var lines = File.ReadAllLines(file);
            using (Engine.Templates())
            {
                for (int n = 0; n < lines.Length; n++)
                {
                    var raw = lines[n];
                    var text = raw.Trim();
                    if (text.Length == 0 || text.StartsWith("#")) continue;
                    int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                    if (text.StartsWith("."))
                    {
                        int eq = text.IndexOf('=');
                        sets.Add((stack[depth - 1], text.Substring(1, eq - 1).Trim(), text.Substring(eq + 1).Trim(), n + 1));
                        continue;
                    }
                    int colon = text.IndexOf(':');
                    var go = new GameObject(colon < 0 ? text : text.Substring(0, colon).Trim());
                    if (colon >= 0)
                        foreach (var typeName in text.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                            go.AddComponent(FindType(typeName, file, n + 1));
                    if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                    if (depth == 0) root = go;
                    else go.transform.SetParentRaw(stack[depth - 1].transform);
                    stack.Add(go);
                }
            }
            root.name = Path.GetFileName(path);
            foreach (var s in sets) Apply(root, s.go, s.field, s.value, $"{file}:{s.line}");
            foreach (var go in root.GetComponentsInChildren<Component>(true).Select(c => c.gameObject).Distinct().ToList())
                foreach (var c in go.m_components) Bind(c);
            return root;
        }

        static Type FindType(string name, string file, int line)
        {
            if (s_types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return s_types[name] = t ?? throw new Exception($"{file}:{line}: no component type {name}");
        }

        static void Apply(GameObject root, GameObject go, string field, string value, string where)
        {
            if (field == "activeSelf") { go.m_activeSelf = bool.Parse(value); return; }
            foreach (var c in go.m_components)
            {
                var f = FindField(c.GetType(), field);
                if (f != null) { f.SetValue(c, Convert(root, value, f.FieldType, where)); return; }
                var p = c.GetType().GetProperty(field, Members);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(root, value, p.PropertyType, where)); return; }
            }
            throw new Exception($"{where}: no component of {go.name} has {field}");
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
                        yield return f;
        }

        static object Convert(GameObject root, string value, Type type, string where)
        {
            var inv = CultureInfo.InvariantCulture;
            if (value.StartsWith("\"")) return value.Substring(1, value.Length - 2);
            if (value.StartsWith("@")) return Ref(Resources.Load<GameObject>(value.Substring(1)), type);
            if (type == typeof(bool)) return bool.Parse(value);
            if (value.StartsWith("("))
            {
                var n = value.Trim('(', ')').Split(',').Select(x => float.Parse(x, inv)).ToArray();
                return type == typeof(Vector2) ? new Vector2(n[0], n[1]) : (object)new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            }
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type.IsPrimitive) return System.Convert.ChangeType(double.Parse(value, inv), type, inv);
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
            int star = value.IndexOf('*');
            if (star > 0 && element != null)
            {
                int count = int.Parse(value.Substring(star + 1));
                return Collection(type, element, Enumerable.Range(0, count).Select(i => (object)Art(element, value.Substring(0, star) + i)).ToList());
            }
            if (value.StartsWith("["))
            {
                var names = value.Trim('[', ']').Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
                if (element == null) return Ref(Named(root, names.Single(), where), type);
                return Collection(type, element, names.Select(nm => Ref(Named(root, nm, where), element)).ToList());
            }
            return Ref(Named(root, value, where), type);
        }

        static GameObject Named(GameObject root, string name, string where) =>
            root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name)?.gameObject
            ?? throw new Exception($"{where}: no object {name}");

        static object Ref(GameObject go, Type type) =>
            go == null ? null : type == typeof(GameObject) || type == typeof(Object) ? go : (object)go.GetComponent(type);

        static object Collection(Type type, Type element, List<object> items)
        {
            if (type.IsArray)
            {
                var a = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (var i in items) list.Add(i);
            return list;
        }

        static bool IsArt(Type t) => t == typeof(Sprite) || t == typeof(Texture2D) || t == typeof(Texture) || t == typeof(AudioClip)
            || t == typeof(Material) || t == typeof(Font) || t == typeof(Shader);

        static Object Art(Type type, string name)
        {
            var art = (Object)Activator.CreateInstance(type);
            art.name = name;
            return art;
        }

        /// Binds a component's unset references and art, as the loader does for a view's components
        /// (the host uses it for the objects of the scenes it builds).
        public static void Bind(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                var current = f.GetValue(c);
                if (current is Object o ? o : current != null) continue;
                if (IsArt(f.FieldType)) { f.SetValue(c, Art(f.FieldType, f.Name)); continue; }
                if (f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(c, Empty(f.FieldType, 0));
                    continue;
                }
                var found = Nearest(c.transform, f.Name, f.FieldType);
                if (found != null) f.SetValue(c, found);
            }
        }

        // What Unity's serializer leaves in a serialized field that holds nothing: an empty string,
        // list or array, and a [Serializable] class with its own fields so filled (to a depth of 7).
        static object Empty(Type type, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (!type.IsClass || !type.IsSerializable || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)
                || depth >= 7 || type.Assembly == typeof(object).Assembly) return null;
            var value = type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(value) == null) f.SetValue(value, Empty(f.FieldType, depth + 1));
            return value;
        }

        static object Nearest(Transform from, string field, Type type)
        {
            string key = field.TrimStart('_').ToLowerInvariant();
            var queue = new Queue<Transform>(from.Children);
            while (queue.Count > 0)
            {
                var t = queue.Dequeue();
                if (t.name.TrimStart('_').ToLowerInvariant() == key)
                {
                    var r = Ref(t.gameObject, type);
                    if (r != null && !(r is Object ro && !ro)) return r;
                }
                foreach (var ch in t.Children) queue.Enqueue(ch);
            }
            return null;
        }
    }
}
