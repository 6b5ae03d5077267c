/*
 * Keeps the portal place's buttons, difficulty text and door animation in step with the player's
 * dimension state, redrawing on each UI refresh event while enabled. While the portal is locked,
 * both buttons are disabled and the door is off. Once unlocked, both buttons work and the door
 * follows dimension_door_active. A portal click on a closed door asks for confirmation before
 * open_portal runs, and on an open door enters at once.
 */
using UnityEngine;
using UnityEngine.UI;


public class prefab_place_special_portal : MonoBehaviour
{
    public ui_button button_portal;
    public ui_button button_npc;

    public Animator animator;
    public Text text_difficulty;

    public Text text_max;

	void OnEnable ()
    {
        Refresher.UI.AddListener(Refresh_UI);

        // Draws once on enable so the state is correct before any refresh event arrives.
        Refresh_UI();
    }

	void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        if (player.ins.dimension.portal_unlocked)  // if unlocked
        {
            unblock_button();

            if (!player.ins.dimension.dimension_door_active)
            {
                deactivate_door();
            }
            else
            {
                activate_door();
            }
        }
        else
        {
            block_button();

            deactivate_door();
        }
    }

    void deactivate_door()
    {
        text_difficulty.gameObject.SetActive(false);
        text_max.gameObject.SetActive(false);
        // The Animator's "isOn" bool switches the door's look on or off.
        animator.SetBool("isOn", false);
    }

    void activate_door()
    {
        text_difficulty.gameObject.SetActive(true);

        // Difficulty 8 also shows the max label; any other value hides it.
        if (player.ins.dimension.current_dimension_difficulty == 8)
        {
            text_max.gameObject.SetActive(true);
        }
        else
        {
            text_max.gameObject.SetActive(false);
        }

        text_difficulty.text = player.ins.dimension.current_dimension_difficulty.ToString();
        animator.SetBool("isOn", true);
    }

    void block_button()
    {
        button_portal.interactable = false;
        button_npc.interactable = false;
    }

    void unblock_button()
    {
        button_portal.interactable = true;
        button_npc.interactable = true;
    }

    public void OnClick_Alex()
    {
        ui.ins.window.Open("win_parallel");
    }

    public void OnClick_portal()
    {
        // A click does nothing while the portal is locked.
        if (player.ins.dimension.portal_unlocked)
        {
            if (!player.ins.dimension.dimension_door_active)
            {
                // open_portal runs only if the player picks continue in the warning.
                ui.ins.warning.Add(
                    "warning_dimension_open",
                    "continue",
                    "cancel",
                    player.ins.dimension.open_portal
                    );

                Refresher.UI.Invoke();
            }
            else
            {
                player.ins.dimension.enter_portal();
            }
        }
    }

}
