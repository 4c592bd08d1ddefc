// Stand-in for the Unity engine's player loop: scenes, frames, messages by name, coroutines, invokes,
// pointer messages and the movement of rigid bodies. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        public const float FrameTime = 0.02f;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLevel;
        static GameObject pressed, hovered;

        /// <summary>Called with each exception a script throws; the frame goes on, as in the engine.</summary>
        public static Action<Exception> OnScriptException = e => Debug.Log("Exception: " + e);

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Drops every object and loads the scene at once, as a player starting.</summary>
        public static void Start(string scene)
        {
            foreach (var go in AllObjects().ToList()) MarkDestroyed(go);
            roots.Clear(); kept.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pressed = hovered = null;
            Input.Reset();
            Time.time = 0;
            pendingLevel = scene;
            LoadPending();
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }

        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.destroyed) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        public static void RunFrames(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        /// <summary>
        /// FixedUpdate, OnEnable, OnDisable and OnDestroy are never sent, OnGUI runs once per frame
        /// rather than once per GUI event, and rigid bodies move after LateUpdate, whereas Unity
        /// steps physics before Update.
        /// </summary>
        public static void Frame()
        {
            StartPending();
            MouseMessages();
            StartPending();
            foreach (var b in Behaviours()) if (b.isActiveAndEnabled && b.started && !b.destroyed) Call(b, "Update");
            foreach (var co in coroutines.ToList())
                if (!co.done && Time.time + 1e-5f >= co.resumeAt) Step(co);
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToList())
                if (Time.time + 1e-5f >= inv.at)
                {
                    if (inv.repeat < 0) invokes.Remove(inv); else inv.at += inv.repeat;
                    if (!inv.owner.destroyed && inv.owner.isActiveAndEnabled) Call(inv.owner, inv.method);
                }
            foreach (var b in Behaviours()) if (b.isActiveAndEnabled && b.started && !b.destroyed) Call(b, "LateUpdate");
            foreach (var body in AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
                body.Move(FrameTime);
            foreach (var b in Behaviours()) if (b.isActiveAndEnabled && b.started && !b.destroyed) Call(b, "OnGUI");
            Time.time += FrameTime;
            Input.EndFrame();
            foreach (var o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            LoadPending();
        }

        // Awake when the object first stands active, Start before the first Update; repeated so
        // that objects activated by a Start start in the same frame.
        static void StartPending()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in Behaviours().Where(b => !b.awoken && !b.destroyed))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                    again = true;
                }
                foreach (var b in Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled && !b.destroyed))
                {
                    b.started = true;
                    Call(b, "Start");
                    again = true;
                }
            }
        }

        static void MouseMessages()
        {
            RaycastHit hit;
            // Only OnMouseExit, OnMouseDown and OnMouseUp are sent; Unity also sends OnMouseEnter,
            // OnMouseOver, OnMouseDrag and OnMouseUpAsButton.
            var over = Physics.Raycast(Camera.main == null ? new Ray() : Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.transform.gameObject : null;
            if (hovered != null && hovered != over) SendMessage(hovered, "OnMouseExit");
            hovered = over;
            if (Input.GetButtonDown("Fire1") && over != null) { pressed = over; SendMessage(over, "OnMouseDown"); }
            if (Input.GetButtonUp("Fire1") && pressed != null) { SendMessage(pressed, "OnMouseUp"); pressed = null; }
        }

        internal static void Step(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; OnScriptException(e); return; }
            // Any yield other than WaitForSeconds, a nested coroutine included, resumes on the
            // next frame; Unity waits for a yielded coroutine to finish.
            var wait = co.routine.Current as WaitForSeconds;
            // A wait resumes on a later frame, never the one it was asked in.
            co.resumeAt = Time.time + Math.Max(wait == null ? 0 : wait.seconds, 1e-3f);
        }

        /// <summary>Sends a message by name to every script on the object, as GameObject.SendMessage.</summary>
        public static void SendMessage(GameObject go, string message, params object[] args)
        {
            // A message that no script takes is dropped silently, where Unity's default
            // RequireReceiver option logs an error.
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
        }

        /// <summary>Sends a message by name to every active script, as the engine and the network library do with callbacks.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Behaviours()) if (!b.destroyed) Call(b, message, args);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                return methods[(type, name)] = m;
            }
        }

        internal static void Call(object target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            var full = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) full[i] = i < args.Length ? args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
            try
            {
                var result = m.Invoke(target, full);
                if (result is IEnumerator routine && target is MonoBehaviour b) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { OnScriptException(e.InnerException); }
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void LoadPending()
        {
            if (pendingLevel == null) return;
            var level = pendingLevel;
            pendingLevel = null;
            foreach (var t in roots.ToList())
                if (!kept.Contains(t.gameObject)) Remove(t.gameObject);
            Application.loadedLevelName = level;
            Action build;
            if (scenes.TryGetValue(level, out build)) build();
            else Debug.Log("Scene '" + level + "' is not in the build.");
        }
    }
}
