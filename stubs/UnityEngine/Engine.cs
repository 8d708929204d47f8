// Stand-in for the Unity engine: not Unity itself, a plain replacement written for these scripts.
// This file holds the objects and their lifecycle: scenes, frames, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the build's scenes, the frame step and the live objects.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static Action[] scenes;
        internal static double now, levelStart;
        internal static float deltaTime;
        internal static int? pending;

        public static int Scene { get; private set; }
        public static bool Quitting { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Forgets every object, kept ones too, and loads the first scene.</summary>
        public static void Boot(Action[] buildScenes, int first)
        {
            objects.Clear();
            routines.Clear();
            scenes = buildScenes;
            now = 0;
            pending = null;
            Quitting = false;
            Load(first);
        }

        static void Load(int n)
        {
            foreach (var o in objects.Where(o => !o.kept).ToList()) Object.Destroy(o);
            Scene = n;
            levelStart = now;
            int before = objects.Count;
            scenes[n]();
            foreach (var b in Behaviours(objects.Skip(before))) b.Send("Awake");
            foreach (var b in Behaviours(objects)) b.Send("OnLevelWasLoaded", n);
        }

        internal static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> list) =>
            list.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>
        /// One frame: Start, Update, then the coroutines and repeated calls that are due, then a
        /// pending scene load.
        /// </summary>
        public static void Step(float dt)
        {
            deltaTime = dt;
            now += dt;
            foreach (var b in Behaviours(objects))
                if (!b.started && !b.gameObject.destroyed) { b.started = true; b.Send("Start"); }
            foreach (var b in Behaviours(objects))
                if (b.started && !b.gameObject.destroyed) b.Send("Update");
            foreach (var r in routines.ToList())
                if (r.due <= now) r.Resume();
            routines.RemoveAll(r => r.done);
            if (pending is int n)
            {
                pending = null;
                Load(n);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            routine.Resume();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public bool done;

            /// <summary>Runs to the next yield: WaitForSeconds waits that long, anything else a frame.</summary>
            public void Resume()
            {
                done = owner.gameObject.destroyed || !body.MoveNext();
                if (!done) due = now + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            Engine.objects.Remove(obj);
        }

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        /// <summary>A live copy of the object and its components, awake at once.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            copy.components = original.components.Select(c =>
            {
                var part = (Component)c.MemberwiseClone();
                part.gameObject = copy;
                return part;
            }).ToList();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.objects.Add(copy);
            foreach (var b in Engine.Behaviours(new[] { copy })) b.Send("Awake");
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        /// <summary>A live object of the scene being built; a prefab is a template, live only when instantiated.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab) Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        /// <summary>Calls the named method, private ones too, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in Engine.Behaviours(new[] { this })) b.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Send(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        internal void Send(string message, object value = null)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeSinceLevelLoad => (float)(Engine.now - Engine.levelStart);
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Application
    {
        /// <summary>Marks the application as quitting; the host ends it.</summary>
        public static void Quit() => Engine.Quitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}
