// Stand-in for the Unity engine: only what the plugin and its utility call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    // The keys a user may bind, with Unity's values.
    public enum KeyCode
    {
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15
    }

    public static class Input
    {
        // Stand-in only: the keys that went down this frame.
        public static HashSet<KeyCode> eaKeyDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return eaKeyDown.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class Transform
    {
        /// <summary>
        /// Assigning parent here keeps localPosition, so the world position changes. In Unity,
        /// assigning parent keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Transform root { get { return parent == null ? this : parent.root; } }
        public Vector3 position
        {
            // Parents' rotation and scale are ignored here, unlike Unity, which applies them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public class MonoBehaviour
    {
        public Transform transform = new Transform();
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class TextMesh : Component
    {
        public string text;
        public float characterSize;
    }

    public class GameObject
    {
        // Stand-in only: every GameObject made.
        public static List<GameObject> oaCreated = new List<GameObject>();
        List<Component> oaComponent = new List<Component>();
        public Transform transform = new Transform();
        public bool activeSelf = true;
        public GameObject() { oaCreated.Add(this); }
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T oComponent = new T();
            oComponent.gameObject = this;
            oaComponent.Add(oComponent);
            return oComponent;
        }

        // Stand-in only: the shown texts, oldest first.
        public static List<TextMesh> Shown() { return oaCreated.Where(o => o.activeSelf).SelectMany(o => o.oaComponent.OfType<TextMesh>()).ToList(); }
    }
}
