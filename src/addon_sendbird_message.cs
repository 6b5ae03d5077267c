/// <summary>
/// Carries one chat message: its sender id, sender nickname and text, all set together.
/// </summary>
public struct addon_sendbird_message{
	public string id;
	public string nickname;
	public string text;
	public addon_sendbird_message(string id,string nickname, string text){
		this.text=text;
		this.id=id;
		this.nickname=nickname;
	}
}
