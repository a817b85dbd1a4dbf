// Stand-in for the Unity engine: objects, components, the transform hierarchy and behaviours with their coroutines.
// It keeps state and runs the scripts' life cycle; it draws nothing, plays no sound and detects no collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    /// <summary>
    /// Keeps Unity-like object state in memory: components are attached to game objects, transforms
    /// link them into a parent tree, and coroutines advance only when their frame and scaled-time
    /// checks allow.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class Object {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { if (obj != null) PlayerLoop.destroyQueue.Add(obj); }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : false;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Always writes the UnityEngine prefix, whereas Unity prints the full type name, so a
        /// script class shows without that prefix there.
        /// </summary>
        public override string ToString() => name + " (UnityEngine." + GetType().Name + ")";
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T found) return found;
            return default;
        }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // The new object belongs to the loaded scene.
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        /// <summary>
        /// Only creates and attaches the component; Unity calls Awake and OnEnable during
        /// AddComponent on an active object, which this method does not do.
        /// </summary>
        public Component AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Finds an active object of the loaded scene by name.
        public static GameObject Find(string name) =>
            SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value) {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!value) foreach (var b in Behaviours(false)) b.StopAllCoroutines();
            else if (activeInHierarchy && !SceneManager.building) PlayerLoop.Awaken(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Hierarchy(false).SelectMany(o => o.components.OfType<T>()).ToArray();

        // This object first, then its children depth first; inactive children only when asked.
        internal IEnumerable<GameObject> Hierarchy(bool includeInactive) {
            yield return this;
            foreach (var child in transform.children.ToArray())
                if (includeInactive || child.gameObject.activeSelf)
                    foreach (var o in child.gameObject.Hierarchy(includeInactive)) yield return o;
        }
        internal IEnumerable<MonoBehaviour> Behaviours(bool activeOnly) =>
            Hierarchy(!activeOnly).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        /// <summary>
        /// Keeps localPosition, so the world position becomes the new parent's position plus the
        /// old offset; Unity's SetParent and parent setter keep the world position by default.
        /// </summary>
        public void SetParent(Transform newParent) {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // A parent moves its children; its rotation does not turn them.
        public Vector3 position {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public void Translate(Vector3 translation) => localPosition += rotation * translation;
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            new Coroutine(this, (IEnumerator)PlayerLoop.Message(GetType(), methodName).Invoke(this, null), methodName);
        public void StopCoroutine(string methodName) {
            foreach (var c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop();
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }
    }

    public class YieldInstruction { }

    // Waits in scaled time.
    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Runs at once up to its first yield, then once a frame after Update.
    public sealed class Coroutine : YieldInstruction {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal readonly string methodName;
        double resumeAt;
        int steppedFrame;
        bool done, waiting;
        Coroutine waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            owner.coroutines.Add(this);
            Step();
        }

        internal bool Ready => !done && !waiting && steppedFrame != Time.frameCount && Time.scaledTime >= resumeAt;

        internal void Step() {
            steppedFrame = Time.frameCount;
            waiting = false;
            bool more;
            try { more = routine.MoveNext(); } catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            if (!more) {
                Stop();
                var next = waiter;
                waiter = null;
                if (next != null && !next.done) next.Step();
                return;
            }
            resumeAt = 0;
            if (routine.Current is WaitForSeconds wait) resumeAt = Time.scaledTime + wait.seconds;
            else if (routine.Current is Coroutine inner && !inner.done) { inner.waiter = this; waiting = true; }
        }

        internal void Stop() {
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
