// Stand-in for the Unity player loop: a fixed time step per frame scaled by Time.timeScale;
// Start before the first Update, then FixedUpdate, Update, coroutines, Invoke, LateUpdate,
// end-of-frame coroutines and deferred Destroy, as Unity orders them. Nothing waits on the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float step = 0.02f;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - EngineLoop.levelLoadTime; } }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal Func<bool> waiting;        // resumes when true
        internal bool atEndOfFrame, done;
    }

    public static class EngineLoop
    {
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        internal static float levelLoadTime;

        /// <summary>Exceptions thrown by the scripts (logged, as Unity does; tests read them).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Called each frame after the scripts' FixedUpdate: the physics stand-in.</summary>
        public static event Action Physics;
        /// <summary>Called each frame after the scripts' Update: plug-ins that update themselves (tweens).</summary>
        public static event Action Updated;

        class Invocation
        {
            public MonoBehaviour target; public string method; public float time, repeat;
            public Action action;
        }

        static readonly List<KeyValuePair<GameObject, bool>> visibility = new List<KeyValuePair<GameObject, bool>>();

        /// <summary>Renderers count as on screen while active: OnBecameVisible / OnBecameInvisible, sent when a frame renders.</summary>
        internal static void RenderersActive(GameObject go, bool active)
        {
            if (go.components.Any(c => c is Renderer)) visibility.Add(new KeyValuePair<GameObject, bool>(go, active));
        }

        /// <summary>A renderer comes into view at the first frame rendered after the scripts on it and above
        /// it have started (new objects are spawned out of view, ahead of the camera).</summary>
        static void Render()
        {
            KeyValuePair<GameObject, bool>[] changes = visibility.ToArray();
            visibility.Clear();
            foreach (var change in changes)
            {
                if (change.Key == null || change.Key.activeInHierarchy != change.Value) continue;
                if (change.Value && !Started(change.Key.transform)) { visibility.Add(change); continue; }
                change.Key.SendMessage(change.Value ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        static bool Started(Transform t)
        {
            for (; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !((MonoBehaviour)c).started) return false;
            return true;
        }

        internal static void QueueStart(MonoBehaviour b) { if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b); }

        static readonly List<KeyValuePair<int, Action>> nextFrame = new List<KeyValuePair<int, Action>>();
        static bool inFrame;

        /// <summary>Runs the action in the next frame: after the current frame, or, for input given
        /// between frames, after the frame that takes that input.</summary>
        public static void NextFrame(Action action)
        {
            nextFrame.Add(new KeyValuePair<int, Action>(Time.frameCount + (inFrame ? 1 : 2), action));
        }

        internal static void Delay(float seconds, Action action) { invokes.Add(new Invocation { time = Time.time + seconds, repeat = -1, action = action }); }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == (object)target && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && (which == null || which == c || which == c.root)) Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        /// <summary>Runs a coroutine until it yields something to wait for.</summary>
        static void Advance(Coroutine c)
        {
            c.waiting = null; c.atEndOfFrame = false;
            while (!c.done)
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y == null) { int frame = Time.frameCount; c.waiting = () => Time.frameCount > frame; }
                else if (y is WaitForSeconds) { float end = Time.time + ((WaitForSeconds)y).seconds; c.waiting = () => Time.time >= end; }
                else if (y is WaitForEndOfFrame) c.atEndOfFrame = true;
                else if (y is Coroutine) { Coroutine other = (Coroutine)y; c.waiting = () => other.done; }
                else if (y is AsyncOperation) { AsyncOperation op = (AsyncOperation)y; c.waiting = () => op.isDone; }
                else { int frame = Time.frameCount; c.waiting = () => Time.frameCount > frame; }
                return;
            }
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled && !b.destroyed && b.awoken) yield return b;
                }
            }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Messages.Send(b, "Start");
                }
            }
        }

        static void Call(string message)
        {
            foreach (Behaviour b in Behaviours())
                if (b is MonoBehaviour && ((MonoBehaviour)b).started && b.enabled && b.owner.activeInHierarchy) Messages.Send(b, message);
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledTime += Time.step;
            Time.deltaTime = Time.step * Time.timeScale;
            Time.time += Time.deltaTime;
            inFrame = true;
            foreach (var due in nextFrame.Where(d => d.Key <= Time.frameCount).ToArray())
            {
                nextFrame.Remove(due);
                due.Value();
            }

            RunStarts();
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                if (Physics != null) Physics();
            }
            Call("Update");
            foreach (Behaviour b in Behaviours()) if (b is Animator) ((Animator)b).Tick(Time.deltaTime);
            if (Updated != null) Updated();
            RunStarts();
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !c.atEndOfFrame && c.waiting != null && c.waiting()) Advance(c);
            foreach (Invocation i in invokes.OrderBy(x => x.time).ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                if (i.action != null) { i.action(); continue; }
                if (i.target == null) { invokes.Remove(i); continue; }
                Messages.Send(i.target, i.method);
            }
            Call("LateUpdate");
            Render();
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.atEndOfFrame) Advance(c);
            DestroyPending();
            Input.EndFrame();
            PlayerPrefs.SaveIfChanged();
            inFrame = false;
        }

        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) o.DestroyNow();
            }
        }

        /// <summary>The objects of the loaded scenes, parents before children.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            Stack<Transform> todo = new Stack<Transform>(GameObject.live.Where(g => g.transform.parent == null).Select(g => g.transform).Reverse());
            while (todo.Count > 0)
            {
                Transform t = todo.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--) todo.Push(t.GetChild(i));
            }
        }

        /// <summary>Destroys every object and clears the loop: a fresh engine, as at a new launch.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.live.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            GameObject.live.Clear();
            pendingDestroy.Clear(); pendingStart.Clear(); visibility.Clear(); nextFrame.Clear(); inFrame = false; coroutines.Clear(); invokes.Clear(); Errors.Clear();
            Time.timeScale = 1f; Time.time = 0; Time.unscaledTime = 0; Time.frameCount = 0; Time.deltaTime = 0;
            levelLoadTime = 0;
            Resources.Clear();
        }
    }
}
