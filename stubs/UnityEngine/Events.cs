// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// Listeners in call order; a duplicate AddListener adds a second call.
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { if (call != null) calls.Add(call); }
        /// Removes every call equal to this one (same target and method), as Unity does.
        public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c.Equals(call));
        public void RemoveAllListeners() => calls.Clear();
        /// Runs over a snapshot, so listeners may add or remove listeners meanwhile; a listener
        /// of a destroyed object is skipped, as in Unity.
        public void Invoke()
        {
            foreach (var c in calls.ToArray())
                if (!(c.Target is Object o) || o != null) c();
        }
    }
}
