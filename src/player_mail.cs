/*
 * Holds the player's mail rewards, rebuilt from and written back to the player JSON "mail" array
 * on Refresher's Load and Save events. Use grants a mail's reward through the currency store,
 * removes it and refreshes the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class player_mail : MonoBehaviour {
	/* variant */
	public List<player_mail_element> list = new List<player_mail_element> ();

	/* mono */
	void Awake () {
		Refresher.Save.AddListener (this.Save);
		Refresher.Load.AddListener (this.Load);
	}

	/* method */
	//json data load
	private void Load () {
		this.list = new List<player_mail_element> ();
		
		if (player.ins.json ["mail"] != null) {
			for (int i = 0, i_max = player.ins.json ["mail"].Count; i < i_max; i++) {
				this.list.Add (new player_mail_element (player.ins.json ["mail"] [i]));
			}
		}
	}

	//json data save
	private void Save () {
		int list_count = this.list.Count;

		// Replacing the array first lets an empty list save as an empty array, dropping stale
		// entries.
		player.ins.json ["mail"] =  new SimpleJSON_Ex.JSONArray ();
			
		if (list_count > 0) {
			for (int i = 0; i < list_count; i++) {
				player.ins.json ["mail"].Add (list [i].toJson ());
			}
		}
	}

	//add 
	public void Add (CurNumPair reward, string text) {
		this.list.Add (new player_mail_element (reward, text, DateTime.Today));
	}

	//Use method
	public void Use (player_mail_element element, Vector3? effect_pos, bool isWorldPos = false) {
		//checker
		{
			// Mail not in the list is ignored, so one already claimed can't pay out twice.
			if (this.list.Contains (element) == false) return;
		}
		
		//overflow 
		{
			// Full currency aborts before payment, leaving the mail to claim later.
			if (player.ins.currency.Get_dic (element.reward.currency.name).isFull) {
				ui.ins.alert.alert ("alert_addon_iap_full", true);
				return;
			}
		}
		
		//task 
		{
			player.ins.currency.Add_Mail (element.reward, effect_pos, isWorldPos, stringFormat.get_language ("mail_overflow"));
			this.list.Remove (element);
			Refresher.UI.Invoke ();
		}
	}
}
