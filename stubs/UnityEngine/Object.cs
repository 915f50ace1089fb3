// Stand-in for the Unity engine (UnityEngine), written for this project: objects, components and the
// messages Unity sends them by name. No renderer, no physics simulation, no audio output.
// Engine.cs is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and is false.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Unlike Unity, which can also clone a component, this stub casts to GameObject, so
        /// passing a component throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Enter(((GameObject) original).Clone());
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Enter(((GameObject) original).Clone(position, rotation));
        }

        /// <summary>
        /// Destruction here is immediate: the object compares equal to null at once and its
        /// components and children are gone. Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.Cast<Transform>()) Destroy(child.gameObject);
                foreach (var c in go.components.Skip(1).ToList()) Destroy(c);
                go.transform.parent = null;
                Engine.objects.Remove(go);
                go.destroyed = true;
                return;
            }
            var component = (Component) obj;
            if (component is MonoBehaviour mb && mb.awoken && component.gameObject.activeInHierarchy) Engine.Call(mb, "OnDisable");
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component) obj).gameObject;
            while (go.transform.parent) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;
        bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Attach(new Transform());
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform) components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (component is MonoBehaviour mb && inScene && activeInHierarchy && !Engine.building) Engine.Wake(mb);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var was = activeInHierarchy;
            active = value;
            if (inScene && !Engine.building && was != activeInHierarchy) Engine.Activate(this, value);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) Engine.Call(mb, methodName, value);
        }

        internal GameObject Clone(Vector3? position = null, Quaternion? rotation = null)
        {
            var copy = new GameObject(name + "(Clone)", false) { active = active };
            copy.transform.localPosition = position ?? transform.position;
            copy.transform.rotation = rotation ?? transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1)) copy.Attach(c.Copy());
            foreach (Transform child in transform) child.gameObject.Clone().transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            var copy = (Component) MemberwiseClone();
            if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Only the parent's position is added here. Unity also applies the parent's rotation and
        /// scale, and keeps rotation as a world value, whereas here it is the transform's own.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting the parent keeps the world position, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var p = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler(x, y, z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
