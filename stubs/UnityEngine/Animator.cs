// Stand-in for the Unity engine: Animator (records parameters and the current state; no clips play, but the states
// the scene gives it run their behaviours and fire the animation event at their clip's end).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float state_time;
        /// Not Unity: the states of the controller asset that do more than hold a name, as the scene sets them.
        public List<AnimatorState> states = new List<AnimatorState>();

        /// A change of a bool enters the state that waits for that value.
        public void SetBool(string name, bool value)
        {
            bool changed = (parameters.TryGetValue(name, out var v) && v is bool b && b) != value;
            parameters[name] = value;
            if (changed) Enter(states.Find(s => s.when_bool == name && s.value == value)?.name);
        }
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// A change of an int (0 until set) enters the state that waits for that value.
        public void SetInteger(string name, int value)
        {
            bool changed = (parameters.TryGetValue(name, out var v) && v is int i ? i : 0) != value;
            parameters[name] = value;
            if (changed) Enter(states.Find(s => s.when_int == name && s.int_value == value)?.name);
        }
        /// With no controller to follow, a trigger also makes its name the current state.
        public void SetTrigger(string name) { parameters[name] = true; Enter(name); }
        public void Play(string stateName) => Enter(stateName);
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        /// On becoming active the controller starts in its default state.
        internal override void Activate()
        {
            base.Activate();
            if (!Engine._animators.Contains(this)) Engine._animators.Add(this);
            Enter(states.Find(s => s.is_default)?.name);
        }

        void Enter(string name)
        {
            if (name == null) return;
            state = name;
            state_time = 0;
            var s = states.Find(x => x.name == name);
            if (s != null) foreach (var b in s.behaviours) b.OnStateEnter(this, new AnimatorStateInfo(name), 0);
        }

        /// Not Unity: one frame of the controller, after Update: the state's behaviours, then at the end of its clip the
        /// animation event and the state it leads to.
        internal void Tick()
        {
            var s = states.Find(x => x.name == state);
            if (s == null) return;
            foreach (var b in s.behaviours) b.OnStateUpdate(this, new AnimatorStateInfo(state), 0);
            float length = new AnimatorStateInfo(state).length;
            // A behaviour may have moved on to another state; a clip that ended waits for the next entry.
            if (s.name != state || state_time >= length) return;
            state_time += Time.deltaTime * speed;
            if (state_time < length) return;
            if (s.clip_end_event != null) gameObject.SendMessage(s.clip_end_event);
            Enter(s.next);
        }
    }

    /// Not Unity: a state of a controller asset; a trigger enters the state of its name.
    public class AnimatorState
    {
        public string name;
        /// Entered when the animator becomes active.
        public bool is_default;
        /// Entered when this bool parameter changes to value.
        public string when_bool;
        public bool value;
        /// Entered when this int parameter changes to int_value.
        public string when_int;
        public int int_value;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        /// The method an animation event at the clip's end calls by name on the animator's object.
        public string clip_end_event;
        /// The state the clip's end leads to, if any.
        public string next;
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
