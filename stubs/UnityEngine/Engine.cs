// Stand-in for the engine (UnityEngine): the frame loop, time, input and the application.
// Engine, Input.Press and Input.Release are the host's part: a program or a test drives the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        const float frameTime = 1f / 60f;
        static float fixedClock;

        /// <summary>Builds the scene of a build index when it is activated; null builds nothing.</summary>
        public static Action<int> SceneBuilder;

        public static void Reset()
        {
            objects.Clear();
            toDestroy.Clear();
            Physics2D.contacts.Clear();
            Time.timeScale = 1;
            Time.time = Time.realtimeSinceStartup = Time.deltaTime = fixedClock = 0;
            Input.Reset();
            SceneManager.Reset();
            Application.quitRequested = false;
            SceneBuilder = null;
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(s => s.Runs);

        public static void Frame(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                foreach (MonoBehaviour s in Scripts())
                    Start(s);
                float scaled = frameTime * Time.timeScale;
                Time.realtimeSinceStartup += frameTime;
                for (fixedClock += scaled; fixedClock >= Time.fixedDeltaTime - 1e-6f; fixedClock -= Time.fixedDeltaTime)
                {
                    Time.deltaTime = Time.fixedDeltaTime;
                    Run("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                Time.deltaTime = scaled;
                // Time.time moves only after the FixedUpdate calls, so FixedUpdate reads the
                // previous frame's time, unlike Unity, where Time.time inside FixedUpdate gives
                // the fixed step time.
                Time.time += scaled;
                Run("Update");
                foreach (MonoBehaviour s in Scripts())
                    s.RunInvokes();
                foreach (MonoBehaviour s in Scripts())
                    s.ResumeCoroutines();
                SceneManager.Advance();
                DestroyPending();
                Input.Advance();
            }
        }

        static void Start(MonoBehaviour s)
        {
            if (s.started) return;
            s.started = true;
            s.Call("Start");
        }

        /// <summary>A script switched on during the frame gets its Start before this first call.</summary>
        static void Run(string method)
        {
            foreach (MonoBehaviour s in Scripts())
            {
                Start(s);
                if (s.Runs) s.Call(method);
            }
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                obj.destroyed = true;
                if (obj is GameObject o)
                {
                    objects.Remove(o);
                    foreach (Transform child in o.transform.children)
                        Object.Destroy(child.gameObject);
                    // Components are only flagged: no script gets OnDestroy here, unlike Unity,
                    // which calls it when an object is destroyed.
                    foreach (Component c in o.components)
                        c.destroyed = true;
                }
                else if (obj is Component c)
                    c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Activating a scene destroys the old scene's objects; the host builds the new one.</summary>
        internal static void ActivateScene(int buildIndex)
        {
            foreach (GameObject o in objects.ToArray())
                Object.Destroy(o);
            DestroyPending();
            SceneBuilder?.Invoke(buildIndex);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; in Unity it is settable, 0.02 by default.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { A, D, E, J, K, S, W, Space, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
        }

        internal static void Advance()
        {
            before.Clear();
            before.UnionWith(held);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);

        /// <summary>Raw: -1 for A or LeftArrow, +1 for D or RightArrow.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal") return 0;
            float axis = 0;
            if (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow)) axis -= 1;
            if (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow)) axis += 1;
            return axis;
        }

        /// <summary>Jump is W: Space is this game's rewind key.</summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.W);
    }

    public static class Application
    {
        /// <summary>Set by Quit; a host ends its loop.</summary>
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Only sets the flag; Unity closes the player application.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }
}
