// A plain stand-in for the Unity engine: the frame loop, scenes and the host's calls into them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float Step = 0.02f;
        public static (string name, Action build)[] scenes;
        public static string scene;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static GameObject pointed;
        public static bool clicked;
        internal static readonly List<Object> doomed = new List<Object>();
        internal static object pending;
        static readonly List<(MonoBehaviour owner, IEnumerator steps, double resume)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double clock;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static GameObject entered;

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static GameObject Find(string name) => objects.Find(o => o.name == name);

        public static void Key(KeyCode key, bool down)
        {
            if (down ? Input.held.Add(key) : Input.held.Remove(key))
            {
                (down ? Input.down : Input.up).Add(key);
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Every frame lasts a fixed 0.02 s times Time.timeScale, unlike Unity, which measures
            // real frame time.
            Time.deltaTime = Step * Time.timeScale;
            clock += Time.deltaTime;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var script in live.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            // FixedUpdate runs exactly once per frame, unlike Unity, which runs it once per fixed
            // physics step, zero or more times a frame.
            live.ForEach(s => Call(s, "FixedUpdate"));
            Triggers();
            live.ForEach(s => Call(s, "Update"));
            foreach (var routine in routines.Where(r => clock >= r.resume - 1e-6).ToList())
            {
                routines.Remove(routine);
                if (routine.owner != null)
                {
                    Run(routine.owner, routine.steps);
                }
            }
            if (pointed != entered)
            {
                Send(entered, "OnMouseExit");
                Send(pointed, "OnMouseEnter");
                entered = pointed;
            }
            if (clicked && pointed != null && pointed.activeSelf)
            {
                var button = pointed.GetComponent<UI.Button>();
                if (button != null)
                {
                    button.onClick.Invoke();
                }
                else
                {
                    Send(pointed, "OnMouseDown");
                }
            }
            clicked = false;
            // Only destroyed GameObjects are removed; Destroy on a component is cleared without
            // effect, unlike Unity, which removes that component.
            doomed.OfType<GameObject>().ToList().ForEach(Remove);
            doomed.Clear();
            Input.down.Clear();
            Input.up.Clear();
            if (pending != null)
            {
                Load();
            }
        }

        static void Load()
        {
            objects.ToList().ForEach(Remove);
            routines.Clear();
            touching.Clear();
            pointed = entered = null;
            var next = pending is int index ? scenes[index] : scenes.First(s => s.name == (string)pending);
            pending = null;
            scene = next.name;
            next.build();
            objects.ToList().ForEach(Wake);
        }

        static void Remove(GameObject o)
        {
            o.destroyed = o.transform.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }

        internal static void Wake(GameObject o)
        {
            if (o.activeSelf)
            {
                o.GetComponents<MonoBehaviour>().ToList().ForEach(s => Call(s, "Awake"));
            }
        }

        static void Triggers()
        {
            var colliders = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector2 gap = colliders[i].transform.position - colliders[j].transform.position;
                    // Any two active colliders within their summed radii raise trigger messages
                    // without a Rigidbody2D, unlike Unity, which needs a Rigidbody2D on at least
                    // one of them.
                    if (gap.magnitude <= colliders[i].radius + colliders[j].radius)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            if (target != null)
            {
                target.GetComponents<MonoBehaviour>().ToList().ForEach(s => Call(s, message, args));
            }
        }

        internal static void Call(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (script == null || method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            try
            {
                if (steps.MoveNext())
                {
                    routines.Add((owner, steps, clock + ((steps.Current as WaitForSeconds)?.seconds ?? 0f)));
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
