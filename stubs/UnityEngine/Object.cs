// Stand-in for the Unity engine (not rebuilt): objects, components and the plain transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's rule: a destroyed or missing object is false in a condition.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// The copy keeps the original's name, where Unity appends "(Clone)". Only GameObjects are
        /// accepted here, because the cast throws for anything else.
        /// </summary>
        public static Object Instantiate(Object original) => Copy((GameObject)original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name);
            copy.components.Clear();
            foreach (var c in original.components)
            {
                // The components are shallow copies, so fields that refer to the original's
                // objects still point at those objects; Unity redirects references within the
                // copied hierarchy to the copies.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object o, float delay = 0) => Engine.doomed.Add((o, Engine.time + delay));

        internal void Kill()
        {
            destroyed = true;
            if (this is Component c) c.gameObject.components.Remove(c);
            if (this is not GameObject g) return;
            Engine.objects.Remove(g);
            foreach (var child in g.transform.children.ToArray()) child.gameObject.Kill();
            foreach (var component in g.components) component.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(string type) => AddComponent(Type.GetType("UnityEngine." + type));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(string type) => GetComponent(Type.GetType("UnityEngine." + type));

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && c);

        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public new string name => gameObject.name;
        public Transform transform => gameObject.transform;
        public Camera camera => gameObject.camera;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Animation animation => gameObject.animation;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // World values: the parent's world value plus the local one.
        public Vector3 position
        {
            // Only the offsets are added up here; Unity's transform also applies the parent's
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion rotation => localRotation;
        /// <summary>
        /// These are fixed world axes whatever the rotation, whereas Unity derives them from the
        /// rotation.
        /// </summary>
        public Vector3 forward => new Vector3(0, 0, 1);
        public Vector3 up => new Vector3(0, 1, 0);
        public Vector3 right => new Vector3(1, 0, 0);
    }
}
