// Stand-in for the Unity engine: Behaviour (enabled, with OnEnable/OnDisable on toggle).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;
        internal bool _onEnableSent;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_go == null || !_go._aih || _destroyed) return;
                if (value) Enable(); else Disable();
            }
        }

        internal override void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                if (this is MonoBehaviour mb) Engine.Send(mb, "Awake");
            }
            if (_enabled && _go._aih && !_destroyed) Enable();
        }

        internal override void Deactivate() => Disable();

        void Enable()
        {
            if (_onEnableSent) return;
            _onEnableSent = true;
            if (this is MonoBehaviour mb)
            {
                Engine.Send(mb, "OnEnable");
                if (!mb._started) Engine._pendingStart.Add(mb);
            }
        }

        void Disable()
        {
            if (!_onEnableSent) return;
            _onEnableSent = false;
            if (this is MonoBehaviour mb) Engine.Send(mb, "OnDisable");
        }
    }
}
