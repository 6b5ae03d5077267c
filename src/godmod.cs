/*
 * Debug command panel that edits the player's state directly. Most actions first check isGodmod,
 * true in the editor or when the build options enable it, then apply a change through a player
 * subsystem, call player.ins.setting.Set_Godmod and usually fire Refresher.UI so screens redraw.
 * The three multipliers turn a stored value into a factor through per-kind rates and read as 1
 * outside godmod. Several actions toggle: maximizing when everything is already at maximum resets
 * it instead.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using UnityEngine;

public class godmod : MonoBehaviour {
	public static godmod ins;

	public string GPGS_ID;
	public string GPGS_NICKNAME;

	#region Mult
	private float _time_mult = 0f, _speed_mult = 0f, _haste_mult = 0f;
	private float time_rate = 300f, speed_rate = 40f, haste_rate = 30f;
	#endregion Mult

	public GameObject ui_addon;
	public bool block_unity_ads;
	private void Awake() {
		if (ins != null) Destroy(this);
		else ins = this;
	}

	#region Bool
	public bool isGodmod {
		get {
			return Application.isEditor || Main.ins.BuildOptions.Godmod;
		}
	}
	#endregion Bool

	#region Mult
	public float time_mult {
		get {
			// Example: a stored 0.5 gives 1 + 0.5 * 300 = 151; the default 0 gives 1.
			return isGodmod ? 1f + _time_mult * time_rate : 1;
		}
		set {
			if (isGodmod) {
				_time_mult = value;
				player.ins.setting.Set_Godmod();
			}
			else _time_mult = 0;
		}
	}

	public float speed_mult {
		get {
			return isGodmod ? 1f + _speed_mult * speed_rate : 1;
		}
		set {
			if (isGodmod) {
				player.ins.setting.Set_Godmod();
				_speed_mult = value;
			}
			else _speed_mult = 0;
		}
	}

	public float haste_mult {
		get {
			return isGodmod ? 1f + _haste_mult * haste_rate : 1;
		}
		set {
			if (isGodmod) {
				player.ins.setting.Set_Godmod();
				_haste_mult = value;

				// Applies Time.timeScale right away from the getter, so a stored 1 gives scale 31;
				// the other two setters only change their stored value.
				Time.timeScale = haste_mult;
			}
			else _haste_mult = 0;
		}
	}
	#endregion Mult

	#region Ranks
	public void Set_Rank(int rank) {
		if (!isGodmod) return;
		player.ins.character.Godmod_Set_Rank(rank);
		player.ins.setting.Set_Godmod();
	}
	#endregion Ranks

	#region Level
	public void Set_AllLvMax() {
		if (!isGodmod) return;

		player.ins.character.Godmod_Set_Lv_Max();
		player.ins.character.Godmod_Rod_Max();

		// Walks as many turrets as the data settings list and indexes player.ins.turret in step,
		// so the player list must have at least that many entries.
		for (int i = 0, iend = data.ins.setting.turret.Count(); i < iend; i++) {
			player.ins.turret[i].Godmod_LvMax();
		}

		player.ins.pet.Godmod_Lv_Max();
		player.ins.place.Godmod_LvAll();
		player.ins.enhance.Godmod_AllMax();

		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}

	/// <summary>
	/// Same steps as Set_AllLvMax except that enhancements are left untouched.
	/// </summary>
	public void Set_BaseLvMax() {
		if (!isGodmod) return;

		player.ins.character.Godmod_Set_Lv_Max();
		player.ins.character.Godmod_Rod_Max();

		for (int i = 0, iend = data.ins.setting.turret.Count(); i < iend; i++) {
			player.ins.turret[i].Godmod_LvMax();
		}

		player.ins.pet.Godmod_Lv_Max();
		player.ins.place.Godmod_LvAll();

		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}

	public void Set_AllLvMax_Over() {
		if (!isGodmod) return;

		player.ins.character.Godmod_Set_Lv_Max();
		player.ins.character.Godmod_Rod_Max();

		for (int i = 0, iend = data.ins.setting.turret.Count(); i < iend; i++) {
			player.ins.turret[i].Godmod_LvMax();
		}

		player.ins.pet.Godmod_Lv_Max();
		player.ins.place.Godmod_LvAll();
		player.ins.enhance.Godmod_AllMax();

		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}
	#endregion Level

	#region Currency
	public void Add_Currency(data_currency_element currency) {
		if (!isGodmod) return;

		player_currency_element temp = player.ins.currency.Get_dic(currency.name);

		// Toggle: a full currency is spent by its current amount, anything else is raised to its
		// maximum.
		if (temp.isFull) temp.Use(temp.num);
		else temp.Godmod_GetMax();

		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}

	public void Add_Currency_Event() {
		if (!isGodmod) return;
		if (addon.ins.www.events == null) return;

		// Takes the currency of the first event that has one; if none does, e is null and nothing
		// changes.
		data_currency_element e = addon.ins.www.events.Where(events => events.currency != null).Select(events => events.currency).FirstOrDefault();

		if (e != null) {
			player_currency_element temp = player.ins.currency.Get_dic(((Object)e).name);

			if (temp.isFull) temp.Use(temp.num);
			else temp.Godmod_GetMax();

			player.ins.setting.Set_Godmod();
			Refresher.UI.Invoke();
		}
	}
	#endregion Currency

	#region Item
	public void Add_ItemRand() {
		if (!isGodmod) return;
		player.ins.inven.Godmod_ItemRand();
		player.ins.setting.Set_Godmod();
	}

	public void Remove_ItemAll() {
		if (!isGodmod) return;
		player.ins.inven.Godmod_RemoveAll();
		player.ins.setting.Set_Godmod();
	}
	#endregion Item

	#region Ads
	public void Admob_off() {
		if (!isGodmod) return;

		player.ins.setting.Set_RemoveAD();
		player.ins.setting.Set_Godmod();
	}

	public void Admon_on() {
		if (!isGodmod) return;

		addon.ins.admob.Show();
		player.ins.setting.Set_Godmod();
	}
	#endregion Ads

	#region Appearance
	public void Set_AllFish() {
		if (!isGodmod) return;
		player.ins.fish.Godmod_AllFish();
		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}

	public void Set_AllSkin() {
		if (!isGodmod) return;
		player.ins.skin.Godmod_AllSkin();
		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}
	#endregion Appearance

	#region Misc_Craft
	public void Set_AllCraft() {
		if (!isGodmod) return;

		player.ins.craft.Godmod_All();
		player.ins.setting.Set_Godmod();
		Refresher.UI.Invoke();
	}
	#endregion Misc_Craft

	#region Misc_etc
	public void Hide_AddonUI() {
		if (!isGodmod) return;

		ui_addon.SetActive(!ui_addon.activeSelf);
		player.ins.setting.Set_Godmod();
	}

	public void Fish_OnePunch() {
		if (!isGodmod) return;

		// Attacks for the whole remaining life_left, so one hit ends the fight.
		game.ins.Fight_Attack(game.ins.life_left, true);
		player.ins.setting.Set_Godmod();
	}

	public void Quest_Dond(data_quest_element quest) {
		if (!isGodmod) return;

		player.ins.quest.Godmod_TaskDone(quest);
		player.ins.setting.Set_Godmod();
	}

	public void Quest_All() {
		if (!isGodmod) return;

		player.ins.quest.Godmod_QuestAll();
		player.ins.setting.Set_Godmod();
	}

	public void Show_Ads() {
		if (!isGodmod) return;

		player.ins.setting.Set_Godmod();
		addon.ins.ads.Debug_Show();
	}

	public void Block_Unity_Ads_Clicked() {
		if (!isGodmod) return;

		player.ins.setting.Set_Godmod();
		block_unity_ads = !block_unity_ads;
	}

	public void Reset_Data() {
		// No godmod check here; the reset runs only after the player agrees in the warning dialog.
		ui.ins.warning.Add("Reset?", "agree", "cancel", () => {
			player.ins.Reset();
		});
	}
	#endregion Misc_etc

	#region Misc_Talent
	public void Craft_Full() {
		if (!isGodmod) return;
		player.ins.setting.Set_Godmod();

		data_place_element place_e = player.ins.ship.place_now;
		// Stops quietly when the ship has no current place, the place has no craft, or no craft
		// element matches.
		if (place_e != null && player.ins.place.Get_dic(place_e).craft != null) {
			player_craft_element craft_e = player.ins.craft.Get_element(player.ins.place.Get_dic(place_e).craft);
			if (craft_e != null) {
				craft_e.Godmod_Full();
				Refresher.UI.Invoke();
			}
		}
	}
	#endregion Misc_Talent

	#region Misc_Mastery
	public void Mastery_Max() {
		if (!isGodmod) return;

		player.ins.setting.Set_Godmod();

		var keys = data.ins.mastery.dic.Keys;

		// Toggle: unless every mastery already equals its data level count, all are set to that
		// count; otherwise all go to 0. With level counts 5 and 5, a player at 5 and 3 becomes 5
		// and 5, and pressing again gives 0 and 0.
		if (!is_mastery_max()) {
			foreach (var key in keys) {
				player.ins.mastery.dic[key] = (ObscuredInt)data.ins.mastery.dic[key].levels.Length;
			}
		} else {
			foreach (var key in keys) {
				player.ins.mastery.dic[key] = 0;
			}
		}
		
		Refresher.UI.Invoke();
	}

	private bool is_mastery_max() {
		var keys = data.ins.mastery.dic.Keys;
		foreach (var key in keys) {
			// Indexes the player dictionary with every data key, so each data key is expected to
			// exist there.
			if (player.ins.mastery.dic[key] != data.ins.mastery.dic[key].levels.Length) {
				return false;
			}
		}

		return true;
	}
	#endregion Misc_Mastery

	#region Misc_Relic
	public void Relic_Max() {
		if (!isGodmod) return;

		player.ins.setting.Set_Godmod();
		
		// Same toggle as Mastery_Max: all relics go to max unless each already reports isLvMax, in
		// which case all reset. An empty list counts as maxed.
		if (!is_relic_max()) {
			foreach (var relic in player.ins.relic.list) {
				relic.godmod_set_max_level();
			}
		} else {
			foreach (var relic in player.ins.relic.list) {
				relic.godmod_reset_level();
			}
		}

		Refresher.UI.Invoke();
	}

	private bool is_relic_max() {
		foreach (var i in player.ins.relic.list) {
			if (!i.isLvMax) return false;
		}

		return true;
	}
	#endregion Misc_Relic

	#region Misc_MapChargeTime
	public bool show_map_charge_time {
		get; private set;
	}

	public void Toggle_Show_Map_Charge_Time() {
		// Only flips a flag for other code to read, with no godmod check and no Set_Godmod mark.
		show_map_charge_time = !show_map_charge_time;
	}
	#endregion Misc_MapChargeTime

	#region Reset
	public void reset_player_pref() {
		// Wipes every PlayerPrefs key with no godmod check or confirmation.
		PlayerPrefs.DeleteAll();
	}
	#endregion Reset
}
