/*
 * Queues popups and shows them one at a time, newest first. Each Add method wraps an Open call in
 * an action, appends it and restarts a coroutine. Once the player is loaded, the coroutine hides
 * every popup, invokes the newest action and waits until Next removes it. Next pops the shown
 * entry and releases the wait; when no coroutine is running it only hides everything. When the
 * list empties, all popups close and isPlaying turns false.
 */
using System;
using UnityEngine;
public class ui_popup : MonoBehaviour {
    public ui_popup_fish fish;
    public ui_popup_skin skin;
    public ui_popup_lv lv;
    public ui_popup_rank rank;
    public ui_popup_tutorial tutorial;
    public ui_popup_quest quest;
    public ui_popup_journal journal;
    public ui_popup_preview preview;
    public enum State {
        none = 0,
        isNew = 1,
        isUp = 2,
    }

    public ui_popup_legend legend;
    public ui_popup_parallel parallel;
    public ui_popup_infinite infinite;

    /// <summary>
    /// Pending popup openers; the last entry is the one shown or about to be shown.
    /// </summary>
    public System.Collections.Generic.List<Action> list = new System.Collections.Generic.List<Action>();
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Null actions are dropped. Because playback restarts, a popup added while another is open
    /// takes its place on screen, and the displaced one stays queued and reopens after Next.
    /// </summary>
    private void Add(Action action_open) {
        if (action_open == null) {
            return;
        }

        list.Add(action_open);
        Play();
    }
    public void Add_lv(int lv) {
        this.Add(() => this.lv.Open(lv));
    }
    public void Add_Rank(int target_rank) {
        this.Add(() => this.rank.Open(target_rank));
    }
    public void Add_Skin(data_skin_element skin, ui_popup_skin.State state) {
        this.Add(() => this.skin.Open(skin, state));
    }
    public void Add_Previes(data_skin_element skin) {

        this.Add(() => this.preview.Open(skin));
    }
    public void Add_Fish(data_fish_element fish, ui_popup.State isNew, int lv) {
        this.Add(
            () => this.fish.Open(fish, isNew, lv)
        )
        ;
    }

    public void Add_legend(double amber_num, Vector3 effect_pos) {
        this.Add(() => legend.Open(amber_num, effect_pos));
    }

    public void Add_parallel(int difficulty) {
        this.Add(() => parallel.Open(difficulty));
    }
    /// <summary>
    /// Journal-type quests open the journal popup; all other quests use the quest popup.
    /// </summary>
    public void Add_Quest(data_quest_element quest, ui_popup.State state = ui_popup.State.none) {
        if (quest.info_type == data_quest.Type.journal) {
            this.Add(() => this.journal.Open(quest, state));
        }
        else {
            this.Add(() => this.quest.Open(quest, state));
        }
    }
    /// <summary>
    /// Appends directly instead of going through Add, and skips only null or empty codes.
    /// </summary>
    public void Add_tutorial(string code) {
        if (string.IsNullOrEmpty(code))
            return;

        this.list.Add(() => this.tutorial.Open(code));
        Play();
    }
    public void Add_Rankup_Tutorial(int rank_reached) {
        this.list.Add(() => this.tutorial.Open_Rank_Reached(rank_reached));
        Play();
    }
    public void Add_infinite(int lv_origin, int lv_target) {
        
        this.Add(() => this.infinite.Open(lv_origin, lv_target));
       
    }

    private bool next = false;
    System.Collections.IEnumerator coroutine;
    private System.Collections.IEnumerator IE_Play() {
        while (!player.isLoaded)
            yield return null;
        yield return null;
        this.isPlaying = true;
        while (true) {
            var count = this.list.Count;
            if (count <= 0) {
                this.CloseAll();
                this.isPlaying = false;
                this.coroutine = null;
                break;
            }
            else {
                this.CloseAll();
                next = false;
                // Invokes the last entry, so with A and then B queued, B shows first and A follows
                // after Next.
                this.list[count - 1].Invoke();

                // The flag is cleared before the popup opens, so only a Next call made after that
                // point releases this wait.
                while (!next) {
                    yield return null;
                }

            }
        }
        yield break;
    }

    /// <summary>
    /// Stopping the old coroutine before starting a new one keeps a single loop working through the
    /// list.
    /// </summary>
    private void Play() {
        if (this.coroutine != null)
            StopCoroutine(this.coroutine);
        this.coroutine = this.IE_Play();
        StartCoroutine(this.coroutine);
    }


    /// <summary>
    /// Without a call here the coroutine keeps waiting on the shown popup and the queue doesn't
    /// advance.
    /// </summary>
    public void Next() {
        if (this.coroutine != null) {
            var count = this.list.Count;
            if (count > 0) {
                this.list.RemoveAt(count - 1);
            }
            next = true;
        }
        else {
            CloseAll();
        }

    }



    // 다 끈다.
    private void CloseAll() {
        this.fish.gameObject.SetActive(false);
        this.skin.gameObject.SetActive(false);
        this.lv.gameObject.SetActive(false);
        this.rank.gameObject.SetActive(false);
        this.tutorial.gameObject.SetActive(false);
        this.quest.gameObject.SetActive(false);
        this.journal.gameObject.SetActive(false);
        this.preview.gameObject.SetActive(false);
        this.parallel.gameObject.SetActive(false);
        this.legend.gameObject.SetActive(false);
        this.infinite.gameObject.SetActive(false);
    }
}
