// Stand-in for the Unity engine: the things a coroutine yields. What a yielded object waits for:
// null: one frame; WaitForSeconds: scaled game time; WaitForEndOfFrame: the end of the frame; a Coroutine or a nested
// IEnumerator: until it finishes; WaitUntil and WWW: while keepWaiting, polled once a frame; anything else: one frame.
// Every wait lasts a frame at least.
using System;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitUntil
    {
        readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
        internal bool keepWaiting => !_predicate();
    }
}
