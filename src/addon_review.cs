using UnityEngine;

/// <summary>
/// Asks for a store review after a catch, once per run, until the player has agreed to review.
/// </summary>
public class addon_review : MonoBehaviour
{
    private bool asked = false;

    public void Show()
    {
        if (asked || player.ins.setting.reviewed)
        {
            return;
        }
        asked = true;
        // Agreeing marks the save as reviewed and opens the store page.
        ui.ins.warning.Add("warning_review", "agree", "cancel", () => player.ins.setting.Set_Reviewed());
    }
}
