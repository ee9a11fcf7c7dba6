// The Unity engine's stand-in: the scene's objects, their components, and the host's input and log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // A new GameObject at that position, with new components of the same types as the original's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject();
            copy.transform.position = position;
            foreach (Component component in original.components)
            {
                // Unlike Unity, which copies the original's field values, each new component here
                // starts with its default fields.
                copy.addComponent(component.GetType());
            }
            return copy;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component => (T)addComponent(typeof(T));

        internal Component addComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        // How the engine calls a script's Start, Update, ...: each component's method of that name, private or not.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
    }

    public static class Debug
    {
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Console.Error.WriteLine("Assertion failed");
            }
        }
    }

    public static class Input
    {
        // The axes that the host holds this frame, by name.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }
}
