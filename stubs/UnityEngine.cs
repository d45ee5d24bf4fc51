// Stand-in for the Unity engine, not the engine: only what the scripts, timer and the example call.
// Nothing is drawn. The host part (example/) builds the objects, calls Awake, Start and Update through
// SendMessage, presses keys for one frame and opens the scene that LoadScene asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of the engine's objects; FindObjectOfType finds the newest live component of a type.</summary>
    public class Object
    {
        protected static readonly List<Component> components = new List<Component>();
        protected const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T FindObjectOfType<T>() where T : Component => components.FindLast(c => c is T && c.gameObject.activeSelf) as T;
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>Base of the scripts. A coroutine started by name runs through to its end at once.</summary>
    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, anyInstance).Invoke(this, null);
            while (routine.MoveNext())
            {
            }
        }
    }

    /// <summary>A named object holding components, a Transform first.</summary>
    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        readonly List<Component> parts = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => parts.Find(p => p is T) as T;

        public T AddComponent<T>() where T : Component, new()
        {
            T part = new T { gameObject = this };
            parts.Add(part);
            components.Add(part);
            return part;
        }

        // Calls the named method, private ones included, on each component that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component part in parts.ToArray())
            {
                part.GetType().GetMethod(methodName, anyInstance, Type.EmptyTypes)?.Invoke(part, null);
            }
        }
    }

    /// <summary>Where an object stands.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    /// <summary>A point or offset in the scene.</summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>A rotation; the scripts only copy it.</summary>
    public struct Quaternion
    {
    }

    /// <summary>The camera component.</summary>
    public class Camera : Component
    {
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>Keys: the host presses one for one frame.</summary>
    public static class Input
    {
        public static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    /// <summary>Game time: one frame lasts 0.02 seconds, scaled by timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => 0.02f * timeScale;
    }

    /// <summary>Saved integers, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>Logs to the console.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Opens no address: prints it and keeps it in openedURL.</summary>
    public static class Application
    {
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("open " + url);
        }
    }

    /// <summary>A coroutine's wait; the stand-in does not wait.</summary>
    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A text label.</summary>
    public class Text : Component
    {
        public string text;
    }

    /// <summary>A button; the host calls its script's method.</summary>
    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Keeps the name of the scene asked for in requested; the host opens it.</summary>
    public static class SceneManager
    {
        public static string requested;
        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}
