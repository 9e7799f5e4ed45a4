// Stand-in for the Unity engine (namespace UnityEngine), not the engine: only the members that the
// scripts in src/ call, plus the little that the host in example/ needs to run scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The objects of type T that are active in the hierarchy of the loaded scene, in the order
        /// they were made; a GameObject comes before its components.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.loaded.Where(g => g.activeInHierarchy)
                .SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object of the loaded scene; SceneManager.LoadScene drops them.
        /// </summary>
        internal static List<GameObject> loaded = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public bool active = true;
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            loaded.Add(this);
        }
        public void SetActive(bool value) { active = value; }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        /// <summary>
        /// Parents sit at the origin here, so the position stays as it is either way.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent = parent;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>
        /// The project has no art: every load gives a blank placeholder named after its path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    /// <summary>
    /// Kept in memory for the run; a missing key gives 0 or "".
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return prefs.GetValueOrDefault(key) is int value ? value : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.GetValueOrDefault(key) as string ?? ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    /// <summary>
    /// Logs go to standard error, apart from what the screen shows.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// max is left out.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// max is included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Tells the host to end.
        /// </summary>
        public static event Action quitting;
        public static void Quit() { quitting?.Invoke(); }
    }

    /// <summary>
    /// For the host: one frame as the engine runs it. Each MonoBehaviour active in the hierarchy
    /// gets Start once, then Update from the frame after; the scripts declare both private.
    /// </summary>
    public static class PlayerLoop
    {
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                { behaviour.started = true; Call(behaviour, "Start"); }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) { Call(behaviour, "Update"); }
            }
        }
        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                Type.EmptyTypes)?.Invoke(behaviour, null);
        }
    }
}
