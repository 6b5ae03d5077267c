// Stand-in for the Unity engine: Component (the part of a GameObject; lifecycle hooks used by the engine).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _go;
        internal bool _awoken;

        public GameObject gameObject => _go;
        public Transform transform => _go?.transform;
        internal override string GetName() => _go != null ? _go.name : base.GetName();
        internal override void SetName(string value) { if (_go != null) _go.name = value; else base.SetName(value); }

        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponents<T>() => _go.Find<T>(false, false, true);
        public T GetComponentInChildren<T>() => GameObject.First(_go.Find<T>(true, false, false));
        public T GetComponentInChildren<T>(bool includeInactive) => GameObject.First(_go.Find<T>(true, false, includeInactive));
        public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.Find<T>(true, false, includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();
        public void BroadcastMessage(string methodName) => _go.BroadcastMessage(methodName);

        /// The object became active in the hierarchy (Awake once, then OnEnable for enabled behaviours).
        internal virtual void Activate() => _awoken = true;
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
