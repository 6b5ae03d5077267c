/*
 * Coroutine that tracks progress in infinite fish mode while the game stays in fight state. Each
 * frame it raises rate_now and lv_now until their life targets reach at least the fish's remaining
 * life. lv_now is what data_fish_infinite_element.check_reward compares against.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class game_fish_infinite : MonoBehaviour {
	public const double LV_MULT = 1.0007;
	public int rate_now;
	public double life_target_rate_before;
	public double life_target_rate;
	public int lv_now;
	public double life_target_lv;
	IEnumerator cor;
	/// <summary>
	/// Stops any running instance first, so only one coroutine updates these fields.
	/// </summary>
	public void Play()
	{
		if(cor != null)
		{
			StopCoroutine (cor);
			cor = null;
		}
		cor = IE_Play ();
		StartCoroutine (cor);
	}
	IEnumerator IE_Play()
	{
		rate_now = 0;
		life_target_rate = 1;
		lv_now = 0;
		life_target_lv = 1;
		while(game.ins.state_now == game.state.fight)
		{
			// Rate steps feed rate_now * 10 to the life curve, so rate 1 uses level 10.
			// life_target_rate_before keeps the threshold just passed.
			while(life_target_rate < game.ins.life_left)
			{
				++rate_now; 
				life_target_rate_before = life_target_rate;
				life_target_rate = data.ins.setting.Get_fish_life_base (rate_now * 10) * game.ins.fish.fish.time;
			}
			while(life_target_lv < game.ins.life_left)
			{
				++lv_now;
				life_target_lv = data.ins.setting.Get_fish_life_base (lv_now) * game.ins.fish.fish.time;
			}
			yield return null;
		}
		cor = null;
	}
}
