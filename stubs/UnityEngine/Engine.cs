// Stand-in for the Unity engine: the player loop. Not a Unity type: the host and the tests drive frames through it.
// A frame: destroys requested between frames, Start (for behaviours enabled before this frame), Update, Invoke calls
// and coroutines, animators (their states' behaviours and clip ends), LateUpdate, then end of frame (WaitForEndOfFrame,
// Destroy). Time advances by Step * Time.timeScale.
// Messages (Awake, OnEnable, Start, ...) are found by reflection, private ones too; an exception thrown by one is
// printed and the frame goes on. Engine.Prefab(name) makes a GameObject that is not in the scene (no messages, not in
// AllGameObjects), for assets that stand in for prefabs: Instantiate it to use it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Object> _pendingDestroy = new List<Object>();
        internal static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> _updaters = new List<MonoBehaviour>();
        internal static readonly List<Animator> _animators = new List<Animator>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, double at)> _invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        /// Runs frames until that much scaled game time has passed (with timeScale 0: seconds / Step frames).
        public static void Run(float seconds)
        {
            double done = 0;
            while (done < seconds - 1e-6)
            {
                done += Time.timeScale > 0 ? Step * Time.timeScale : Step;
                Frame();
            }
        }

        public static void Frame()
        {
            FlushDestroy();
            Time._frame++;
            Time._deltaTime = Step * Time.timeScale;
            Time._time += Time._deltaTime;
            Time._unscaledTime += Step;

            var starts = _pendingStart.ToArray();
            _pendingStart.Clear();
            foreach (var mb in starts)
            {
                if (mb._destroyed || mb._started || !mb._onEnableSent) continue;
                mb._started = true;
                if (Find(mb.GetType(), "Update") != null || Find(mb.GetType(), "LateUpdate") != null) _updaters.Add(mb);
                Send(mb, "Start");
            }

            foreach (var mb in _updaters.ToArray()) if (!mb._destroyed && mb._onEnableSent) Send(mb, "Update");

            foreach (var inv in _invokes.ToArray())
            {
                if (inv.at > Time._time + 1e-5) continue;
                _invokes.Remove(inv);
                if (!inv.mb._destroyed) CallByName(inv.mb, inv.method);
            }
            foreach (var c in _coroutines.ToArray())
            {
                if (c._owner._destroyed || !c._owner.gameObject._aih) { c.Stop(); continue; }
                bool ready;
                try { ready = c.Ready(); }
                catch (Exception e) { c.Stop(); Debug.LogException(e); continue; }
                if (ready) c.Resume();
            }
            foreach (var a in _animators.ToArray())
            {
                try { if (!a._destroyed && a._onEnableSent) a.Tick(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            foreach (var mb in _updaters.ToArray()) if (!mb._destroyed && mb._onEnableSent) Send(mb, "LateUpdate");

            foreach (var c in _coroutines.ToArray()) if (c._endOfFrame && !c._done) c.Resume();
            FlushDestroy();
            _coroutines.RemoveAll(c => c._done);
            _updaters.RemoveAll(mb => mb._destroyed);
            _animators.RemoveAll(a => a._destroyed);
        }

        public static void Quit() => Broadcast("OnApplicationQuit", null);

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", new object[] { paused });

        /// Destroys every scene object at once (OnDisable/OnDestroy are sent), drops coroutines, Invokes, pressed keys and the held mouse, resets Time and signs out.
        public static void Reset()
        {
            // OnDisable/OnDestroy may make objects of their own: those go too.
            for (int pass = 0; pass < 5 && AllGameObjects().Length > 0; pass++)
                foreach (var go in AllGameObjects())
                    if (!go._destroyed && go.transform._parent == null) Object.DestroyImmediate(go);
            _pendingDestroy.Clear();
            _pendingStart.Clear();
            _updaters.Clear();
            _animators.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            Input._pressed.Clear();
            Input.HoldMouse(null);
            Time._time = Time._unscaledTime = 0;
            Time._frame = 0;
            Time.timeScale = 1f;
            Time._deltaTime = Step;
            Social.Reset();
        }

        /// Every live GameObject in the scene, inactive ones too, in creation order.
        public static GameObject[] AllGameObjects() => _objects.FindAll(go => go.InScene()).ToArray();

        public static GameObject Prefab(string name) => new GameObject(name, true, false);

        static void Broadcast(string message, object[] args)
        {
            foreach (var go in AllGameObjects())
                foreach (var c in go._components.ToArray())
                    if (c is MonoBehaviour mb && !mb._destroyed) Send(mb, message, args);
        }

        static void FlushDestroy()
        {
            while (_pendingDestroy.Count > 0)
            {
                var list = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (var o in list) Object.DestroyImmediate(o);
            }
        }

        internal static void Send(MonoBehaviour mb, string message, object[] args = null)
        {
            var m = Find(mb.GetType(), message);
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, args) is IEnumerator e && message == "Start") mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// A message method declared below MonoBehaviour (OnApplicationPause takes a bool, the others nothing).
        static MethodInfo Find(Type type, string message)
        {
            if (_messages.TryGetValue((type, message), out var found)) return found;
            var want = message == "OnApplicationPause" ? new[] { typeof(bool) } : Type.EmptyTypes;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, want, null);
            return _messages[(type, message)] = found;
        }

        /// SendMessage and Invoke: the named method with no parameter, private ones and base classes' too.
        internal static void CallByName(MonoBehaviour mb, string method)
        {
            MethodInfo m = null;
            for (var t = mb.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
