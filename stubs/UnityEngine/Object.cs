// Stand-in for the Unity engine's object model (Object, Component, Behaviour, MonoBehaviour, GameObject,
// Transform, Vector3): only what the scripts in src/ and the example's scene builders call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Clones the prefab's tree with its components and their fields; references to
        /// objects inside the tree point at the clones.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var clone = CloneTree(original, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            clone.transform.parent = parent;
            Engine.Refresh(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject from, Dictionary<object, object> map)
        {
            var to = new GameObject(from.name, false) { tag = from.tag };
            to.SetActive(from.activeSelf);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localScale = from.transform.localScale;
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (var c in from.GetComponents<Component>())
                map[c] = to.AddComponent(c.GetType());
            foreach (var child in from.transform.children)
                CloneTree(child.gameObject, map).transform.parent = to.transform;
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // This stub copies every instance field, private ones included; Unity's Instantiate
            // carries over only serialized fields.
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(from);
                    // Each UnityEvent becomes a new empty one here, so even persistent listeners
                    // are lost, which Unity's Instantiate keeps.
                    if (value is UnityEvent) value = Activator.CreateInstance(value.GetType());
                    else if (value != null && map.TryGetValue(value, out var clone)) value = clone;
                    f.SetValue(to, value);
                }
        }

        /// <summary>Takes the object and its children out of the scene at once.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: a component throws InvalidCastException,
            // where Unity removes that component.
            var go = (GameObject)obj;
            foreach (var o in Engine.Tree(go).ToList()) o.destroyed = true;
            go.transform.Detach();
            Engine.kept.Remove(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (!target.destroyed) Engine.kept.Add((GameObject)target);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledNow;

        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);

        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>A new object is a root of the running scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) Engine.roots.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>Active with every parent active, in the running scene.</summary>
        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public Component AddComponent(Type type)
        {
            // Adding a script here runs no Awake or OnEnable at once, unlike Unity on an active
            // object; this stub calls them when Refresh finds the object visible.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive children count here; Unity's default GetComponentInChildren skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            Engine.Tree(this).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty result in this stub, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Visible().Where(o => o.tag == tag).ToArray();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>Without a parent, the object is a root of the running scene.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Detach();
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.roots.Add(gameObject);
            }
        }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
    }
}
