/*
 * Holds a banned user's id and nickname and converts it to and from a JSON object with "id" and
 * "nickname" keys.
 */
using System;
using SimpleJSON_Ex;
[Serializable]
public class addon_sendbird_ban{
	public string id;//guid id  
	public string nickname;
	public addon_sendbird_ban(string id, string nickname){
		this.id = id;
		this.nickname=nickname;
	}
	public addon_sendbird_ban(JSONNode json){
		this.id =json["id"].Value;
		this.nickname=json["nickname"].Value;
	}
	public JSONNode toJson{
		get{
			JSONNode json=new JSONClass();
			json ["id"] = id;
			json ["nickname"] = nickname;
			return json;
		}
	}
}
