// The host's part of Unity's player: builds the scenes (no scene files), runs the frame loop and
// carries out the player's commands: show, click, hold, wait, back, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Host
    {
        /// <summary>
        /// True once the game asks Engine to quit or the quit command sets s_quit; Program's read
        /// loop stops on it.
        /// </summary>
        public static bool Quit => Engine.QuitRequested || s_quit;
        static bool s_quit;

        /// Starts the game as Unity's player does: the first scene, then one frame.
        public static void Boot()
        {
            Engine.Reset();
            s_quit = false;
            // The builders are registered by name before StartScene, which is given only a name.
            Engine.Scenes["LoaderScene"] = Scenes.BuildLoaderScene;
            Engine.Scenes["MainScene"] = Scenes.BuildMainScene;
            Engine.StartScene("LoaderScene");
            Engine.Frame();
        }

        /// <summary>
        /// Runs one input line and returns the text to print: empty when there is nothing to say,
        /// otherwise ending in a newline.
        /// </summary>
        public static string Command(string line)
        {
            // Empty entries are dropped, so " click   Play " gives ["click", "Play"] and a blank
            // line returns nothing.
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            try
            {
                switch (parts[0])
                {
                    case "show": return Show();
                    case "wait": Engine.RunSeconds(Seconds(parts[1])); return "";
                    case "click": return Click(Rest(parts, 1));
                    // The last word is the duration and the words between form the name: "hold Big
                    // Button 2" holds "Big Button" for 2 seconds.
                    case "hold": return Hold(Rest(parts, 1, parts.Length - 1), Seconds(parts[^1]));
                    case "back": Input.PressKey(KeyCode.Escape); Engine.Frame(); return "";
                    // Only the flag is set; Program's loop checks Quit before reading the next
                    // line.
                    case "quit": s_quit = true; return "";
                    default: return $"unknown command: {parts[0]} (show, click NAME, hold NAME SECONDS, wait SECONDS, back, quit)\n";
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                // A missing argument indexes past parts and an unparsable number fails
                // float.Parse; both end here.
                return $"bad command: {line}\n";
            }
            catch (Exception e)
            {
                // As Unity's player does, an exception in the game's code is logged and play goes on.
                Debug.LogException(e);
                return "";
            }
        }

        static float Seconds(string s) => float.Parse(s, CultureInfo.InvariantCulture);
        /// <summary>
        /// A negative to means the end; to is exclusive, so Rest(["hold","a","b","3"], 1, 3) gives
        /// "a b".
        /// </summary>
        static string Rest(string[] parts, int from, int to = -1) => string.Join(" ", parts[from..(to < 0 ? parts.Length : to)]);

        /// <summary>
        /// Depth-first, parent before children, each path being the names from the root joined by
        /// '/'; an inactive object hides its whole subtree.
        /// </summary>
        static IEnumerable<(GameObject go, string path)> Walk(Transform t, string path)
        {
            if (!t.gameObject.activeInHierarchy) yield break;
            yield return (t.gameObject, path);
            foreach (Transform child in t)
                foreach (var x in Walk(child, path + "/" + child.name)) yield return x;
        }

        static IEnumerable<(GameObject go, string path)> Active() =>
            Engine.RootObjects.ToList().SelectMany(r => Walk(r.transform, r.name));

        /// <summary>
        /// A name matches a full path or its tail after a '/', so "Play" finds "Canvas/Menu/Play";
        /// of several matches the walk's last one wins.
        /// </summary>
        static GameObject FindByPath(string name) =>
            Active().Where(x => x.path == name || x.path.EndsWith("/" + name)).Select(x => x.go).LastOrDefault();

        static string Click(string name)
        {
            var go = FindByPath(name);
            if (go == null)
            {
                // With no active object by that name, the GUI's button list is tried before giving
                // up.
                if (!GUI.Buttons.Contains(name)) return $"no active object or GUI button named {name}\n";
                GUI.Click(name);
                Engine.Frame();
                return "";
            }
            // As a touch does: pointer down and up, then the Button's click if it is interactable.
            Press(go, true);
            Press(go, false);
            var button = go.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
            else if (button != null && !go.GetComponents<Component>().Any(Pressable)) return $"{name} is not interactable\n";
            Engine.Frame();
            return "";
        }

        /// <summary>
        /// Pointer down, the given seconds of game time, pointer up, then a frame; unlike Click, no
        /// Button onClick is invoked.
        /// </summary>
        static string Hold(string name, float seconds)
        {
            var go = FindByPath(name);
            if (go == null) return $"no active object named {name}\n";
            Press(go, true);
            Engine.RunSeconds(seconds);
            Press(go, false);
            Engine.Frame();
            return "";
        }

        // The pointer messages that the code listens for: OnMouseDown/OnMouseUp and the pointer handlers.
        static void Press(GameObject go, bool down)
        {
            Engine.Send(go, down ? "OnMouseDown" : "OnMouseUp");
            var data = new PointerEventData();
            foreach (var c in go.GetComponents<Component>())
            {
                if (down && c is IPointerDownHandler d) d.OnPointerDown(data);
                if (!down && c is IPointerUpHandler u) u.OnPointerUp(data);
            }
        }

        /// The active scene as a tree, pruned to what a person would read or press: texts, buttons,
        /// pressable objects and sprites shown.
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"scene: {Engine.ActiveScene}");
            foreach (var root in Engine.RootObjects.ToList()) sb.Append(Describe(root.transform, 0, null));
            if (GUI.Buttons.Count > 0) sb.AppendLine("GUI buttons: " + string.Join(", ", GUI.Buttons.Select(b => $"[{b}]")));
            return sb.ToString();
        }

        static string Describe(Transform t, int depth, RectMask2D mask)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy || Clipped(go, mask)) return "";
            // The object is tested against the outer mask first; its own RectMask2D only clips its
            // descendants.
            mask = go.GetComponent<RectMask2D>() ?? mask;
            var details = new List<string>();
            foreach (var c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text text when text.enabled: details.Add($"\"{text.text}\""); break;
                    case Button button: details.Add(button.interactable ? "[button]" : "[button (off)]"); break;
                    case Image image when image.enabled && image.sprite != null: details.Add($"sprite {image.sprite.name}"); break;
                    case SpriteRenderer sr when sr.enabled && sr.sprite != null: details.Add($"sprite {sr.sprite.name}"); break;
                }
                if (Pressable(c)) details.Add("[press]");
                if (c is MeshRenderer m) details.Add($"alpha {m.material.color.a:F2}");
                else if ((c is Image i ? i.color.a : c is SpriteRenderer r ? r.color.a : 1) is var a && a < 1) details.Add($"alpha {a:F2}");
            }
            var children = string.Concat(t.Cast<Transform>().Select(child => Describe(child, depth + 1, mask)));
            // An object with no details and no shown descendants is dropped, so empty containers
            // vanish.
            if (details.Count == 0 && children.Length == 0) return "";
            // Two spaces per level, then the name and distinct details, so one "[press]" stands
            // for several pressable components; a Text "Play" on Label at depth 2 gives four
            // spaces, Label, two spaces, "Play".
            var line = new string(' ', depth * 2) + go.name + (details.Count > 0 ? "  " + string.Join(" ", details.Distinct()) : "");
            return line + "\n" + children;
        }

        // A graphic outside its mask's rect is not seen.
        static bool Clipped(GameObject go, RectMask2D mask)
        {
            // Only drawing objects, a Graphic or a SpriteRenderer, can be clipped; && binds
            // tighter than ||.
            if (mask == null || go.GetComponent<Graphic>() == null && go.GetComponent<SpriteRenderer>() == null) return false;
            var rect = ((RectTransform)mask.transform).rect;
            var p = mask.transform.InverseTransformPoint(go.transform.position);
            // Right and top edges count as outside: with rect x -50 and width 100, p.x 50 is
            // clipped and 49.9 is not.
            return p.x < rect.x || p.x >= rect.x + rect.width || p.y < rect.y || p.y >= rect.y + rect.height;
        }

        /// <summary>
        /// Pressable means a pointer down or up handler, or any instance OnMouseDown method, public
        /// or not.
        /// </summary>
        static bool Pressable(Component c) =>
            c is IPointerDownHandler || c is IPointerUpHandler
            || c.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
    }
}
