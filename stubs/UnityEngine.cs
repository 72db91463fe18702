// Stand-in for the Unity engine (not the engine): objects, components, the transform tree and
// the messages the player sends them. The player loop itself is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public string name { get => this is Component c ? c.gameObject.name : _name; set { if (this is Component c) c.gameObject.name = value; else _name = value; } }

        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Host.Clone(original, null);
            var t = (copy as GameObject)?.transform ?? (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        public static void Destroy(Object obj, float t = 0f) { if (obj != null) Host.destroys.Add((obj, Time.time + t)); }
        /// <summary>
        /// A child target marks its root as kept, whereas Unity warns and only accepts root objects
        /// or components on them.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;
        public static T FindObjectOfType<T>() where T : Object =>
            Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; internal set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool active { get => activeSelf; set => SetActive(value); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !destroyed && !Host.building && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Host.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            activeInHierarchy ? transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray() : new T[0];

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Host.Call(b, methodName, value == null ? null : new[] { value });
        }

        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also resolves slash-separated
        /// paths.
        /// </summary>
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        internal Component Copy() { var c = (Component)MemberwiseClone(); c.Cloned(); return c; }
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set { _enabled = value; Host.Refresh(gameObject); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;
        internal override void Cloned() { awoken = started = on = false; }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invoked { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName, null));
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines() => Host.routines.RemoveAll(c => c.owner == this);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;

        internal void Step()
        {
            if (!routine.MoveNext()) { Host.routines.Remove(this); return; }
            frame = Host.frame;
            // Only WaitForSeconds sets a later wake time; any other yielded value gets the current
            // time, including a Coroutine that Unity would wait on until it ends.
            wakeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Looks at direct children by exact name only, while Unity's Transform.Find also follows
        /// slash-separated paths to deeper children.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // Only world position and rotation are kept; Unity also changes localScale so that the
            // world scale stays the same.
            if (worldPositionStays) { position = pos; rotation = rot; }
            Host.Refresh(gameObject);
        }

        Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Vector3.Scale(Vector3.Inv(_parent.lossyScale), Quaternion.Inverse(_parent.rotation) * (value - _parent.position));
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 1e-5f) rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}
