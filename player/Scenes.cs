// The scenes, built in code as Unity would load them from the scene files (no scene file here):
// every object is created inactive with its references set, then activated, so Awake sees them.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scenes
    {
        public static void BuildLoaderScene()
        {
            var root = new GameObject("LoaderScene");
            root.SetActive(false);
            var loader = root.AddComponent<LoaderScene>();
            loader.logo = Child(root, "logo", typeof(SpriteRenderer));
            loader.bg = Child(root, "bg", typeof(SpriteRenderer));
            loader.loadingText = Child(root, "loadingText", typeof(MeshRenderer));
            loader.logoSmall = Child(root, "logoSmall", typeof(Image));
            root.SetActive(true);
        }

        public static void BuildMainScene()
        {
        }

        static GameObject Child(GameObject parent, string name, params System.Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
