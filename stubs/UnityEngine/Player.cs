// Stand-in for the Unity engine: the player loop (scenes, frames, messages, coroutines, destroys),
// Application and Time. Player is the host's side: it registers scenes and prefabs, sets the input
// of the next frame and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame per Frame call: Start for behaviours not yet started, Update, due coroutines,
    /// LateUpdate, trigger checks, OnGUI, visibility checks, then input clearing, destroys and any
    /// pending scene load.
    /// </summary>
    public static class Player
    {
        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Resume;
            public int Frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string pendingLevel;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<MonoBehaviour> building;
        // The frame running, or the next one between frames: the host's input belongs to it.
        static int frame;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<Renderer> visible = new HashSet<Renderer>();

        public static bool Quitting { get; internal set; }

        public static List<string> Labels { get; } = new List<string>();

        public static IEnumerable<GameObject> Live() => objects.Where(o => !o.destroyed);

        public static void Scene(string name, Action build) => scenes[name] = build;

        // A prefab lives outside every scene: no Find reaches it and its components never wake.
        public static GameObject Prefab(string path)
        {
            var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { asset = true };
            objects.Remove(prefab);
            prefabs[path] = prefab;
            return prefab;
        }

        public static void Key(KeyCode key) => Input.keys.Add(key);

        public static void Touch(Vector2 position, TouchPhase phase) => Input.touches.Add(new Touch { position = position, phase = phase });

        public static void Hold(Vector3 position)
        {
            Input.button = true;
            Input.mousePosition = position;
        }

        internal static void Awaken(Component component)
        {
            if (component is MonoBehaviour behaviour && !component.gameObject.asset)
            {
                if (building != null)
                {
                    building.Add(behaviour);
                }
                else
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => Enabled<MonoBehaviour>().Where(b => b.awoken).ToList();

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Broadcast("Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.Resume <= Time.time && routine.Frame < frame)
                {
                    Step(routine);
                }
            }
            Broadcast("LateUpdate");
            Triggers();
            Labels.Clear();
            Broadcast("OnGUI");
            Visibility();
            Input.keys.Clear();
            Input.touches.Clear();
            Input.button = false;
            foreach (var o in doomed.ToList())
            {
                Remove(o);
            }
            doomed.Clear();
            if (pendingLevel != null)
            {
                Load(pendingLevel);
            }
            frame++;
        }

        static void Broadcast(string method)
        {
            foreach (var behaviour in Behaviours())
            {
                Call(behaviour, method);
            }
        }

        /// <summary>
        /// Nothing here sends OnDestroy, while Unity sends it to each behaviour it destroys, scene
        /// unloads included.
        /// </summary>
        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ForEach(c => Remove(c.gameObject));
            }
            else if (o is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        static bool Kept(GameObject o) => o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));

        static void Load(string name)
        {
            pendingLevel = null;
            Live().Where(o => !Kept(o)).ToList().ForEach(Remove);
            Application.loadedLevelName = name;
            building = new List<MonoBehaviour>();
            scenes[name]();
            var built = building;
            building = null;
            Console.WriteLine("SCENE " + name);
            foreach (var behaviour in built)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Call(MonoBehaviour behaviour, string name, object arg = null)
        {
            var type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("ERROR " + type.Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (routine.Owner.destroyed || !routine.Body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds delays a routine; any other yielded value resumes it the next
            // frame, while Unity waits on some others, such as a nested coroutine.
            routine.Resume = Time.time + ((routine.Body.Current as WaitForSeconds)?.seconds ?? 0);
            routine.Frame = frame;
        }

        internal static List<T> Enabled<T>() where T : Component =>
            Live().SelectMany(o => o.components).OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();

        // OnTriggerEnter2D goes to both objects in the frame two colliders start to overlap.
        static void Triggers()
        {
            // Only OnTriggerEnter2D is sent, never Stay or Exit, and it comes after LateUpdate
            // rather than in Unity's physics step.
            var colliders = Enabled<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].Overlaps(colliders[j]) && now.Add(pair) && !touching.Contains(pair))
                    {
                        colliders[i].gameObject.SendMessage("OnTriggerEnter2D", colliders[j]);
                        colliders[j].gameObject.SendMessage("OnTriggerEnter2D", colliders[i]);
                    }
                }
            }
            touching = now;
        }

        // A sprite covers one world unit times its scale; OnBecameInvisible follows when it leaves the view.
        static void Visibility()
        {
            // Only the main camera counts and OnBecameVisible is never sent, while Unity counts
            // every camera and sends both.
            var camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            var now = new HashSet<Renderer>();
            foreach (var renderer in Enabled<Renderer>().Where(r => r.enabled))
            {
                var centre = camera.WorldToScreenPoint(renderer.transform.position);
                var half = camera.WorldToScreenPoint(renderer.transform.position + renderer.transform.localScale / 2) - centre;
                if (Math.Abs(centre.x - Screen.width / 2f) < Screen.width / 2f + Math.Abs(half.x) && Math.Abs(centre.y - Screen.height / 2f) < Screen.height / 2f + Math.Abs(half.y))
                {
                    now.Add(renderer);
                }
                else if (visible.Contains(renderer))
                {
                    renderer.gameObject.SendMessage("OnBecameInvisible");
                }
            }
            visible = now;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) => Player.pendingLevel = name;

        public static void OpenURL(string url) => Console.WriteLine("URL " + url);

        /// <summary>
        /// Only prints the name; no image file is written.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) => Console.WriteLine("SCREENSHOT " + filename);

        /// <summary>
        /// Returns to its caller after raising Quitting, while a Unity player shuts down.
        /// </summary>
        public static void Quit()
        {
            foreach (var o in Player.Live().ToList())
            {
                o.SendMessage("OnApplicationQuit");
            }
            Console.WriteLine("QUIT");
            Player.Quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("LOG " + message);
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed gives every run the same numbers, while Unity seeds differently each
        /// launch.
        /// </summary>
        static readonly System.Random random = new System.Random(1);

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
