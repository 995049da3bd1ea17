// Stand-in for the Unity engine (not the engine itself): renderers, camera, animator, audio and
// assets. Nothing is drawn or heard; each keeps what it was told so that it can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A placeholder asset: only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => floats.TryGetValue(Shader.PropertyToID(name), out float v) ? v : 0f;
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    /// <summary>Orthographic; the object tagged "MainCamera" is Camera.main.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// The screen size is fixed here at 1280 by 720 and can be written; in Unity these are
        /// read-only and give the camera's real pixel size.
        /// </summary>
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main => Engine.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float HalfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2 * HalfWidth, c.y + (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        internal bool Sees(Vector3 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= HalfWidth + 0.5f && Math.Abs(p.y - c.y) <= orthographicSize + 0.5f;
        }
    }

    /// <summary>Keeps parameters and fired triggers; a trigger may be tied to an animation event.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<string, string> events = new Dictionary<string, string>();
        public readonly List<string> triggers = new List<string>();

        /// <summary>The scene ties an animation event: setting the trigger calls the method by name on this object.</summary>
        public void AddEvent(string trigger, string method) => events[trigger] = method;

        /// <summary>
        /// Here the tied method is sent as soon as the trigger is set; in Unity an animation event
        /// runs only when the playing clip reaches it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (events.TryGetValue(name, out string method)) Engine.Send(gameObject, method);
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
    }

    /// <summary>Remembers what it played, and says it on the console.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip c)
        {
            played.Add(c);
            Console.WriteLine("(sound: " + c?.name + ")");
        }

        public void Play()
        {
            // isPlaying stays true here until Stop; Unity clears it when a clip that does not loop
            // ends.
            isPlaying = true;
            PlayOneShot(clip);
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object
    {
        public ColorGradingModel colorGrading = new ColorGradingModel();

        public class ColorGradingModel
        {
            public Settings settings { get; set; }

            public struct Settings
            {
                public BasicSettings basic;
            }

            public struct BasicSettings
            {
                public float hueShift;
            }
        }
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
