// Helpers for the battle scenes and their prefabs (what Unity's scene and prefab files hold for
// scenes 1-3): sliders, skill buttons, animators with named clips, blank art.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Static helpers for the battle scenes and their prefabs; Prefabs imports them with using
    /// static, so its bare P, Anim, Box, Sphere, Rend and Tex calls resolve to the methods here.
    /// </summary>
    static class BattleBuild
    {
        // Every skill the game names, in the order of PlayerInputAI.aISkillDict (the child order of
        // Skill2Container; its key "SureUzatici" at index 28 is the time extension, whose buttons bear
        // the skill's name "OrtakSureUzatici" as every other skill button does).
        public static readonly string[] SkillOrder =
        {
            "TurtleMeditasyon", "TurtleLittleTurtle", "TurtleGeriTepme", "TurtleTotem", "TurtleAnchientWisdom",
            "TurtleSpiritShield", "TurtleAvatarMode", "PenguenKokmusBalik", "PenguenKopekbaligi", "PenguenSpecialOps",
            "PenguenSnipe", "PenguenDeathShot", "PenguenMissileBomb", "PenguenFrozenFish", "KusCiftYumurta",
            "KusKendiniTopaKoy", "KusYumurtlama", "KusYumyBomb", "KusHealtyEgg", "KusShotForShot", "KusBouncingEgg",
            "MonkeyBadGambe", "MonkeyPoisonBomb", "MonkeyGotcha", "MonkeyCheatingDeath", "MonkeyCheapShot",
            "MonkeyThief", "MonkeyTrippleShot", "OrtakSureUzatici", "OrtakStun", "OrtakUnstoppable", "OrtakShield",
            "OrtakBlock", "OrtakExtraAmmo", "OrtakFreeze", "OrtakDoubleShot", "OrtakBlind", "OrtakCriticalHit",
            "OrtakHeal"
        };

        public static Slider MakeSlider(string name, Transform parent, float max = 100f, float value = 0f, bool active = true)
        {
            // The object comes from Build.Ui, so the slider sits on a RectTransform; the range is
            // set before the value, so the assignment meets the final 0..max range, e.g.
            // MakeSlider("Hp", p, 200f, 150f) ends holding 150.
            var s = Build.Ui(name, parent, active).AddComponent<Slider>();
            s.minValue = 0f;
            s.maxValue = max;
            s.value = value;
            return s;
        }

        // A text that a GUIAnimator panel moves in and out.
        public static Text GAuiText(string name, Transform parent, string text = "", bool active = true)
        {
            var t = Build.Text(name, parent, text, active);
            // The GAui component goes on the same object as the Text, not on a child, so the panel
            // moves the text itself.
            t.gameObject.AddComponent<GUIAnimator.GAui>();
            return t;
        }

        // A skill button as the scenes hold it: button / frame / icons / {cooldown icon / image,
        // skill icon / fill image (full = ready), lock overlay (hidden)}. The code reaches the parts
        // by child index (GetChild(0).GetChild(0).GetChild(0..2)).
        public static Button SkillButton(string name, Transform parent, UnityAction onClick = null, bool active = true)
        {
            // Click wiring comes from Build.Button: a target that is a Unity Object gets a
            // persistent call, and any other delegate gets a runtime listener.
            var b = Build.Button(name, parent, onClick, active);
            b.gameObject.AddComponent<AnimationForUI>();
            var frame = Build.Ui("Frame", b.transform);
            var icons = Build.Ui("Icons", frame.transform);
            var cd = Build.Ui("CooldownIcon", icons.transform);
            // Sprite names come from the button name, e.g. "KusYumyBomb" gives "KusYumyBomb_cd"
            // here and "KusYumyBomb_icon" below.
            Build.Image("CooldownSprite", cd.transform).sprite = new Sprite(name + "_cd");
            var sk = Build.Ui("SkillIcon", icons.transform);
            var fill = Build.Image("SkillFill", sk.transform);
            fill.sprite = new Sprite(name + "_icon");
            // A fill of 1 marks the skill as ready.
            fill.fillAmount = 1f;
            // The creation order under Icons sets the child indices the code reads: CooldownIcon
            // 0, SkillIcon 1, and this inactive Lock 2. Reordering these calls would change what
            // GetChild(0..2) returns.
            Build.Image("Lock", icons.transform, false);
            return b;
        }

        public static Text AnimText(string name, Transform parent, bool withImage)
        {
            // The text starts empty and white; the optional icon child is named after it, e.g.
            // "Gold" gets "GoldIcon".
            var t = Build.Text(name, parent, "");
            t.color = Color.white;
            if (withImage) Build.Image(name + "Icon", t.transform).color = Color.white;
            return t;
        }

        public static GameObject VLayout(string name, Transform parent)
        {
            var go = Build.Ui(name, parent);
            var l = go.AddComponent<VerticalLayoutGroup>();
            // A group without padding gets a zero RectOffset, so later reads of padding find an
            // object.
            if (l.padding == null) l.padding = new RectOffset();
            return go;
        }

        public static GameObject LayoutElem(string name, Transform parent)
        {
            var go = Build.Ui(name, parent);
            go.AddComponent<LayoutElement>();
            return go;
        }

        public static Animator Anim(GameObject go, float length, params string[] clips)
        {
            var a = go.AddComponent<Animator>();
            var c = new AnimationClip[clips.Length];
            // Every clip shares the one length, and the controller holds them in argument order,
            // e.g. Anim(totem, 1f, "TotemStart", "TotemExit") gives two 1-second clips. An empty
            // clip list gives a controller with none.
            for (int i = 0; i < clips.Length; i++) c[i] = new AnimationClip(clips[i], length);
            a.runtimeAnimatorController = new RuntimeAnimatorController(c);
            return a;
        }

        public static Sprite[] Sprites(string prefix, int count)
        {
            var s = new Sprite[count];
            // Numbering starts at 0: Sprites("x", 3) gives x0, x1, x2, and a count of 0 gives an
            // empty array.
            for (int i = 0; i < count; i++) s[i] = new Sprite(prefix + i);
            return s;
        }

        public static Texture2D Tex(string name)
        {
            // A blank 4x4 texture; only its name tells one placeholder from another.
            var t = new Texture2D(4, 4);
            t.name = name;
            return t;
        }

        public static Texture2D[] Texes(string prefix, int count)
        {
            var t = new Texture2D[count];
            // Uses the same 0-based naming, through Tex.
            for (int i = 0; i < count; i++) t[i] = Tex(prefix + i);
            return t;
        }

        // ---- prefab parts ----
        public static GameObject P(string name, Transform parent = null) => GameObject.CreatePrefab(name, parent);

        public static GameObject P(string name, Transform parent, Vector3 localPos)
        {
            var go = GameObject.CreatePrefab(name, parent);
            // The position is set after parenting, so it is relative to the parent, e.g. the
            // muzzle at (0, 0, 6) under BarrelEnd.
            go.transform.localPosition = localPos;
            return go;
        }

        public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
        {
            var c = go.AddComponent<BoxCollider>();
            c.center = center;
            c.size = size;
            // Boxes default to solid colliders, while Sphere below defaults to a trigger.
            c.isTrigger = trigger;
            return c;
        }

        public static SphereCollider Sphere(GameObject go, float radius, bool trigger = true)
        {
            var c = go.AddComponent<SphereCollider>();
            c.radius = radius;
            c.isTrigger = trigger;
            return c;
        }

        public static MeshRenderer Rend(GameObject go, string texture = null)
        {
            var r = go.AddComponent<MeshRenderer>();
            // With no texture name the renderer's material is left as it is; otherwise it gets a
            // blank Tex with that name as its main texture.
            if (texture != null) r.material.mainTexture = Tex(texture);
            return r;
        }
    }
}
