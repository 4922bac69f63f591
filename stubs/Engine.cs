// Stand-in for Unity's player loop and its small services (Time, Debug, Screen, Application,
// Input, Random, Mathf): not Unity. One frame is 1/50 s of game time; Engine is the host's handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Tick advances time by exactly this amount and sends FixedUpdate once, unlike
        /// Unity, where frame time varies and FixedUpdate may run zero or several times per frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object of the scene, parents before children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(GameObject.roots.Where(g => !g.asset).Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Tick();
        }

        public static void Tick()
        {
            Time.frameCount++;
            Time.realtimeSinceStartup = Time.time = Time.frameCount * FrameTime;
            var scripts = SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in scripts) if (Live(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in scripts) if (Live(mb) && mb.started) Send(mb, "FixedUpdate");
            Physics.Step();
            foreach (var mb in scripts) if (Live(mb) && mb.started) Send(mb, "Update");
            foreach (var c in routines.ToList())
            {
                if (Object.Dead(c.owner) || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (Time.time >= c.wakeAt) Advance(c);
            }
            DG.Tweening.Tweener.Step(FrameTime);
            foreach (var mb in scripts) if (Live(mb) && mb.started) Send(mb, "LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var go in batch) Kill(go);
            }
        }

        /// <summary>A tap: the Button's onClick where it can be reached, else each IPointerClickHandler.</summary>
        public static void Click(GameObject go)
        {
            if (Object.Dead(go) || !go.activeInHierarchy) return;
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var cg in t.gameObject.components.OfType<CanvasGroup>())
                    if (!cg.blocksRaycasts || !cg.interactable) return;
            var button = go.components.OfType<UI.Button>().FirstOrDefault();
            if (button != null)
            {
                if (button.interactable) Guard(button.onClick.Invoke);
                return;
            }
            foreach (var handler in go.components.OfType<IPointerClickHandler>().ToList())
                Guard(() => handler.OnPointerClick(new PointerEventData()));
        }

        /// <summary>A drag over the object: sets the pointer axes and sends OnMouseDrag.</summary>
        public static void Drag(GameObject go, float dx, float dy)
        {
            Input.axes["Mouse X"] = dx;
            Input.axes["Mouse Y"] = dy;
            Input.mousePosition += new Vector3(dx, dy, 0);
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnMouseDrag");
            Input.axes.Clear();
        }

        private static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy; }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); }
        }

        /// <summary>Calls the script's method of that name, if it has one, as Unity's messages do.</summary>
        internal static void Send(MonoBehaviour mb, string method, params object[] args)
        {
            var key = (mb.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length) Guard(() => m.Invoke(mb, args));
        }

        internal static IEnumerator Call(MonoBehaviour mb, string method)
        {
            Send(mb, method);
            yield break;
        }

        internal static Coroutine Schedule(MonoBehaviour owner, IEnumerator routine, float delay)
        {
            var c = new Coroutine { owner = owner, routine = routine, wakeAt = Time.time + delay };
            routines.Add(c);
            if (delay <= 0) Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { routines.Remove(c); return; }
            var wait = c.routine.Current as WaitForSeconds;
            c.wakeAt = Time.time + (wait != null ? wait.seconds - 0.0001f : FrameTime / 2);
        }

        private static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            foreach (var mb in go.components.OfType<MonoBehaviour>()) if (mb.awoken) Send(mb, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = go.transform.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else GameObject.roots.Remove(go);
        }
    }

    public static class Time
    {
        public static float deltaTime = Engine.FrameTime;
        /// <summary>
        /// Tick never reads this, so setting it changes neither time nor deltaTime, unlike Unity,
        /// which scales both.
        /// </summary>
        public static float timeScale = 1;
        public static float time;
        public static float realtimeSinceStartup;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, unlike Unity, which reports the real screen or window.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Portuguese, Spanish, Unknown }

    public static class Application
    {
        /// <summary>From the process culture (LANG), as the device language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "zh": return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        /// <summary>
        /// Gives only the axes that Engine.Drag sets for the length of one drag, and 0 otherwise,
        /// unlike Unity, which reads the input devices.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
    }

    /// <summary>Unity's ranges: an int max is exclusive, a float max inclusive.</summary>
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();
        public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }
}
