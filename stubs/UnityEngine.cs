// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that
// the game's scripts, the example and the tests call. Nothing is rendered, simulated or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        // a destroyed object equals null and is false, as in Unity
        public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction takes effect at once here, while Unity carries it out after the current
        /// frame's Update loop.
        /// </summary>
        public static void Destroy(Object o) {
            // the game destroys only whole objects
            var g = (GameObject)o;
            g.destroyed = true;
            foreach (var child in g.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (var component in g.components) component.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            Engine.objects.Remove(g);
        }

        // active objects only, as in Unity
        public static T FindObjectOfType<T>() where T : Object {
            foreach (var g in Engine.objects)
                if (g.activeInHierarchy && g.GetComponent<T>() is T found) return found;
            return null;
        }

        public static void DontDestroyOnLoad(Object o) {
            ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
        }
    }

    public class GameObject : Object {
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new() {
            // Unity calls Awake inside AddComponent when the object is active; here Awake waits
            // for the next Engine.Step.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class {
            foreach (var component in components)
                if (component is T found) return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        // calls the method of that name, private too, on every component that has it
        public void SendMessage(string methodName, object value = null) {
            // When no component has the method this does nothing, while Unity's SendMessage by
            // default logs an error that there was no receiver.
            foreach (var component in components.ToArray()) component.Call(methodName, value);
        }

        // the active object of that name
        public static GameObject Find(string name) =>
            Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal void Call(string methodName, object value = null) {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform mParent;

        // a child's position is its parent's position plus its localPosition
        public Vector3 position {
            // Rotation and scale are ignored here; Unity turns and scales localPosition by the
            // parent's before adding.
            get => mParent is null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent is null ? value : value - mParent.position;
        }

        // keeps the world position, as in Unity
        public Transform parent {
            get => mParent;
            set {
                var worldPosition = position;
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) {
            var coroutine = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
        }

        public void Invoke(string methodName, float time) {
            StartCoroutine(Delayed(methodName, time));
        }

        IEnumerator Delayed(string methodName, float time) {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object { }

    public class CreateAssetMenuAttribute : Attribute { }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Quaternion { }

    public class Rigidbody : Component {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Collision {
        public GameObject gameObject;

        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    // held in memory for the run
    public static class PlayerPrefs {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application {
        public static void LoadLevel(string name) { Engine.loading = new AsyncOperation { scene = name }; }

        public static AsyncOperation LoadLevelAsync(string name) {
            LoadLevel(name);
            return Engine.loading;
        }

        /// <summary>
        /// Only logs the URL; Unity opens it in the default browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit() { Engine.quit = true; }
    }

    public class AsyncOperation {
        public float progress = 0.9f;
        public bool allowSceneActivation = true;
        public bool isDone;
        internal string scene;
    }

    public static class QualitySettings {
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) {
            Debug.Log("SetQualityLevel: " + index);
        }
    }

    // keeps only the clip, mute and whether it plays
    public class AudioSource : Component {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// A source stays playing here until Stop, whereas in Unity a clip that does not loop stops
        /// at its end.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
