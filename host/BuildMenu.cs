// More small helpers for building scene and prefab objects (canvases, prefab UI parts, layout groups).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Build
    {
        // A UI object with a Canvas. A canvas whose component is disabled draws nothing, though its
        // objects stay active (Unity's way; `show` skips it).
        public static GameObject Canvas(string name, Transform parent = null, bool enabled = true, bool active = true)
        {
            // Built on Ui, so it has a RectTransform. `active` sets the GameObject's state, while
            // `enabled` sets only the Canvas component's.
            var go = Ui(name, parent, active);
            var c = go.AddComponent<UnityEngine.Canvas>();
            c.enabled = enabled;
            return go;
        }

        public static Button Button(string name, Transform parent, string label, UnityAction onClick = null, bool active = true)
        {
            // Delegates the click wiring to the other overload, then adds a label child named
            // after the button, e.g. "Play" gets "PlayText".
            var b = Button(name, parent, onClick, active);
            Text(name + "Text", b.transform, label);
            return b;
        }

        public static T Layout<T>(GameObject go) where T : LayoutGroup
        {
            var l = go.AddComponent<T>();
            // As in BattleBuild.VLayout, a group without padding gets a zero RectOffset.
            if (l.padding == null) l.padding = new RectOffset();
            return l;
        }

        public static GameObject WithLayout<T>(string name, Transform parent) where T : LayoutGroup
        {
            var go = Ui(name, parent);
            // Layout adds the group to the new UI object, and the object is returned rather than
            // the group.
            Layout<T>(go);
            return go;
        }

        public static GameObject WithLayoutElement(string name, Transform parent)
        {
            var go = Ui(name, parent);
            go.AddComponent<LayoutElement>();
            return go;
        }

        // ---- prefab parts (assets: not in the scene until instantiated) ----

        public static GameObject P(string name, Transform parent = null) => GameObject.CreatePrefab(name, parent);

        public static Text PText(string name, Transform parent, string text = "")
        {
            // Built with P rather than Ui, so the text belongs to a prefab that is not in the
            // scene until instantiated.
            var t = P(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image PImage(string name, Transform parent)
        {
            return P(name, parent).AddComponent<Image>();
        }

        public static Button PButton(string name, Transform parent, string label = null)
        {
            // No click listener is ever attached here; with a null label no text child is made.
            var go = P(name, parent);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            if (label != null) PText(name + "Text", go.transform, label);
            return b;
        }

        public static Sprite[] Sprites(string prefix, int count)
        {
            var s = new Sprite[count];
            // Names run from prefix+0 to prefix+(count-1).
            for (int i = 0; i < count; i++) s[i] = new Sprite(prefix + i);
            return s;
        }
    }
}
