// A stand-in for the Unity engine: only what the scripts call and what a host must set.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public class Texture
    {
        public string name;
    }

    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Component GetComponent(Type type)
        {
            return gameObject.components.Find(type.IsInstanceOfType);
        }
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component component in gameObject.components.ToArray())
            {
                // Only methods taking no parameters are looked up here, while Unity's SendMessage
                // can also call a method that takes one.
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    received = true;
                }
            }
            if (!received)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;
        /// <summary>
        /// This tests the point against pixelInset alone, unlike Unity's GUITexture, which also
        /// places its screen rectangle by the object's transform.
        /// </summary>
        public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Stands for the touch screen: the host sets this frame's touches.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
