// Stand-in for the Unity engine: the driver that the example and the tests call in place of the
// engine's own loop, to build and load scenes, run frames, and pass on input and physics events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        internal static double time;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
        internal static readonly List<string> drawn = new List<string>();
        internal static bool building;
        internal static string pendingLevel;

        // Builds the named scene's objects; false when the scene holds none of the game's scripts.
        public static Func<string, bool> scenes;
        // Physics events to send before each frame's Update.
        public static Action physics;
        public static bool quit { get; internal set; }
        public static IReadOnlyList<string> Drawn => drawn;

        // Starts afresh: no objects, no input, time 0, and PlayerPrefs read from the file (none: empty).
        public static void Reset(string prefsFile)
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            doomed.Clear();
            drawn.Clear();
            time = frame = 0;
            quit = false;
            pendingLevel = null;
            physics = null;
            // Scripts get no OnDisable when the Engine stub resets, and unlike Unity the engine
            // sends neither OnDisable nor OnDestroy when its objects are dropped.
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.released.Clear();
            Input.acceleration = Vector3.zero;
            PlayerPrefs.Load(prefsFile);
        }

        // Destroys every object but the kept ones, builds the scene, then wakes what it holds.
        public static void Load(string scene)
        {
            foreach (GameObject g in objects.Where(g => !Root(g).kept).ToArray())
                Kill(g);
            int first = objects.Count;
            building = true;
            bool known;
            try
            {
                known = scenes(scene);
            }
            finally
            {
                building = false;
            }
            Console.WriteLine("Scene loaded: " + scene + (known ? "" : " (empty: it holds none of the game's scripts)"));
            foreach (GameObject g in objects.Skip(first).Where(g => g.activeInHierarchy).ToArray())
                g.components.ToList().ForEach(Wake);
        }

        // One frame: physics events, Start, Update, coroutines, LateUpdate, OnGUI, then the
        // destroys and the scene load asked for during it. True when a scene was loaded.
        public static bool Frame()
        {
            frame++;
            time += Time.deltaTime;
            physics?.Invoke();
            List<MonoBehaviour> all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(b => Live(b) && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            all.Where(Live).ToList().ForEach(b => b.Call("Update"));
            all.Where(b => !b.Dead && b.gameObject.activeInHierarchy).ToList().ForEach(b => b.Tick());
            all.Where(Live).ToList().ForEach(b => b.Call("LateUpdate"));
            // OnGUI is called once per frame here, while Unity calls it once for each GUI event,
            // which is usually more than once a frame.
            all.Where(Live).ToList().ForEach(b => b.Call("OnGUI"));
            Input.released.Clear();
            doomed.ForEach(Kill);
            doomed.Clear();
            if (pendingLevel == null)
                return false;
            string level = pendingLevel;
            pendingLevel = null;
            Load(level);
            return true;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step) && !quit; i++)
                Frame();
        }

        static bool Live(MonoBehaviour b) => !b.Dead && b.enabled && b.gameObject.activeInHierarchy;

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        internal static void Walk(GameObject g, Func<GameObject, bool> visit)
        {
            if (visit(g))
                foreach (Transform child in g.transform.children.ToArray())
                    Walk(child.gameObject, visit);
        }

        static void Kill(GameObject g) => Walk(g, x =>
        {
            // Destroying sends neither OnDisable nor OnDestroy to the scripts, unlike Unity, which
            // sends both; only their coroutines are ended.
            x.destroyed = true;
            x.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.StopAll());
            objects.Remove(x);
            return true;
        });

        internal static void Wake(Component c)
        {
            if (c is ParticleSystem p && p.playOnAwake)
                p.Play(false);
            if (!(c is MonoBehaviour b))
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.Call("Awake");
            }
            if (b.enabled)
                b.Call("OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            if (!building)
                Walk(g, x =>
                {
                    if (x.active)
                        x.components.ToList().ForEach(Wake);
                    return x.active;
                });
        }

        // Deactivating an object ends the coroutines of its scripts and its children's.
        internal static void Deactivate(GameObject g) => Walk(g, x =>
        {
            // No OnDisable is sent here, unlike Unity, which sends it to each enabled script whose
            // object leaves the active hierarchy.
            x.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.StopAll());
            return true;
        });

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name + (parent == null ? "(Clone)" : ""), original.transform.GetType()) { tag = original.tag, active = original.active };
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            if (parent != null)
            {
                g.transform.parentT = parent;
                parent.children.Add(g.transform);
            }
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                c.CloneFor(g);
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, g.transform);
            return g;
        }

        // Takes an object and its children out of the scene, as a prefab asset for Instantiate.
        public static GameObject Prefab(GameObject g)
        {
            Walk(g, x =>
            {
                objects.Remove(x);
                return true;
            });
            return g;
        }

        public static void Clip(Animation animation, string name, float length) => animation.clips[name] = length;

        public static void Particles(ParticleSystem system, float duration, bool loop)
        {
            system.duration = duration;
            system.loop = loop;
        }

        public static void Spin(WheelCollider wheel, float rpm) => wheel.rpm = rpm;
        public static void Ground(WheelCollider wheel, Collider ground) => wheel.ground = ground;
        public static void Tilt(float x) => Input.acceleration = new Vector3(x, 0f, 0f);

        public static void Key(string name, bool down)
        {
            if (down)
                Input.held.Add(name);
            else if (Input.held.Remove(name) || name == "escape")
                Input.released.Add(name);
        }

        public static void Touch(EventTrigger trigger, EventTriggerType type, Vector2 position) =>
            trigger.Execute(type, new PointerEventData { position = position });

        public static Collider ColliderOf(GameObject g) => g.GetComponent<Collider>() ?? g.AddComponent<Collider>();

        // Sends OnCollisionEnter to both sides, each told of the other.
        public static void Collide(GameObject a, GameObject b)
        {
            var contact = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) / 2f } };
            a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, contacts = contact });
            b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, contacts = contact });
        }

        // Sends OnTriggerEnter, OnTriggerStay or OnTriggerExit to both sides.
        public static void Trigger(GameObject a, GameObject b, string message)
        {
            a.SendMessage(message, ColliderOf(b));
            b.SendMessage(message, ColliderOf(a));
        }

        // The scripts on active objects, for the user's acts that the UI turns into calls.
        public static IEnumerable<MonoBehaviour> Scripts =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        public static void Call(MonoBehaviour script, string method) => script.Call(method);

        // An object by name, an active one first, else an inactive one.
        public static GameObject Named(string name) => objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

        public static string Prefs() => string.Join(", ", PlayerPrefs.values.Select(kv => kv.Key + "=" + kv.Value));

        // An object's active flag, tag, pose and each component's public state.
        public static string Describe(GameObject g)
        {
            var lines = new List<string> { $"{g.name}: active {g.activeSelf}, tag {g.tag}, position {g.transform.position}, rotation {g.transform.eulerAngles}" };
            foreach (Component c in g.components.Where(c => c.GetType() != typeof(Transform)))
            {
                var state = new List<string>();
                foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                             .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(Object) && m.DeclaringType != typeof(Transform)))
                {
                    object v;
                    try
                    {
                        v = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : typeof(void);
                    }
                    catch (TargetInvocationException)
                    {
                        continue;
                    }
                    if (v == null || v is Object || v is ValueType || v is string)
                        state.Add(m.Name + " " + (v is Object o ? (o ? o.name : "none") : v ?? "none"));
                }
                if (c is Animation a)
                    state.Add("playing " + string.Join("/", a.playing.Keys.Where(a.IsPlaying)));
                if (c is Animator an)
                    state.Add(string.Join(" ", an.bools.Select(kv => kv.Key + " " + kv.Value)));
                if (c is ParticleSystem ps)
                    state.Add("alive " + ps.Alive);
                lines.Add("  " + c.GetType().Name + ": " + string.Join(", ", state));
            }
            return string.Join("\n", lines);
        }
    }
}
