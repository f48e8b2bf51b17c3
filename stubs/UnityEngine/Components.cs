// Stand-in for Unity's built-in components and assets: Animator, audio, sprites, renderers, camera, particles, ScriptableObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; }
        public RuntimeAnimatorController(params AnimationClip[] clips) { animationClips = clips; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float length { get; internal set; }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        string state = "";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// The layer and normalized time are ignored here; Unity would start the state on that
        /// layer at that point in its clip.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        /// <summary>
        /// Switches state at once here, unlike Unity, which blends into it over the duration.
        /// </summary>
        public void CrossFade(string stateName, float duration) { state = stateName; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// The layer is ignored here, and the length is that of the clip named like the state, or 0
        /// when none matches.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == state);
            return new AnimatorStateInfo { state = state, length = clip != null ? clip.length : 0 };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        double startedAt;
        public bool isPlaying { get { return playing && clip && (loop || Time.unscaledNow - startedAt < clip.length); } }
        public void Play() { playing = true; startedAt = Time.unscaledNow; }
        public void Stop() { playing = false; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays playing for good here, while Unity's system stops once a non-looping run ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }
}
