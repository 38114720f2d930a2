// The host's small helpers for building scene and prefab objects, as Unity's scene files would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    // A method of a scene object (menu.Foo) is wired as the inspector would: a persistent call that
    // RemoveAllListeners leaves in place and Instantiate carries to the clone.
    public static partial class Build
    {
        // A scene object (under parent, if any); inactive objects are made as in a scene saved inactive.
        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        // A UI object with a RectTransform.
        public static GameObject Ui(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static Text Text(string name, Transform parent, string text = "", bool active = true)
        {
            var t = Ui(name, parent, active).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent, bool active = true)
        {
            return Ui(name, parent, active).AddComponent<Image>();
        }

        public static Button Button(string name, Transform parent, UnityAction onClick = null, bool active = true)
        {
            var go = Ui(name, parent, active);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            if (onClick != null && onClick.Target is Object) UnityEditor.Events.UnityEventTools.AddPersistentListener(b.onClick, onClick);
            else if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }
    }
}
