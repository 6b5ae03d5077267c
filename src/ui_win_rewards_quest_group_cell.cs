/*
 * Draws one pooled quest entry inside an opened group and opens that quest's popup on click. The
 * quest's status picks the name text, button state, line and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_quest_group_cell : SimplePool_element<data_quest_element>
{
    public Text ui_quest_name;
    public Button button;

    public Image img_line;

    public Image img_doing;
    public Image img_done;

    public override void Instantiate()
    {
        // Hidden masks the name as "???" and disables the button. Doing and Completed both show
        // the line and the doing icon, and Done swaps in the done icon. Any other status value
        // changes nothing, so the cell keeps what earlier Data set.
        switch (this.Data.currentStatus)
        {
            case data_quest_element.Status.Hidden:
                this.ui_quest_name.text = "???";
                this.button.interactable = false;

                this.img_line.gameObject.SetActive(false);

                this.img_doing.gameObject.SetActive(false);
                this.img_done.gameObject.SetActive(false);
                break;

            case data_quest_element.Status.Doing:
                this.ui_quest_name.text = this.Data.name.get_language();
                this.button.interactable = true;

                this.img_line.gameObject.SetActive(true);

                this.img_doing.gameObject.SetActive(true);
                this.img_done.gameObject.SetActive(false);
                break;

            case data_quest_element.Status.Completed:
                this.ui_quest_name.text = this.Data.name.get_language();
                this.button.interactable = true;

                this.img_line.gameObject.SetActive(true);

                this.img_doing.gameObject.SetActive(true);
                this.img_done.gameObject.SetActive(false);
                break;

            case data_quest_element.Status.Done:
                this.ui_quest_name.text = this.Data.name.get_language();
                this.button.interactable = true;

                this.img_line.gameObject.SetActive(true);

                this.img_doing.gameObject.SetActive(false);
                this.img_done.gameObject.SetActive(true);
                break;
        }
    }

    public void OnClick_quest()
    {
        // Passes the quest with ui_popup.State.none to the shared popup manager.
        ui.ins.popup.Add_Quest(Data, ui_popup.State.none);
    }
}
