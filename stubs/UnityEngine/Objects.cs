// Stands in for the Unity engine: Object, GameObject, Component, Behaviour and Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

        public static Object Instantiate(Object original) { return Host.Instantiate(original, null, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }

        internal Object CloneMembers() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (!(go is null))
            {
                // The root of the whole hierarchy is marked, while Unity applies this only to root
                // objects and to components on them.
                go.transform.root.gameObject.persistent = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            var found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.objects)
            {
                // Only the object's own active flag is checked, so an active child under an
                // inactive parent still counts, whereas Unity skips objects that are inactive in
                // the hierarchy; only components are gathered, so asking for GameObject gives an
                // empty array.
                if (go.activeSelf)
                {
                    found.AddRange(go.GetComponents(type));
                }
            }
            var result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                result.SetValue(found[i], i);
            }
            return (Object[])result;
        }
    }

    /// <summary>
    /// A scene object: a name, tag, layer, active flag, a Transform and components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, asset, persistent;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            asset = Host.assetDepth > 0;
            transform = new Transform { go = this };
            components.Add(transform);
            if (!asset)
            {
                Host.objects.Add(this);
            }
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool active { get { return activeSelf; } set { Host.SetActive(this, value); } }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.SetActiveRecursively(state);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) is null)
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.go = this;
            components.Add(component);
            Host.Awaken(this, false);
            return component;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        internal List<Component> GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<Component>();
            Collect(typeof(T), false, found);
            return found.ConvertAll(c => (T)(object)c).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        private void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (includeInactive || activeSelf)
            {
                found.AddRange(GetComponents(type));
            }
            // Children are searched even when this object is inactive, so with includeInactive
            // false an active child of an inactive parent is still collected; in Unity that child
            // is inactive in the hierarchy and is skipped.
            foreach (var child in transform.children)
            {
                child.gameObject.Collect(type, includeInactive, found);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Host.Call(mb, methodName, value, value != null);
                }
            }
        }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in Host.objects)
            {
                // As in Unity, an object that is itself inactive is not found, but here its
                // parents' state is not checked.
                if (!go.activeSelf || go.name != parts[0])
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return go;
                }
                var t = go.transform.Find(parts[1]);
                if (!(t is null) && t.gameObject.activeSelf)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            var found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag gives an empty array here, while Unity throws when the tag is not
            // defined.
            return Host.objects.FindAll(go => go.activeSelf && go.tag == tag).ToArray();
        }
    }

    /// <summary>
    /// Something attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public Renderer renderer { get { return go.renderer; } }

        public Collider collider { get { return go.collider; } }

        public Camera camera { get { return go.GetComponent<Camera>(); } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }

        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    /// <summary>
    /// A component that can be enabled; a MonoBehaviour gets OnEnable / OnDisable when it changes.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                {
                    return;
                }
                enabledSelf = value;
                if (this is MonoBehaviour mb && mb.awoken && go.activeSelf && !go.asset)
                {
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public enum Space { World }

    /// <summary>
    /// Position, rotation and scale in a parent/child hierarchy. World position is the parent's
    /// position plus the local one; rotation is kept as given.
    /// </summary>
    public sealed class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Parent rotation and scale are ignored, so a child at local (1, 0, 0) under a parent
            // at (5, 0, 0) that is turned 90 degrees sits at (6, 0, 0) here, while Unity would
            // rotate the offset.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Unity's rotation combines the parents' rotations, whereas here it is the local rotation
        /// alone.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                for (var t = value; !(t is null); t = t.parentTransform)
                {
                    if (t == this)
                    {
                        return;
                    }
                }
                var world = position;
                if (!(parentTransform is null))
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (!(value is null))
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        internal Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            position += new Vector3(x, y, z);
        }

        public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AxisAngle(axis, angle); }
    }
}
