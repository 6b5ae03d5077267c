// Stand-in for the Unity engine: Animator (records parameters and the current state; no clips play).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// With no controller to follow, a trigger also makes its name the current state.
        public void SetTrigger(string name) { parameters[name] = true; state = name; }
        public void Play(string stateName) => state = stateName;
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        internal AnimatorStateInfo(string name) { this.name = name; }
        /// Every state lasts one second, since no clips exist.
        public float length => 1f;
        public bool IsName(string n) => n == name || n == "Base Layer." + name;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
