// Stand-in for the Unity engine: its build list of scenes and its frame loop, which the example
// and the tests step. Not a Unity type; it does the part of Unity's player that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public static class Engine {

        // scene name to the code that builds it; names match without regard to case, as in Unity
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static string loadedScene;
        public static bool quit;
        public static List<GameObject> objects = new List<GameObject>();

        internal static AsyncOperation loading;
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        internal class Coroutine {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
        }

        // destroys every object not kept by DontDestroyOnLoad, then builds the scene
        public static void Load(string name) {
            if (!scenes.TryGetValue(name, out var build)) {
                Debug.LogError("Scene '" + name + "' is not in the build list");
                return;
            }
            foreach (var root in objects.Where(g => g.transform.parent is null && !g.kept).ToArray()) Object.Destroy(root);
            loadedScene = name;
            build();
        }

        // one frame: Awake, Start, Update, coroutines and Invoke calls, then a scene load asked for
        public static void Step(float frameTime) {
            Time.deltaTime = frameTime * Time.timeScale;
            var running = coroutines.ToArray();
            Each(b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); });
            Each(b => b.awoken && !b.started, b => { b.started = true; b.Call("Start"); });
            Each(b => b.started, b => b.Call("Update"));
            foreach (var coroutine in running) {
                if (!coroutine.owner) coroutines.Remove(coroutine);
                else if (coroutine.routine.Current is AsyncOperation operation && !operation.isDone) continue;
                else if ((coroutine.wait -= Time.deltaTime) <= 0) Resume(coroutine);
            }
            if (loading != null && loading.allowSceneActivation) {
                var operation = loading;
                loading = null;
                Load(operation.scene);
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        // frames of 1/30 s for that many seconds, until Application.Quit
        public static void Run(float seconds) {
            for (int i = 0; i < Math.Round(seconds * 30) && !quit; i++) Step(1f / 30f);
        }

        static void Each(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> call) {
            var behaviours = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var b in behaviours)
                if (b && b.gameObject.activeInHierarchy && due(b)) call(b);
        }

        internal static void Resume(Coroutine coroutine) {
            if (coroutine.routine.MoveNext())
                coroutine.wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0f;
            else
                coroutines.Remove(coroutine);
        }
    }
}
