/*
 * Acts as a scene-wide UI hub that holds panel references and gives static helpers that pass item,
 * skin, relic, currency and fish-damage effects to those panels through the singleton ins. The
 * static helpers need ins assigned, which happens in Awake, before they are called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui : MonoBehaviour
{
    public static ui ins;

    [Header("[ Ref ]")]
    public Animator myAnim;

    public ui_global_tab tab_bottom;

    public ui_center center;

    public ui_win window;

    public ui_popup popup;
    public ui_alert alert;

    public ui_effect effect;
    public ui_fishDmg fishDmg;

    public ui_loading loading;

    public ui_warning warning;

    public ui_gdpr gdpr;

    void Awake()
    {
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            // Destroy(this) removes only this component and not its GameObject, and because
            // destruction is deferred, the SetBool below still runs on the duplicate.
            Destroy(this);
        }

        // The "loaded" flag stays false until Initialized sets it.
        myAnim.SetBool("loaded", false);
    }

    public void Initialized()
    {
        // Sets "loaded" to true and resets "started" to false, so the Animator leaves its loading
        // state.
        myAnim.SetBool("loaded", true);
        myAnim.SetBool("started", false);
    }

    public static void Effect(data_item_element item, Vector3 pos_start, bool isWorldPos)
    {
        ins.effect.Play(item, pos_start, isWorldPos);
    }

    public static void Effect(data_skin_element skin, Vector3 pos_start, bool isWorldPos)
    {
        ins.effect.Play(skin, pos_start, isWorldPos);
    }

    public static void Effect(data_relic_element relic, int num, Vector3 pos_start, bool isWorldPos)
    {
        ins.effect.Play(relic, num, pos_start, isWorldPos);
    }

    public static void Effect(data_currency_element currency, double num, Vector3 pos_start, bool isWorldPos)
    {
        ins.effect.Play(currency, num, pos_start, isWorldPos);
    }

    public static void FishDmg(double dmg, bool isCrit)
    {
        ins.fishDmg.Play(dmg, isCrit);
    }
}
