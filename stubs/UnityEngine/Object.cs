// A stand-in for the Unity engine, not the engine: objects, components and messages, as far as src/ and the start call them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null check in this stub; Unity's operator also gives false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (!value) GetComponent<AudioSource>()?.Stop();
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            // Awake runs at once here even on an inactive object, while Unity waits until the
            // object is active.
            if (component is MonoBehaviour m) Call(m, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

        /// <summary>
        /// A method no component has is ignored silently here, while Unity's default SendMessage
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => Send(methodName, value);

        // Calls the method of that name, public or private, on each MonoBehaviour of this object that has it; the engine's
        // own messages only while the object is active, whatever the earlier calls did to it.
        internal void Send(string methodName, object value, bool whileActive = false)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && (!whileActive || activeInHierarchy)) Call(m, methodName, value);
        }

        internal static void Call(MonoBehaviour m, string methodName, object value)
        {
            MethodInfo method = m.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Searches inactive children too, unlike Unity's GetComponentInChildren, which by default
        /// skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        private System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 v)
        {
            System.Numerics.Vector3 d = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation);
            position = position + new Vector3(d.X, d.Y, d.Z);
        }

        public void Rotate(float x, float y, float z)
        {
            const float rad = MathF.PI / 180f;
            rotation = System.Numerics.Quaternion.Normalize(rotation * System.Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }
    }
}
