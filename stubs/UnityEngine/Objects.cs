// Stand-in for the Unity engine (UnityEngine): objects, components and the player loop, with only the
// members the game's scripts call and what a host needs to build a scene and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        /// <summary>Once the scene is loaded, a new component wakes at once, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (PlayerLoop.loaded)
                PlayerLoop.Wake(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>This object and its active descendants, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return transform.Walk().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator body;
            public int frame;
            public float wakeTime;
        }

        readonly List<Routine> routines = new List<Routine>();
        internal bool awake, started;

        /// <summary>Runs the coroutine to its first yield now, then once a frame after the Updates.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            if (Step(r))
                routines.Add(r);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            routines.RemoveAll(r => r.body == routine);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext())
                return false;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = Time.frameCount + 1;
            r.wakeTime = wait == null ? 0f : Time.time + wait.seconds;
            return true;
        }

        internal void RunCoroutines()
        {
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && Time.frameCount >= r.frame && Time.time >= r.wakeTime && !Step(r))
                    routines.Remove(r);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The engine's frame loop as the host drives it: NewScene, build and wire the objects, Load (every
    /// Awake), then Frame for each 1/60 s: Start before a script's first Update, every Update, then the
    /// coroutines. Lifecycle methods are found by reflection, private ones too; an exception in one is
    /// logged and the frame goes on, as in Unity.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loaded;

        public static void NewScene()
        {
            objects.Clear();
            loaded = false;
            Time.time = 0f;
            Time.frameCount = 0;
            Input.ClearFrame();
            Input.keysHeld.Clear();
            Input.horizontal = 0f;
            Input.mousePosition = Vector3.zero;
            Physics.underPointer = null;
        }

        public static void Load()
        {
            loaded = true;
            foreach (MonoBehaviour b in Live())
                Wake(b);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            MonoBehaviour[] scripts = Live();
            foreach (MonoBehaviour b in scripts.Where(b => !b.awake))
                Wake(b);
            foreach (MonoBehaviour b in scripts.Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in scripts.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                Call(b, "Update");
            foreach (MonoBehaviour b in scripts.Where(b => b.gameObject.activeInHierarchy))
                b.RunCoroutines();
            Input.ClearFrame();
        }

        internal static void Wake(Component component)
        {
            MonoBehaviour b = component as MonoBehaviour;
            if (b == null || b.awake || !b.gameObject.activeInHierarchy)
                return;
            b.awake = true;
            Call(b, "Awake");
        }

        static MonoBehaviour[] Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                if (m != null)
                    m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
