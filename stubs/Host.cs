// Stand-in for the Unity engine (not the engine): the player loop and the few calls that the
// example host and the tests make in the Unity player's place (frames, scene builders, prefabs,
// keys, axes, trigger contacts, the floor, the Android activity's answers, reset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invoked { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static List<Invoked> invokes = new List<Invoked>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        internal static HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad, scene;
        internal static bool building;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The height of the flat floor that stands in for the scenes' ground.</summary>
        public static float Floor;
        /// <summary>Every call the game made to the Android activity stand-in, as "name(args)".</summary>
        public static List<string> Calls = new List<string>();
        /// <summary>The Android activity stand-in's answers, by method name.</summary>
        public static Dictionary<string, object> Answers;

        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear(); contacts.Clear();
            keys.Clear(); axes.Clear(); scenes.Clear(); Calls.Clear(); PlayerPrefs.DeleteAll(); GUI.Labels.Clear();
            sceneToLoad = scene = null; building = false; Floor = 0f; AudioListener.pause = false;
            Time.timeScale = 1f; Time.time = 0f;
            Answers = new Dictionary<string, object> { ["getReward"] = true, ["getChannel"] = "none", ["getStatus"] = 0, ["getOrder"] = false };
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        /// <summary>Keeps a GameObject out of the scene (no messages, not found) until it is instantiated.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }
        public static void PressKey(string name) => keys.Add(name.ToLowerInvariant());
        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>A's collider enters B's trigger: both get OnTriggerEnter, then OnTriggerStay each physics step.</summary>
        public static void Enter(GameObject a, GameObject b)
        {
            if (!Touching(a, b)) return;
            contacts.Add((a, b));
            Trigger("OnTriggerEnter", a, b);
        }
        public static void Exit(GameObject a, GameObject b)
        {
            if (contacts.Remove((a, b)) && a.live && b.live) Trigger("OnTriggerExit", a, b);
        }
        static bool Touching(GameObject a, GameObject b) =>
            a.live && b.live && a.activeInHierarchy && b.activeInHierarchy
            && a.GetComponents<Collider>().Any(c => c.enabled) && b.GetComponents<Collider>().Any(c => c.enabled);
        static void Trigger(string message, GameObject a, GameObject b)
        {
            b.SendMessage(message, a.GetComponents<Collider>().OrderBy(c => !c.enabled).First());
            a.SendMessage(message, b.GetComponents<Collider>().OrderBy(c => !c.enabled).First());
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            keysDown = keys; keys = new HashSet<string>();
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            var all = Behaviours();
            foreach (var b in all.Where(b => !b.started)) { if (b.on) { b.started = true; Call(b, "Start", null); } }
            all = all.Where(b => b.started).ToList();
            if (Time.timeScale > 0f)
            {
                Each(all, "FixedUpdate");
                foreach (var rb in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>())) rb.Step(Time.deltaTime);
                foreach (var (a, b) in contacts.ToList())
                    if (Touching(a, b)) Trigger("OnTriggerStay", a, b);
            }
            Each(all, "Update");
            foreach (var inv in invokes.ToList().Where(i => i.at <= Time.time))
            {
                if (inv.rate < 0f) invokes.Remove(inv); else inv.at += inv.rate;
                if (inv.owner.gameObject.live) Call(inv.owner, inv.method, null);
            }
            foreach (var c in routines.ToList().Where(c => c.frame < frame && c.wakeAt <= Time.time && routines.Contains(c))) c.Step();
            Each(all, "LateUpdate");
            GUI.Labels.Clear();
            Each(all, "OnGUI");
            foreach (var d in destroys.ToList().Where(d => d.at <= Time.time))
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            objects.RemoveAll(g => g.destroyed);
            if (sceneToLoad != null) LoadNow();
            keysDown.Clear();
        }

        static void Each(List<MonoBehaviour> all, string message)
        {
            foreach (var b in all) if (b.on) Call(b, message, null);
        }

        internal static IEnumerable<GameObject> Live() => objects.ToList().Where(g => g.live);
        static List<MonoBehaviour> Behaviours() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.on).ToList();

        internal static object Call(MonoBehaviour b, string name, object[] args)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); return null; }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the behaviours under go whose state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (var t in go.transform.Tree())
            {
                var g = t.gameObject;
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    bool live = g.live && g.activeInHierarchy;
                    if (live && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                    bool on = live && b.enabled && !b.destroyed;
                    if (on == b.on) continue;
                    b.on = on;
                    if (!on) b.StopAllCoroutines();
                    Call(b, on ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                c.destroyed = true;
                Refresh(c.gameObject);
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            go.SetActive(false);
            go.transform.parent?.children.Remove(go.transform);
            foreach (var t in go.transform.Tree()) t.gameObject.destroyed = true;
        }

        static void LoadNow()
        {
            scene = sceneToLoad;
            sceneToLoad = null;
            Console.WriteLine("Scene loaded: " + scene);
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.kept)) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed || g.transform.root.gameObject.prefab);
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            foreach (var g in Live().Where(g => g.transform.parent == null)) Refresh(g);
        }

        /// <summary>Copies a GameObject tree with its components; references inside the tree point at the copies.</summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var root = (original as GameObject) ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            var copy = CopyTree(root, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
                        else if (v is Object[] arr && arr.Any(x => x != null && map.ContainsKey(x)))
                        {
                            var a = (Object[])arr.Clone();
                            for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out var ai)) a[i] = ai;
                            f.SetValue(c, a);
                        }
                    }
            building = wasBuilding;
            copy.name = root.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            Refresh(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.SetActive(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            var t = go.transform;
            (t.localPosition, t.localRotation, t.localScale) = (src.transform.localPosition, src.transform.localRotation, src.transform.localScale);
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var cc = c.Copy();
                cc.gameObject = go;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }
    }
}
