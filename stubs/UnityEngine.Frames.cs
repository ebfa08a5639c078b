// Stand-in for Unity's player loop (not the engine): MonoBehaviour, coroutines, the frame that calls
// Start / Update / OnGUI, Time and Input. The host and the tests call Frames.Run to let time pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Frames.Start(this, routine); }
        public void StopAllCoroutines() { Frames.Stop(this); }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waiting_for;
        internal float resume_at;
        public bool done;
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed here, and Time.time grows by it each frame; in Unity both come from measured frame
        /// times.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static int frameCount;
    }

    /// <summary>Frame loop: Start before a component's first Update, then Update, coroutines, OnGUI, frame end.</summary>
    public static class Frames
    {
        static readonly List<Component> behaviours = new List<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Coroutine> end_of_frame = new List<Coroutine>();

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour) behaviours.Add(c);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.Concat(end_of_frame).Where(c => c.owner == (Object)owner)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            if (co.done) return;
            if (!co.owner || !co.owner.gameObject.activeInHierarchy || !co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            object yielded = co.routine.Current;
            co.waiting_for = yielded;
            if (yielded is IEnumerator nested) co.waiting_for = Start(co.owner, nested);
            if (yielded is WaitForSeconds wait) co.resume_at = Time.time + wait.seconds;
            if (yielded is WaitForEndOfFrame) end_of_frame.Add(co);
            else running.Add(co);
        }

        static void Call(Component c, string message)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (m == null) return;
            object result = m.Invoke(m.IsStatic ? null : c, null);
            if (result is IEnumerator routine) Start((MonoBehaviour)c, routine);
        }

        static bool Live(Component c)
        {
            return c && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy;
        }

        /// <summary>True when no coroutine is waiting.</summary>
        public static bool idle { get { return running.Count == 0 && end_of_frame.Count == 0; } }

        /// <summary>Runs count frames.</summary>
        public static void Run(int count = 1)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        /// <summary>Runs frames until done() holds; false when it still doesn't after max_frames.</summary>
        public static bool RunUntil(Func<bool> done, int max_frames = 100000)
        {
            for (int i = 0; i < max_frames && !done(); i++) RunFrame();
            return done();
        }

        static void RunFrame()
        {
            Time.time += Time.deltaTime;
            behaviours.RemoveAll(c => c.destroyed);
            List<Component> live = behaviours.Where(Live).ToList();
            foreach (Component c in live.Where(c => !started.Contains(c)).ToList())
            {
                started.Add(c);
                Call(c, "Start");
            }
            foreach (Component c in live.Where(Live)) Call(c, "Update");

            List<Coroutine> due = running.ToList();
            running.Clear();
            foreach (Coroutine co in due)
            {
                bool ready = co.waiting_for is WaitForSeconds ? Time.time >= co.resume_at
                    : co.waiting_for is Coroutine inner ? inner.done : true;
                if (ready) Advance(co);
                else running.Add(co);
            }

            foreach (Component c in behaviours.Where(Live).ToList()) Call(c, "OnGUI");

            List<Coroutine> frame_end = end_of_frame.ToList();
            end_of_frame.Clear();
            foreach (Coroutine co in frame_end) Advance(co);
            Time.frameCount++;
        }

        /// <summary>Empties the scene: every object, component and coroutine, and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToList()) Object.DestroyImmediate(g);
            behaviours.Clear();
            started.Clear();
            running.Clear();
            end_of_frame.Clear();
            Time.time = 0;
            Time.frameCount = 0;
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>Nothing is pressed unless the host or a test sets these.</summary>
    public static class Input
    {
        public static HashSet<string> keys_down = new HashSet<string>();
        public static HashSet<int> mouse_buttons_held = new HashSet<int>();
        public static List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(string name) { return keys_down.Contains(name); }
        /// <summary>
        /// True only for buttons the host or a test has put in the set; Unity reads the real mouse.
        /// </summary>
        public static bool GetMouseButton(int button) { return mouse_buttons_held.Contains(button); }
        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touches.Count) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }
    }
}
