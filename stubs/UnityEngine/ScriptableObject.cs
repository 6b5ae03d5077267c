// Stand-in for the Unity engine: ScriptableObject (a data asset; Instantiate makes a memberwise copy).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
