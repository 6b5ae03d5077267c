// Stand-in for the Unity engine: Component (the part of a GameObject; lifecycle hooks used by the engine).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;
        internal bool _awoken;

        public GameObject gameObject => _go;
        public Transform transform => _go?.transform;
        public string tag { get => _go.tag; set => _go.tag = value; }
        public bool CompareTag(string t) => _go.CompareTag(t);
        internal override string GetName() => _go != null ? _go.name : base.GetName();
        internal override void SetName(string value) { if (_go != null) _go.name = value; else base.SetName(value); }

        public T GetComponent<T>() => _go.GetComponent<T>();
        public Component GetComponent(Type type) => _go.GetComponent(type);
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => _go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => _go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => _go.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName) => _go.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object parameter) => _go.BroadcastMessage(methodName, parameter);

        /// The object became active in the hierarchy (Awake once, then OnEnable for enabled behaviours).
        internal virtual void Activate() => _awoken = true;
        /// The object became inactive.
        internal virtual void Deactivate() { }

        internal virtual void DestroyNow()
        {
            if (_destroyed) return;
            Deactivate();
            if (this is MonoBehaviour mb && _awoken) Engine.Send(mb, "OnDestroy");
            _go?._components.Remove(this);
            _destroyed = true;
        }
    }
}
