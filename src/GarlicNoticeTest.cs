using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class GarlicNoticeTest : MonoBehaviour {
	/// <summary>
	/// Test button that fetches notices, which then mails any unclaimed gifts.
	/// </summary>
	public void Get_Notice()
	{
		addon.ins.ralvaren.notice.Connect();
	}
}
