// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke, print). Messages are sent by Engine.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        /// Runs the body to its first yield now; fails (null) on an inactive or destroyed object, as in Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (_destroyed || _go == null || !_go._aih)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine._coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine._coroutines) if (c._owner == this && c._routine == routine) c.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine._owner == this) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine._coroutines) if (c._owner == this) c.Stop();
        }

        /// Calls the named method after the delay in scaled game time.
        public void Invoke(string methodName, float time) => Engine._invokes.Add((this, methodName, Time._time + time));

        public static void print(object message) => Debug.Log(message);

        internal override void Deactivate()
        {
            base.Deactivate();
            StopAllCoroutines();
        }
    }
}
