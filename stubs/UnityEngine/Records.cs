// Stand-in for UnityEngine (AnimationModule, AudioModule, CoreModule rendering, ParticleSystemModule):
// components and assets that only keep state here — nothing is drawn or heard.
// Host-facing constructors (the asset files' part): new AnimationClip(name, length),
// new RuntimeAnimatorController(params AnimationClip[]), new AudioClip(name), new Sprite(name),
// new Texture2D(width, height).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField] float m_Length;

        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; m_Length = length; }

        // Seconds.
        public float length => m_Length;
    }

    public class RuntimeAnimatorController : Object
    {
        [SerializeField] AnimationClip[] m_Clips;

        public RuntimeAnimatorController(params AnimationClip[] clips) { m_Clips = clips ?? new AnimationClip[0]; }

        public AnimationClip[] animationClips => (AnimationClip[])m_Clips.Clone();

        internal AnimationClip Find(string clipName) => Array.Find(m_Clips, c => c != null && c.name == clipName);
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;
        internal AnimatorStateInfo(string name) { m_Name = name; }

        // The state's name, or its full path on the base layer.
        public bool IsName(string name) => name == m_Name || name == "Base Layer." + m_Name;
    }

    // A one-layer state machine: it starts in "Idle"; a trigger (or Play) naming a state that has a
    // clip of that name in the controller enters that state, which goes back to "Idle" once its clip
    // has played through (length / speed seconds of game time).
    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        [SerializeField] float m_Speed = 1f;
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        string m_State = "Idle";
        float m_StateEnd = float.PositiveInfinity;

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }
        public float speed { get => m_Speed; set => m_Speed = value; }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
            if (m_Controller != null && m_Controller.Find(name) != null)
            {
                m_Triggers.Remove(name);
                Enter(name);
            }
        }

        public void ResetTrigger(string name) => m_Triggers.Remove(name);

        public void SetBool(string name, bool value) => m_Parameters[name] = value;
        public bool GetBool(string name) => m_Parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => m_Parameters[name] = value;
        public float GetFloat(string name) => m_Parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => m_Parameters[name] = value;
        public int GetInteger(string name) => m_Parameters.TryGetValue(name, out var v) && v is int i ? i : 0;

        public void Play(string stateName) => Enter(stateName);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (Time.time >= m_StateEnd) { m_State = "Idle"; m_StateEnd = float.PositiveInfinity; }
            return new AnimatorStateInfo(m_State);
        }

        void Enter(string state)
        {
            m_State = state;
            AnimationClip clip = m_Controller?.Find(state);
            m_StateEnd = state != "Idle" && clip != null && m_Speed > 0f ? Time.time + clip.length / m_Speed : float.PositiveInfinity;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // Playing is a flag: true after Play until Stop or Pause (and only while the source is active).
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Mute;
        [SerializeField] bool m_Loop;
        bool m_Playing;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool isPlaying => m_Playing && enabled && gameObject.activeInHierarchy;

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = m_Clip != null;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                Debug.LogWarning("Can not play a disabled audio source");
        }

        public void Stop() => m_Playing = false;
        public void Pause() => m_Playing = false;
    }

    public class Texture : Object
    {
        [SerializeField] int m_Width;
        [SerializeField] int m_Height;

        protected Texture() { }
        protected Texture(int width, int height) { m_Width = width; m_Height = height; }

        public int width => m_Width;
        public int height => m_Height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        [SerializeField] Texture m_MainTexture;
        [SerializeField] Color m_Color = Color.white;
        internal Renderer owner; // the renderer this instance was made for by Renderer.material

        internal Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            m_MainTexture = source.m_MainTexture;
            m_Color = source.m_Color;
        }

        public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public Material sharedMaterial { get => m_Material; set => m_Material = value; }

        // This renderer's own copy of its material, made on first access (as Unity does).
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.owner != this)
                {
                    var instance = m_Material != null ? new Material(m_Material) : new Material("Default-Material");
                    instance.name += " (Instance)";
                    instance.owner = this;
                    m_Material = instance;
                }
                return m_Material;
            }
            set => m_Material = value;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour { }

    // Plays as a flag: isPlaying after Play until Stop.
    public class ParticleSystem : Component
    {
        bool m_Playing;
        public bool isPlaying => m_Playing && gameObject.activeInHierarchy;
        public void Play() => m_Playing = true;
        public void Stop() => m_Playing = false;
    }
}
