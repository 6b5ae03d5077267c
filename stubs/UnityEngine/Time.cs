// Stand-in for the Unity engine: Time, simulated; only Engine advances it (a fixed step per frame).
namespace UnityEngine
{
    public static class Time
    {
        internal static double _time, _unscaledTime;
        internal static float _deltaTime = Engine.Step;
        internal static int _frame;

        public static float timeScale = 1f;
        public static float deltaTime => _deltaTime;
        public static float time => (float)_time;
        public static float realtimeSinceStartup => (float)_unscaledTime;
    }
}
