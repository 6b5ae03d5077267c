// Stand-in for the Unity engine: Coroutine, a running IEnumerator on a MonoBehaviour, resumed by Engine each frame.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal bool _done;
        internal bool _endOfFrame;
        object _wait;
        Coroutine _waiter;      // the coroutine that yielded this one: it goes on as soon as this one ends
        double _until;
        int _readyFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _routine = routine; }

        internal void Stop() => _done = true;

        /// Whether the yield it waits on is over (checked in the coroutine step of a frame).
        internal bool Ready()
        {
            if (_done || _endOfFrame || Time._frame < _readyFrame) return false;
            switch (_wait)
            {
                case WaitForSeconds _: return Time._time >= _until - 1e-5;
                case Coroutine c: return c._done;
                case WaitUntil u: return !u.keepWaiting;
                case WWW w: return !w.keepWaiting;
                default: return true;
            }
        }

        /// Runs the body to its next yield and records what it waits on.
        internal void Resume()
        {
            if (_done) return;
            _endOfFrame = false;
            bool more;
            try { more = _routine.MoveNext(); }
            catch (Exception e) { _done = true; Debug.LogException(e); return; }
            if (!more)
            {
                _done = true;
                if (_waiter != null && !_waiter._done) _waiter.Resume();
                return;
            }
            _wait = _routine.Current;
            _readyFrame = Time._frame + 1;
            if (_wait is WaitForSeconds w) _until = Time._time + w._seconds;
            else if (_wait is WaitForEndOfFrame) _endOfFrame = true;
            else if (_wait is IEnumerator nested) _wait = _owner.StartCoroutine(nested);
            if (_wait is Coroutine c) c._waiter = this;
        }
    }
}
