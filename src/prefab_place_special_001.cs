/*
 * Runs a whack-a-mole minigame for "place_special_001". button_start needs a ready charge, then
 * runs IE_Play. IE_Play builds a schedule of spawn turns, pauses alerts and balloons, counts in,
 * and shows moles in free cells as time reaches each turn. button_cell adds the hit mole's score
 * during the round. Once total_play_time passes, IE_Play stops the cells, uses the charge, pays
 * mastery scaled by craft level, unpauses, saves and shows an interstitial ad. Refresh_Sec updates
 * the idle display only when no round is playing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_special_001 : MonoBehaviour {
    /// <summary>
    /// 시간, 두더지 타입
    /// </summary>
    class Keymap {
        public int turn;
        public int type;

        public Keymap(int turn, int type) {
            this.turn = turn;
            this.type = type;
        }
    }

    /// <summary>
    /// num is how many moles of this type spawn per round; score is added on each hit, and a
    /// negative score lowers the total.
    /// </summary>
    [System.Serializable]public struct mole_type {
        public ObscuredInt num;
        public ObscuredInt score;
    }

    private player_place_element _myplace;
    public player_place_element myPlace {
        get {
            if (this._myplace == null)
            {
                this._myplace = player.ins.place.dic["place_special_001"];
            }
            return this._myplace;
        }
    }
    public prefab_place_special_001_cell[] cells;
    public prefab_place_special_001_time timer_text;
    public Candlelight.UI.HyperText text_score;

    /// <summary>
    /// Anti-cheat obscured types keep these values encoded in memory.
    /// </summary>
    private ObscuredBool playing;
    private ObscuredFloat play_time_count;
    private ObscuredFloat play_turn_max;
    private ObscuredInt play_score;

    //keymap
    public mole_type[] mole_types;
    public ObscuredInt total_turns;
    public ObscuredFloat total_play_time;

    IEnumerator IE_Play() {
        this.playing = true;
        // Alerts and balloons stay paused until the round ends; OnDisable also unpauses both and
        // ends the round if the object is hidden mid-round.
        ui.ins.alert.pause = true;
        game.ins.balloon.pause = true;

        List<Keymap> keymaps = this.Get_Keymap();
        this.play_time_count = 0;
        // The last keymap's turn becomes the turn count, so the moles' num values must add up to
        // at least one.
        this.play_turn_max = (float)keymaps.Last().turn;
        this.play_score = 0;

        this.timer_text.Set_timer_text(true, (int)total_play_time);
        this.text_score.text = "ready".get_language();
        yield return new WaitForSeconds(1f);
        this.text_score.text = "start".get_language();
        sound.ins.Play_Sfx("sfx_fx_bell");
        yield return new WaitForSeconds(1f);

        sound.ins.Play_Channel("special_001", "bgm_special", true, sound.group_type.bgm);

        this.text_score.text = "0";
        // Seconds per turn: 30 s of play over a last turn of 15 gives 2 s, so a mole at turn 6
        // appears at 12 s and the last one near the end.
        float turn_term = (float)this.total_play_time / (float)this.play_turn_max;
        while (true) {
            yield return null;

            this.play_time_count += Time.deltaTime;
            this.timer_text.Set_timer_text(true, (int)((float)this.total_play_time - (float)this.play_time_count));

            // At most one mole appears per frame. A keymap that comes due while every cell is busy
            // is dropped.
            if (keymaps.Count > 0 && keymaps[0].turn * turn_term <= this.play_time_count) {
                List<prefab_place_special_001_cell> cell_notPlaying = cells.Where(s => !s.isPlaying).ToList();
                if (cell_notPlaying.Count > 0) {
                    int i = UnityEngine.Random.Range(0, cell_notPlaying.Count);
                    cell_notPlaying[i].Play(keymaps[0].type);
                }
                keymaps.RemoveAt(0);
            }
            if ((float)this.play_time_count > (float)this.total_play_time) {
                // After time runs out there is a one-second pause before the cells and music stop.
                yield return new WaitForSeconds(1f);

                prefab_place_special_001_cell[] _cell = cells;
                foreach (prefab_place_special_001_cell c in _cell) {
                    c.Stop();
                }
                sound.ins.Stop_Channel("special_001");

                // The charge is used only when the round finishes.
                this.myPlace.Use_charge();
                this.text_score.text = "finish".get_language();
                sound.ins.Play_Sfx("sfx_fx_event");
                yield return new WaitForSeconds(3f);
                this.text_score.text = "score".get_language() + " : " + this.play_score.ToString();
                player.ins.record.Add_num("record_place_special_001");

                // The play score is cast to int, then scaled by 1 + craft_lv × mult, as the other
                // special places do.
                double value = (int)this.play_score * (1f + this.myPlace.craft_lv * (this.myPlace.craft as data_craft_element_special).mult);
                ui.ins.alert.pause = false;
                ui.ins.alert.alert("alert_currency_get", false, data.ins.currecny.mastery.toStringFormat(value));
                player.ins.currency.mastery.Add(value, this.text_score.transform.position);
                Refresher.UI.Invoke();

                yield return new WaitForSeconds(2f);
                this.playing = false;
                game.ins.balloon.pause = false;

                player.ins.Save();
                this.Refresh_Sec();
                addon.ins.admob_interstitial.ShowInterstitial();
                yield break;
            }
        }
    }
    List<Keymap> Get_Keymap() {
        List<Keymap> key_maps = new List<Keymap>();

        int len = this.mole_types.Length;
        for (int i = 0; i < len; i++) {
            for (int j = 0; j < this.mole_types[i].num; j++) {
                // Each mole gets a random turn in [0, total_turns), and several moles may share a
                // turn.
                key_maps.Add(new Keymap(Random.Range(0, (int)this.total_turns), i));
            }
        }

        key_maps = key_maps.OrderBy(s => s.turn).ToList();
        int len2 = key_maps.Count;
        // The turns are shifted so the earliest becomes zero: 3, 5, 9 become 0, 2, 6. The first
        // mole then appears as play starts.
        int add = key_maps[0].turn;
        for (int i = 0; i < len2; i++) {
            key_maps[i].turn -= add;
        }
        return key_maps;
    }

    private void OnEnable() {
        Refresher.Sec.AddListener(Refresh_Sec);
        Refresh_Sec();
    }
    private void OnDisable() {
        sound.ins.Stop_Channel("special_001");
        Refresher.Sec.RemoveListener(Refresh_Sec);
        ui.ins.alert.pause = false;
        game.ins.balloon.pause = false;
        this.playing = false;
    }
    void Refresh_Sec() {
        // During a round, IE_Play drives the score and timer text.
        if (this.playing) return;

        int time = this.myPlace.charge_time_left;
        if (time > 0) {
            this.text_score.text = "waiting".get_language();
        }
        else {
            this.text_score.text = string.Empty;
        }
        this.timer_text.Set_timer_text(this.playing, time);
    }

    public void button_start() {
        if (this.playing) return;
        if (!this.myPlace.charge_isReady) return;

        StartCoroutine(this.IE_Play());
    }

    public void button_help() {
        if (this.playing) return;
        ui.ins.popup.Add_tutorial("tutorial_special_001");
    }

    public void button_cell(int no) {
        if (!this.playing) return;
        // A hit counts only while the cell's run coroutine reference is held.
        if (!this.cells[no].isShown) return;

        this.play_score += this.mole_types[this.cells[no].type].score;
        // Floors the total at zero, so hitting a negative mole at 0 leaves it at 0.
        this.play_score = Mathf.Max(0, this.play_score);

        this.text_score.text = this.play_score.ToString();
        this.cells[no].Click();
    }
}
