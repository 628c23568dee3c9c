// Stand-in for Unity's engine: the frame that Unity runs, as one call, and the scene it runs on.
// Messages such as Awake, Start, Update and OnTriggerEnter are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyed = new List<Object>();
        static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
        static List<(Collider, Collider)> overlapping = new List<(Collider, Collider)>();
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Seconds of real time since the engine started.</summary>
        public static float time => (float)clock.Elapsed.TotalSeconds;

        /// <summary>Takes a template out of the scene: it gets no frame calls and no triggers, its clones do.</summary>
        public static void MakePrefab(GameObject template)
        {
            roots.Remove(template.transform);
        }

        public static void RunFrame()
        {
            List<MonoBehaviour> fresh;
            // Awake of an instantiated object waits for the next RunFrame here, while Unity calls
            // it inside Instantiate; Start here reaches disabled behaviours too, which Unity holds
            // back until they are enabled.
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                    Send(behaviour, "Awake");
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled))
                Send(behaviour, "Update");
            Triggers();
            // Coroutines belong to no behaviour here, so deactivating or destroying the object
            // that started one does not stop it, unlike Unity.
            foreach (var coroutine in coroutines.Where(c => time >= c.resumeAt).ToList())
            {
                coroutines.Remove(coroutine);
                Step(coroutine.routine);
            }
            // Destroy on a component does nothing here; Unity removes the component.
            foreach (GameObject gone in destroyed.OfType<GameObject>())
            {
                gone.transform.SetParent(null);
                roots.Remove(gone.transform);
            }
            destroyed.Clear();
            Input.Clear();
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Step(routine);
            return new Coroutine();
        }

        internal static void Clear()
        {
            roots.Clear();
            destroyed.Clear();
            coroutines.Clear();
            overlapping.Clear();
        }

        static List<GameObject> Active()
        {
            return roots.SelectMany(root => root.gameObject.Tree()).Where(o => o.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>A coroutine runs to its next yield: null waits a frame, WaitForSeconds that many seconds.</summary>
        static void Step(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Report(e, "coroutine");
            }
        }

        static void Triggers()
        {
            List<Collider> colliders = Active().SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // A sphere test on world positions, with no Rigidbody needed, unlike Unity.
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !overlapping.Contains(p) && !overlapping.Contains((p.Item2, p.Item1))).ToList())
                Meet(a, b, "OnTriggerEnter");
            foreach (var (a, b) in overlapping.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
                Meet(a, b, "OnTriggerExit");
            overlapping = now;
        }

        static void Meet(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, b);
            foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, a);
        }

        /// <summary>An exception is written out and the frame goes on.</summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, behaviour.GetType().Name + "." + message);
            }
        }

        static void Report(Exception e, string where)
        {
            Console.Error.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The host registers how each scene is built; loading one empties the scene and builds it.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            // Builds the scene at once; Unity's LoadScene finishes in the next frame.
            Engine.Clear();
            builders[sceneName]();
        }
    }
}
