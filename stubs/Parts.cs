// Stand-in for the Unity engine (not the engine): the engine services and components the game calls,
// the UI, scene loading, and a stand-in for the game's Android activity (ads, channel, billing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        /// <summary>
        /// Save does nothing here and values live only in this static dictionary for the process,
        /// unlike Unity, which writes PlayerPrefs to persistent storage.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out var o) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                loaded[path] = o = (Object)Activator.CreateInstance(systemTypeInstance);
                o.name = Path.GetFileName(path);
            }
            return o;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
        public static bool GetKeyDown(string name) => Host.keysDown.Contains(name.ToLowerInvariant());
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    public static class Application
    {
        /// <summary>Writes a blank placeholder file: nothing is rendered here.</summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, new byte[0]);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        Vector3 force;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic, useGravity = true;
        public void AddForce(Vector3 f) => force += f;

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force) * dt;
                var p = transform.position + velocity * dt;
                // A flat floor at Host.Floor is the only collision here: a body below it is put
                // back on it and its downward speed dropped, while Unity's Rigidbody collides with
                // the colliders in the scene.
                if (p.y < Host.Floor) { p.y = Host.Floor; velocity.y = Mathf.Clamp(velocity.y, 0f, float.MaxValue); }
                transform.position = p;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        List<(string parameter, string state, float seconds)> rules = new List<(string, string, float)>();
        string defaultState, triggered;
        float until;

        /// <summary>Host side: the controller (art that is missing). A rule of 0 seconds holds its state while its
        /// parameter is above 0; a longer one is a trigger's state for that time; then back to the default state.</summary>
        public void SetController(string defaultState, params (string parameter, string state, float seconds)[] rules)
        {
            this.defaultState = defaultState;
            this.rules = rules.ToList();
        }

        internal override void Cloned() => floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetTrigger(string name)
        {
            foreach (var r in rules.Where(r => r.parameter == name && r.seconds > 0f).Take(1))
                (triggered, until) = (r.state, Time.time + r.seconds);
        }
        /// <summary>
        /// layerIndex is ignored and the state comes from the rules given to SetController, while
        /// Unity reads the given layer of the controller asset.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            state = Time.time < until ? triggered
                : rules.Where(r => r.seconds == 0f && GetFloat(r.parameter) > 0f).Select(r => r.state).FirstOrDefault() ?? defaultState
        };
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
        public Texture mainTexture;
        public int renderQueue = -1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class Projector : Behaviour { public Material material = new Material(); }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Light : Behaviour { public float intensity = 1f; }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set here, whereas Unity's AudioSource clears it when the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener { public static bool pause; }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationCurve
    {
        float t0, v0, t1, v1;
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { t0 = timeStart, v0 = valueStart, t1 = timeEnd, v1 = valueEnd };
        public float Evaluate(float time)
        {
            float t = Mathf.Clamp((time - t0) / (t1 - t0), 0f, 1f);
            return v0 + (v1 - v0) * t * t * (3f - 2f * t);
        }
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels drawn this frame.</summary>
        public static List<string> Labels = new List<string>();
        /// <summary>
        /// Only the text is recorded and position and style are ignored, while Unity draws the
        /// label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Labels.Add(text);
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class ExecuteInEditMode : Attribute { }

    /// <summary>Stand-in for the game's Android activity (ads, channel, billing): it prints and records every
    /// call and answers from Host.Answers. A payment never completes.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            var call = methodName + "(" + string.Join(", ", args) + ")";
            Console.WriteLine("Android activity: " + call);
            Host.Calls.Add(call);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)Host.Answers[methodName];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// Every field name gives the same shared activity object, unlike Unity, which reads the
        /// named static field of the Java class.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)(object)activity;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToList()) c(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = new Color(1f, 1f, 1f); }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
