// Stand-in for the Unity engine: the things a coroutine yields. What a yielded object waits for:
// null: one frame; WaitForSeconds: scaled game time; WaitForEndOfFrame: the end of the frame; a Coroutine or a nested
// IEnumerator: until it finishes; a CustomYieldInstruction (WaitUntil, WaitWhile, WaitForSecondsRealtime) or any other
// object with a public bool keepWaiting property (WWW): while keepWaiting, polled once a frame; else an object with a
// public bool isDone property (AsyncOperation): until isDone; anything else: one frame. Every wait lasts a frame at least.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;
        public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
        public override bool keepWaiting => _predicate();
    }

    /// Unscaled simulated time from its creation.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double _until;
        public WaitForSecondsRealtime(float time) { _until = Time._unscaledTime + time; }
        public override bool keepWaiting => Time._unscaledTime < _until - 1e-5;
    }
}
