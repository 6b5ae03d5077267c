/*
 * Cloud save window: Refresh shows the obj_taptap objects when Main.ins.BuildOptions.China_Build
 * is set and the obj_notTaptap objects otherwise. The two buttons hand off to the ralvaren save
 * and load warnings.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_daerisave : ui_win_base {

    public Button save_button;
    public Button load_button;

	public GameObject[] obj_taptap;
	public GameObject[] obj_notTaptap;

	void OnEnable()
	{
		Refresher.UI.AddListener(Refresh);
		Refresh();
	}
	void OnDisable()
	{
		Refresher.UI.RemoveListener(Refresh);
	}
	void Refresh()
	{
		bool is_taptap = Main.ins.BuildOptions.China_Build;
		foreach (var obj in obj_taptap)
		{
			obj.SetActive(is_taptap);
		}
		foreach (var obj in obj_notTaptap)
		{
			obj.SetActive(!is_taptap);
		}
	}

    public void cloud_load_clicked()
    {
        // Loads using the player's own social id.
        addon.ins.ralvaren.Cloud_Load_Warn(addon.ins.social.id);
    }
    public void cloud_save_clicked()
    {
        addon.ins.ralvaren.Cloud_Save_Warn();
    }

}
