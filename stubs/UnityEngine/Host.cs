// A stand-in for the Unity engine, written for this game's scripts: the host's side, which is not Unity's API.
// The host registers the scenes' builders, makes objects and prefabs, runs frames and taps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static List<(GameObject go, float t)> doomed = new List<(GameObject, float)>();
        internal static int next = -1;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool tapped;

        public static int Scene { get; private set; }
        public static IEnumerable<GameObject> Objects => live;
        public static readonly List<string> Sounds = new List<string>();

        // Empties the world and reads the saved settings from the given file.
        public static void Begin(string settingsFile)
        {
            live.ToList().ForEach(Kill);
            doomed.Clear();
            next = -1;
            tapped = false;
            Sounds.Clear();
            Time.timeScale = 1;
            PlayerPrefs.Open(settingsFile);
        }

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Load(int buildIndex)
        {
            live.Where(g => !g.kept).ToList().ForEach(Kill);
            Scene = buildIndex;
            scenes[buildIndex]();
        }

        // An object of the current scene; its behaviours are woken at once.
        public static GameObject Make(string name, params Component[] parts)
        {
            var g = new GameObject(name, parts);
            Add(g);
            return g;
        }

        // An object outside the scene, used only through Instantiate.
        public static GameObject Prefab(string name, params Component[] parts) => new GameObject(name, parts);

        // Mouse button 0 goes down for the next frame.
        public static void Tap() => tapped = true;

        /// <summary>
        /// This stub runs one FixedUpdate per frame with the same scaled step, and bodies move by
        /// velocity alone, with no gravity and no push-back between solid boxes. Unity runs
        /// FixedUpdate on its own fixed interval, zero or more times a frame, and by default pulls
        /// a dynamic Rigidbody2D down and resolves collisions.
        /// </summary>
        public static void Frame(float step)
        {
            float dt = Time.deltaTime = step * Time.timeScale;
            Input.down = tapped;
            tapped = false;
            var behaviours = live.SelectMany(g => g.Behaviours()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r is not null))
            {
                body.transform.position.x += body.velocity.x * dt;
                body.transform.position.y += body.velocity.y * dt;
            }
            Touch();
            behaviours.ForEach(b => Call(b, "Update"));
            Input.down = false;
            if (next >= 0)
            {
                int index = next;
                next = -1;
                Load(index);
            }
            doomed = doomed.Select(d => (d.go, d.t - dt)).ToList();
            doomed.Where(d => d.t <= 0).ToList().ForEach(d => Kill(d.go));
            doomed.RemoveAll(d => d.t <= 0);
        }

        internal static void Add(GameObject g)
        {
            live.Add(g);
            foreach (var b in g.Behaviours())
                Call(b, "Awake");
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            live.Remove(g);
            contacts.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }

        // Sends the enter and exit messages of the boxes that begin or stop overlapping.
        static void Touch()
        {
            var boxes = live.Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c is not null).ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position, ea = a.bounds.extents, eb = b.bounds.extents;
                    // Boxes here ignore rotation and need no Rigidbody2D to exchange messages. In
                    // Unity, contact messages need a Rigidbody2D on at least one side.
                    bool now = Math.Abs(d.x) < ea.x + eb.x && Math.Abs(d.y) < ea.y + eb.y;
                    if (now == contacts.Contains((a, b)))
                        continue;
                    if (now)
                        contacts.Add((a, b));
                    else
                        contacts.Remove((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    string message = (trigger ? "OnTrigger" : "OnCollision") + (now ? "Enter2D" : "Exit2D");
                    Send(a.gameObject, message, trigger ? b : new Collision2D { gameObject = b.gameObject });
                    Send(b.gameObject, message, trigger ? a : new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        static void Send(GameObject g, string message, object argument)
        {
            foreach (var b in g.Behaviours())
                Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string message, params object[] arguments)
        {
            if (!b.destroyed)
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, arguments);
        }
    }
}
