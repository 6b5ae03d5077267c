/// <summary>
/// Declares the platform hooks for the Igaworks add-on; every method is an empty default that a
/// platform subclass overrides.
/// </summary>
public class addon_igaworks_base{
	public virtual void Awake(){}
	public virtual void Initialize(bool push_enabled){}
	public virtual void OnApplicationPause(bool pauseStatus){}
	public virtual void Set_PushState(bool push_enabled){}
	public virtual void Show_Popup(){}
}
