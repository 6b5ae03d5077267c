/*
 * Describes a seasonal event as a ScriptableObject with a date window, a quest, a currency, a
 * tutorial and a skin price. Its prefabs are loaded from Resources by the asset's name. Its skins
 * are found by scanning the global skin list.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class data_events_element : ScriptableObject{
	public string	discription;
	public bool		prevent_load;
	public MonthDatePair date_start;
	public MonthDatePair date_end;

	public data_quest_element	quest;
	public data_currency_element	currency;
	public ObscuredDouble skin_price=2000;
	List<data_skin_element> _skins;
	public data_tutorial_element tutorial;
	public GameObject prefab_button{
		get{
			return Resources.Load(string.Format("Prefab/events/button/{0}",name), typeof(GameObject)) as GameObject;
		}
	}
	public GameObject prefab_ui{
		get{
			return Resources.Load(string.Format("Prefab/events/ui/{0}",name), typeof(GameObject)) as GameObject;
		}
	}
	public string name_withoutPrefix{
		get{
			// Removes every "events_" occurrence from the asset name, so "events_halloween"
			// becomes "halloween".
			return this.name.Replace("events_", string.Empty);
		}
	}

	public List<data_skin_element> skins{
		get{
			// Clearing the field first means the list is rebuilt from data.ins.skin on every read,
			// ordered by skin type.
			_skins=null;
			if(_skins==null || _skins.Count <=0){
				_skins=data.ins.skin.list.Where(skin=>skin.events==this).OrderBy(skin=>skin.type).ToList();
			}
			return _skins;
		}
	}
	/// <summary>
	/// Both bounds are built in the year of the given date; the start bound counts as inside the
	/// window and the end bound as outside.
	/// </summary>
	public bool isOn(DateTime date){
		if(this.date_start.Get_DateTime(date.Year)
			<= date &&
			this.date_end.Get_DateTime(date.Year)
			> date
		){
			return true;
		}
		return false;
	}
}
