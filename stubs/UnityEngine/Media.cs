// Stand-in for the game engine (UnityEngine): drawing, GUI, sound and particles. Nothing is rendered
// or heard; what would be seen or heard is kept so that the host can print it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material assigned;
        bool own;

        /// <summary>Reading it first copies the assigned material for this renderer; setting it assigns.</summary>
        public Material material
        {
            get
            {
                if (!own && assigned != null) { assigned = new Material(assigned); own = true; }
                return assigned;
            }
            set { assigned = value; own = false; }
        }
        /// <summary>Host side: the material now assigned, read without copying it.</summary>
        public Material sharedMaterial => assigned;
        internal override void Created() => own = false;
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Dictionary<string, Color> Colors = new Dictionary<string, Color>();
        public Dictionary<string, float> Floats = new Dictionary<string, float>();
        public Dictionary<string, Vector4> Vectors = new Dictionary<string, Vector4>();
        public HashSet<string> Keywords = new HashSet<string>();

        public Material() { }
        internal Material(Material source)
        {
            name = source.name;
            Colors = new Dictionary<string, Color>(source.Colors);
            Floats = new Dictionary<string, float>(source.Floats);
            Vectors = new Dictionary<string, Vector4>(source.Vectors);
            Keywords = new HashSet<string>(source.Keywords);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => Colors.TryGetValue(name, out var c) ? c : default;
        public void SetColor(string name, Color value) => Colors[name] = value;
        public void SetFloat(string name, float value) => Floats[name] = value;
        public void SetVector(string name, Vector4 value) => Vectors[name] = value;
        public void EnableKeyword(string keyword) => Keywords.Add(keyword);
    }

    public class Shader : Object
    {
        /// <summary>The global keywords that are on.</summary>
        public static HashSet<string> Keywords = new HashSet<string>();
        public static void EnableKeyword(string keyword) => Keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => Keywords.Remove(keyword);
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class AudioListener : Behaviour { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
        /// <summary>
        /// SetPixel and Apply do nothing here, so no pixel is kept. In Unity, SetPixel stores the
        /// colour and Apply uploads the pixels.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public class GUIStyleState { public Texture2D background; }
    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public class GUIContent { public static GUIContent none = new GUIContent(); }
    public class GUISkin
    {
        GUIStyle label = new GUIStyle();
        public GUIStyle box = new GUIStyle();
        /// <summary>
        /// Every style name gives the same label style here, whereas Unity looks the style up by
        /// its name in the skin.
        /// </summary>
        public GUIStyle GetStyle(string styleName) => label;
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static void Box(Rect position, GUIContent content) => Host.Drawn.Add((null, position, 0));
        public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add((text, position, style.fontSize));
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public void Play() => Host.Sounds.Add(clip.name);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Sounds.Add(clip.name);
    }

    /// <summary>Plays from its creation and again from Play(); alive until its duration has passed.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float started;
        internal override void Created() => started = Time.time;
        public void Play() => started = Time.time;
        /// <summary>
        /// Only the elapsed time against duration counts here. Unity's IsAlive stays true while the
        /// system still emits or has live particles, so a looping system never dies by duration
        /// alone.
        /// </summary>
        public bool IsAlive() => Time.time - started < duration;
    }
}
