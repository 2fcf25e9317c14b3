// Stand-in for the engine (UnityEngine): objects, components, scripts and transforms.
// Not the engine: only what the game's scripts call and what a host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload: a destroyed object still differs from null here, while in Unity it
    /// compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed, destroyPending;

        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed || obj.destroyPending) return;
            obj.destroyPending = true;
            Engine.toDestroy.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.CloneTree(null, map);
            foreach (var pair in map)
                if (pair.Value is MonoBehaviour script)
                    for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (f.GetValue(script) is Object o && map.TryGetValue(o, out Object mapped))
                                f.SetValue(script, mapped);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            // The copy is always switched on, even from an inactive original; Unity gives the copy
            // the original's active state.
            copy.SetActive(true);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            // Only Awake runs; no script ever gets OnEnable or OnDisable in this stub, unlike
            // Unity.
            if (activeInHierarchy) (component as MonoBehaviour)?.Awake();
            return component;
        }

        void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) AwakeTree();
        }

        void AwakeTree()
        {
            foreach (Component c in components.ToArray())
                (c as MonoBehaviour)?.Awake();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.AwakeTree();
        }

        /// <summary>Calls the method of that name, private too, on each script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no script has is silently skipped; Unity's SendMessage logs an error
            // by default.
            foreach (Component c in components.ToArray())
                (c as MonoBehaviour)?.Call(methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here; Unity throws for it.
            foreach (GameObject o in Engine.objects)
                if (o.tag == tag && o.activeInHierarchy) return o;
            return null;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, active = parent != null && active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (c != transform)
                {
                    Component clone = c.Clone();
                    copy.Attach(clone);
                    map[c] = clone;
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public bool CompareTag(string tag) => go.CompareTag(tag);

        internal virtual Component Clone()
        {
            // Copies every field, private unserialized ones and shared list references too, where
            // Unity's Instantiate copies only serialized fields.
            var clone = (Component)MemberwiseClone();
            clone.destroyed = clone.destroyPending = false;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;
        List<(string method, float due, float interval)> invokes = new List<(string, float, float)>();
        List<IEnumerator> coroutines = new List<IEnumerator>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            clone.invokes = new List<(string, float, float)>();
            clone.coroutines = new List<IEnumerator>();
            return clone;
        }

        internal bool Runs => enabled && !destroyed && go.activeInHierarchy;

        internal void Awake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        /// <summary>Calls a callback of the script by name; one that throws is logged and the frame goes on.</summary>
        internal void Call(string method, params object[] args)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
                methods[(type, method)] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return;
            try { info.Invoke(this, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{type.Name}.{method}: {e.InnerException}"); }
        }

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => invokes.Clear();

        internal void RunInvokes()
        {
            for (int i = 0; i < invokes.Count && Runs; i++)
            {
                var (method, due, interval) = invokes[i];
                if (due > Time.time + 1e-5f) continue;
                if (interval < 0) invokes.RemoveAt(i);
                else invokes[i] = (method, due + Math.Max(interval, 1e-3f), interval);
                Call(method);
                i = -1;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
            return new Coroutine();
        }

        internal void ResumeCoroutines()
        {
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                bool more;
                // The yielded value is never read, so each yield waits exactly one frame; Unity
                // honours waits such as WaitForSeconds.
                try { more = routine.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine(e); more = false; }
                if (!more) coroutines.Remove(routine);
            }
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Coroutine { }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Quaternion rotation => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;

        public Vector3 position
        {
            // Parents' localScale is ignored, unlike Unity, where it scales a child's offset.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        /// <summary>Moves by v turned by the object's rotation.</summary>
        public void Translate(Vector3 v) => position += rotation * v;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
