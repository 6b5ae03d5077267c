/*
 * Shows one record's name, level, progress numbers, next reward and progress bar. The claim button
 * is enabled from the record's Can_reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_record_cell : MonoBehaviour
{
    public Text text_todo;
    public Text text_reward;
    public ui_button button_reward;

    public Image bar_numRate;

    player_record_element record;

    public void Refresh(player_record_element record)
    {
        this.record = record;

        // A negative need value marks the top level: the row then shows only the count, with "Max"
        // as the reward.
        int need_value = (int) record.element.reward_need_now((int)record.rank);

        if(need_value >= 0)
        {
            // The shown level is rank + 1, so rank 0 reads as level 1.
            text_todo.text = string.Format("{0} <leafgreen><size=10>等级.{1}</size></leafgreen> ({2} / {3})", record.element.name.get_language(), (int)record.rank + 1, ((int)record.num).bigNum_toString(), (need_value).bigNum_toString());
            CurNumPair reward = record.element.reward_now((int)record.rank);
            text_reward.text = reward.toStringFormat(true);
        }
        else
        {
            text_todo.text = string.Format("{0} ({1})", record.element.name.get_language(),((int)record.num).bigNum_toString());
            text_reward.text = "Max";
        }
        this.bar_numRate.fillAmount = record.Get_reward_progress;

        button_reward.interactable = record.Can_reward;
    }

    /// <summary>
    /// Uses the record stored by the last Refresh and passes the button position.
    /// </summary>
    public void Add_Reward()
    {
        record.Add_reward(button_reward.transform.position);
    }
}
