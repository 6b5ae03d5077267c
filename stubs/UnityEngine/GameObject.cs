// Stand-in for the Unity engine: GameObject (components, hierarchical activation, messages by name).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _aih;          // activeInHierarchy as last propagated to the components
        internal bool _isPrefab;     // a root that is not in the scene (Engine.Prefab)
        internal bool _building;     // a clone being assembled by Instantiate
        internal bool _destroying;
        readonly Transform _transform;

        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool isPrefab, bool building)
        {
            this.name = name;
            _isPrefab = isPrefab;
            _building = building;
            // Every object here gets a RectTransform; in Unity a new GameObject gets a plain
            // Transform.
            _transform = new RectTransform();
            Attach(_transform);
            Engine._objects.Add(this);
            _aih = ComputeActive();
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _aih;

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive here, where Unity throws a
            // MissingReferenceException.
            if (_activeSelf == value || _destroyed) return;
            _activeSelf = value;
            RefreshActive();
        }

        internal bool ComputeActive()
        {
            var p = _transform._parent;
            // The parent's chain as it stands, so a child switched on in its parent's OnEnable wakes at once, as in Unity.
            return _activeSelf && !_destroying && !_isPrefab && !_building && (p == null || p.gameObject.ComputeActive());
        }

        /// Brings this object and its subtree to their current active state, sending Awake/OnEnable/OnDisable.
        internal void RefreshActive()
        {
            if (_destroyed) return;
            bool now = ComputeActive();
            if (now != _aih)
            {
                _aih = now;
                foreach (var c in _components.ToArray())
                {
                    if (_aih != now) break;
                    if (now) c.Activate(); else c.Deactivate();
                }
            }
            foreach (var child in _transform._children.ToArray())
                if (child._parent == _transform) child.gameObject.RefreshActive();
        }

        /// In the scene: not under a prefab root.
        internal bool InScene()
        {
            for (var t = _transform; t != null; t = t._parent) if (t.gameObject._isPrefab) return false;
            return true;
        }

        /// Active by activeSelf alone (used by the searches, so prefabs can be searched too).
        internal bool ActiveChain()
        {
            for (var t = _transform; t != null; t = t._parent) if (!t.gameObject._activeSelf) return false;
            return true;
        }

        internal void Attach(Component c)
        {
            c._go = this;
            _components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); return null; }
            Attach(c);
            if (_aih) c.Activate();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() => Find<T>(true, false, false);
        public T GetComponentInParent<T>() => First(Find<T>(false, true, false));

        internal static T First<T>(T[] a) => a.Length > 0 ? a[0] : default;

        internal T[] Find<T>(bool children, bool parents, bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, children, parents, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool children, bool parents, bool includeInactive)
        {
            if (includeInactive || go.ActiveChain())
                foreach (var c in go._components) if (c is T t) list.Add(t);
            if (children)
                foreach (var child in go._transform._children) Collect(child.gameObject, list, true, false, includeInactive);
            if (parents && go._transform._parent != null)
                Collect(go._transform._parent.gameObject, list, false, true, includeInactive);
        }

        /// The named method without parameters, on every MonoBehaviour of this object.
        internal void SendMessage(string methodName)
        {
            foreach (var c in _components.ToArray())
                if (c is MonoBehaviour mb) Engine.CallByName(mb, methodName);
        }

        /// SendMessage on this object and every active descendant.
        internal void BroadcastMessage(string methodName)
        {
            if (!_aih) return;
            SendMessage(methodName);
            foreach (var child in _transform._children.ToArray()) child.gameObject.BroadcastMessage(methodName);
        }

        internal void DestroyNow()
        {
            if (_destroyed) return;
            _destroying = true;
            RefreshActive();
            var parent = _transform._parent;
            DestroyTree();
            if (parent != null) parent._children.Remove(_transform);
            _transform._parent = null;
        }

        void DestroyTree()
        {
            foreach (var child in _transform._children.ToArray()) child.gameObject.DestroyTree();
            foreach (var c in _components.ToArray()) c.DestroyNow();
            _destroyed = true;
            Engine._objects.Remove(this);
        }
    }
}
