using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Charge gauge shown while the cast is charging, full when the charge reaches its cap
/// (charge_max, set by the pin).
/// </summary>
public class ui_center_charge : MonoBehaviour
{
    public GameObject panel;
    public Image img_gauge;

    void LateUpdate()
    {
        bool charging = game.ins.state_now == game.state.charge;
        panel.SetActive(charging);
        if (!charging) return;

        float max = game.ins.charge_max;
        img_gauge.fillAmount = max > 0f ? game.ins.charge_now / max : 1f;
    }
}
