/*
 * Button handlers for a GDPR consent panel: one records acceptance, the other opens policy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_gdpr : MonoBehaviour
{
    public void OnClick_Accept()
    {
        addon.ins.eu_gdpr.accepted = true;
    }
    public void OnClick_Policy()
    {
        UIWarningC4.C4NOP("https://policy.example/privacy_eu.txt");
    }
}
