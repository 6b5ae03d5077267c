/*
 * Draws one pooled row of a quest-group list and handles its two buttons. Everything comes from
 * the pooled Data: the title, one status-dependent block (a claimable reward, a plain or green
 * progress count, or nothing), and the open or closed marker. That marker compares Data with the
 * window singleton's selected group. Claiming a reward finishes the group, redraws the row, then
 * fires the global UI refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_quest_group : SimplePool_element<data_quest_group_element>
{
    public Text text_title;
    public Text text_progress;
    public ui_button button_reward;
    public Image img_reward;
    public Text text_reward;
    public Image img_isOpened;
    public Image img_isClosed;
    public Transform quest_cells_parent;

    public CanvasGroup canvas_group;

    /// <summary>
    /// The pool calls this when the row receives its Data. Refresh_Manual runs the same redraw for
    /// callers outside the pool.
    /// </summary>
    public override void Instantiate()
    {
        Refresh_Quest_Group(this.Data);
    }

    public void Refresh_Manual()
    {
        Refresh_Quest_Group(this.Data);
    }

    /// <summary>
    /// Only Completed shows the reward button. Doing and Done hide it and show a count such as "( 3
    /// / 5 )", and Done wraps that count in the green tag. Any other status hides the button and
    /// leaves text_progress as it was.
    /// </summary>
    private void Refresh_Quest_Group(data_quest_group_element quest_group)
    {
        text_title.text = quest_group.name.get_language();

        if (quest_group.currentStatus == data_quest_group_element.Status.Completed)
        {
            button_reward.gameObject.SetActive(true);
            button_reward.interactable = true;
            img_reward.sprite = quest_group.quest_group_reward.currency.icon;
            text_reward.text = quest_group.quest_group_reward.toStringFormat(false);
            text_progress.gameObject.SetActive(false);
        }
        else if (quest_group.currentStatus == data_quest_group_element.Status.Doing)
        {
            button_reward.gameObject.SetActive(false);

            text_progress.gameObject.SetActive(true);
            text_progress.text = string.Format("( {0} / {1} )", quest_group.completed_child_quest_count, quest_group.total_child_quest_count);
        }
        else if(quest_group.currentStatus == data_quest_group_element.Status.Done)
        {
            button_reward.gameObject.SetActive(false);

            text_progress.gameObject.SetActive(true);
            text_progress.text = string.Format("<green>( {0} / {1} )</green>", quest_group.completed_child_quest_count, quest_group.total_child_quest_count);
        }
        else
        {
            button_reward.gameObject.SetActive(false);
        }

        // The row is open when its group is the window's selected group.
        bool isOpen = ui_win_rewards_quest.ins.group_selected == this.Data;

        img_isOpened.gameObject.SetActive(isOpen);
        img_isClosed.gameObject.SetActive(!isOpen);
    }

    /// <summary>
    /// The group is finished before the redraw, so the redraw sees its new status; the global
    /// refresh then updates the other views.
    /// </summary>
    public void OnClick_GroupReward()
    {
        player.ins.quest_group.Finish_Quest_Group(Data, button_reward.transform.position);
        this.Refresh_Manual();

        Refresher.UI.Invoke();
    }

    public void OnClick_ShowQuest()
    {
        ui_win_rewards_quest.ins.Open_group(this);
    }
}
