/*
 * One quest cell. It shows the NPC icon (the default NPC's when the quest has none), a done mark
 * when the reward can be claimed, and a progress bar. The bar is filled from Get_task_Finish_rate
 * and hidden when the quest has neither a task nor a reward place. A click queues the quest popup.
 * Clicks before the first Refresh are ignored.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ui_quest_cell : MonoBehaviour {

    public GameObject obj_progress;
    public GameObject obj_done;
    public Image img_npc;
    public Image img_progress;

    data_quest_element quest;

    public void Refresh(data_quest_element quest) {
        this.quest = quest;

        if(quest.info_npc != null) {
            img_npc.sprite = quest.info_npc.icon_small;
        } else {
            img_npc.sprite = data.ins.npc.Get_Default.icon_small;
        }

        obj_done.SetActive(player.ins.quest.Get_Can_Reward(quest));

        if (!quest.task.isExist && quest.reward_place == null) {
            obj_progress.SetActive(false);
        } else {
            obj_progress.SetActive(true);
            img_progress.fillAmount = player.ins.quest.Get_task_Finish_rate(quest);
        }
    }

    public void OnClick() {

        if (quest == null) {
            return;
        }

        ui.ins.popup.Add_Quest(quest);
    }


}
