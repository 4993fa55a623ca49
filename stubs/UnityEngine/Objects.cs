// Stand-in for the Unity engine: objects, components, transforms, behaviours and coroutines,
// with Unity's names and meanings and only the members the game uses. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Dead => destroyed;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Dead;

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the bare name, unlike Unity, which adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued, so destroying a component does nothing here, unlike
            // Unity, which removes the component from its object.
            if (obj is GameObject go && !IsNull(go))
                Engine.doomed.Add(go);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original is handled: for a component the cast gives null, whereas
            // Unity copies the component's object and returns the copy's matching component.
            GameObject copy = Engine.Copy(original as GameObject, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return copy as T;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type t = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(t);
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type c in components.Where(c => !typeof(Transform).IsAssignableFrom(c)))
                AddComponent(c);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
            else if (was && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy && !Engine.building)
                Engine.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // The object itself first, then its children in hierarchy order; active ones only.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy)
                Engine.Walk(this, g => { if (g.active) found.AddRange(g.components.OfType<T>()); return g.active; });
            return found.ToArray();
        }

        /// <summary>
        /// Matches the whole name only, while Unity also accepts a path through the hierarchy
        /// separated by '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Calls the named method, private ones too, on each script of the object.
        public void SendMessage(string methodName, object value)
        {
            // A message that no script receives is ignored here, while Unity's SendMessage by
            // default logs an error for it.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Dead => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component CloneFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            go.Attach(c);
            return c;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count(c => !c.gameObject.destroyed);

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude > 0f)
                rotation = Quaternion.LookRotation(d);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.Euler(eulers);
            else
                rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The size comes from sizeDelta alone, which matches Unity only when the anchors coincide;
        /// this stub has no anchors.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The attribute is ignored here, while Unity adds the required component when a script
        /// carrying it is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string methodName;
        internal double until;
        internal int since;
        internal WWW request;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a message by name, private too; an exception is reported as Unity's console does.
        internal object Call(string name, object arg = null)
        {
            MethodInfo m = Method(GetType(), name);
            try
            {
                return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + GetType().Name + "." + name + ")");
                return null;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName) => Begin((IEnumerator)Call(methodName), methodName);

        // Ends only the coroutines that were started by this name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.Where(c => c.methodName == methodName).ToArray())
                Stop(c);
        }

        void Stop(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        internal void StopAll()
        {
            foreach (Coroutine c in routines.ToArray())
                Stop(c);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { routine = routine, methodName = methodName };
            if (routine != null)
            {
                routines.Add(c);
                Step(c);
            }
            return c;
        }

        // Resumes each coroutine whose wait is over: a frame, scaled seconds, or a finished request.
        internal void Tick()
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.since != Engine.frame && Engine.time + 1e-6 >= c.until && (c.request == null || c.request.Wait()))
                    Step(c);
        }

        void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message + " (" + GetType().Name + ")");
                more = false;
            }
            if (!more)
            {
                Stop(c);
                return;
            }
            c.since = Engine.frame;
            // Any yielded value other than WaitForSeconds or WWW waits one frame here, so yielding
            // a Coroutine does not wait for it to finish as it does in Unity.
            c.until = c.routine.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
            c.request = c.routine.Current as WWW;
        }

        internal override Component CloneFor(GameObject go)
        {
            var b = (MonoBehaviour)base.CloneFor(go);
            b.awoken = b.started = false;
            b.routines = new List<Coroutine>();
            return b;
        }
    }
}
