/*
 * Quest detail popup. While enabled, it rebuilds on each Refresher.UI event. It shows the title,
 * info and NPC image, then a task line if the quest has a task. A reward-place line appears only
 * after the task is finished. It also shows the reward list and a done button enabled by
 * Get_Can_Reward. Click_Finish advances the popup queue and finishes the quest, passing this
 * popup's position.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_popup_quest : MonoBehaviour {

    public Text text_title;
    public Text text_info;
    public Text text_reward;
    public Image img_npc;

    public Image icon_new;
    public Button button_done;

    public ui_popup_quest_option option_task;
    public ui_popup_quest_option option_place_reward;

    data_quest_element quest;
    ui_popup.State state;

    void OnEnable() {
        Refresher.UI.AddListener(Refresh_UI);
    }

    void OnDisable() {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Open(data_quest_element quest, ui_popup.State state) {

        // Open reads quest.name here, so it expects a non-null quest. The null check in Refresh_UI
        // only covers refreshes before any Open.
        MyDebug.print(quest.name);

        gameObject.SetActive(true);

        this.quest = quest;
        this.state = state;

        Refresh_UI();

        UIWarningC4.C4full();
    }

    void Refresh_UI() {

        if (quest == null) {
            return;
        }

        icon_new.gameObject.SetActive(state == ui_popup.State.isNew);

        text_title.text = stringFormat.get_language(quest.name);
        text_info.text = stringFormat.get_language("info_" + quest.name);
        img_npc.sprite = quest.info_npc.icon_big;

        var task_done = player.ins.quest.Get_task_Finished(quest);

        // The task line is hidden when the quest has no task. Otherwise it shows the task text
        // with the player's current count and the task's place for the shortcut.
        option_task.gameObject.SetActive(quest.task.isExist);
        if (quest.task.isExist) {
            var player_at_target_dimension = quest.task.player_in_target_dimension;
            option_task.Refresh(quest.task.Get_Language(player.ins.quest.Get_task_num(quest)), task_done, quest.task.place, player_at_target_dimension);
        }

        var has_reward_place = quest.reward_place != null;

        // The reward-place line appears only when the quest has a reward place and its task is
        // finished.
        var active_reward_place = has_reward_place && task_done;
        option_place_reward.gameObject.SetActive(active_reward_place);
        if (active_reward_place) {

            var player_at_target_dimension = quest.player_in_target_dimension;
            var reward_place_info = string.Format("{0} : {1} {2}", stringFormat.get_language("arrive"), stringFormat.get_quad("map_" + quest.reward_place.type.ToString()), stringFormat.get_language(quest.reward_place.name));
            // The destination counts as parallel only when the reward dimension is Parallel and
            // the difficulty is nonzero.
            var reward_place_parallel_dimension = quest.reward_dimension_difficulty != 0 && quest.reward_dimension == Dimension_Type.Parallel;
            // A portal icon is added when the player is in the other dimension or the destination
            // is parallel. For a parallel destination, the difficulty follows the icon, as in "…
            // <quad class="map_special_portal">3".
            if (!player_at_target_dimension || reward_place_parallel_dimension) {
                reward_place_info += " <quad class=\"map_special_portal\">";
            }
            if (reward_place_parallel_dimension) {
                reward_place_info += quest.reward_dimension_difficulty.ToString();
            }

            // This line counts as done while the player is at the quest's reward place.
            option_place_reward.Refresh(reward_place_info, player.ins.quest.Player_At_Quest_Reward_Place(quest), quest.reward_place, player_at_target_dimension);
        }

        List<string> infos = new List<string>();
        // Each reward becomes its currency quad and amount. The rewards are joined with two
        // spaces, and with no rewards the whole line is hidden.
        foreach (var reward in quest.reward) {
            infos.Add(string.Format("{0} {1}", reward.currency.quad, reward.num));
        }

        if (infos.Count > 0) {
            text_reward.gameObject.SetActive(true);
            text_reward.text = string.Format("{0} : {1}", stringFormat.get_language("reward"), string.Join("  ", infos.ToArray()));
        } else {
            text_reward.gameObject.SetActive(false);
        }

        button_done.interactable = player.ins.quest.Get_Can_Reward(quest);
    }

    public void Click_Finish() {
        ui.ins.popup.Next();
        player.ins.quest.Finish_Quest(quest, transform.position);
    }

    public void Click_Godmod() {
        godmod.ins.Quest_Dond(quest);
    }
}
