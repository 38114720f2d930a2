// Stand-in for UnityEngine (AnimationModule, AudioModule, CoreModule rendering, ParticleSystemModule):
// components and assets that only keep state here — nothing is drawn or heard.
// Host-facing constructors (the asset files' part): new AnimationClip(name, length),
// new RuntimeAnimatorController(params AnimationClip[]), new AudioClip(name), new Sprite(name),
// new Texture2D(width, height).
using System;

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

    // A one-layer state machine: it starts in "Idle"; a trigger naming a state that has a
    // clip of that name in the controller enters that state, which goes back to "Idle" once its clip
    // has played through (length / speed seconds of game time).
    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        [SerializeField] float m_Speed = 1f;
        string m_State = "Idle";
        float m_StateEnd = float.PositiveInfinity;

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }
        public float speed { get => m_Speed; set => m_Speed = value; }

        public void SetTrigger(string name)
        {
            if (m_Controller != null && m_Controller.Find(name) != null) Enter(name);
        }

        // No state here reads a bool parameter.
        public void SetBool(string name, bool value) { }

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

    // Playing is a flag: true after Play (and only while the source is active).
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        bool m_Playing;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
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
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        [SerializeField] Texture m_MainTexture;
        internal Renderer owner; // the renderer this instance was made for by Renderer.material

        internal Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            m_MainTexture = source.m_MainTexture;
        }

        public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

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

    public class ParticleSystem : Component { }
}
