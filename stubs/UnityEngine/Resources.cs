// Stand-in for Unity's Resources: reads the build output's Assets/Resources/ folder.
// "<path>.prefab" is a view, built once by PrefabLoader into a template GameObject (never alive;
// Instantiate makes live copies); a picture (.png, .jpg) is a blank Texture2D placeholder with its
// name; any other file is a TextAsset. Missing -> null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (s_cache.TryGetValue(path, out var cached) && cached) return type.IsInstanceOfType(cached) ? cached : null;
            Object result = null;
            var prefab = Path.Combine(Root, path + ".prefab");
            if (File.Exists(prefab)) result = PrefabLoader.Load(prefab, path);
            else
            {
                var dir = Path.GetDirectoryName(Path.Combine(Root, path));
                var file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".prefab"))
                    : null;
                if (file != null && IsPicture(file))
                    result = new Texture2D { name = Path.GetFileName(path) };
                else if (file != null)
                {
                    var bytes = File.ReadAllBytes(file);
                    result = new TextAsset { name = Path.GetFileName(path), bytes = bytes, text = System.Text.Encoding.UTF8.GetString(bytes) };
                }
            }
            if (result == null) return null;
            s_cache[path] = result;
            return type.IsInstanceOfType(result) ? result : null;
        }

        static bool IsPicture(string file) => Path.GetExtension(file).ToLowerInvariant() is ".png" or ".jpg";
    }
}
