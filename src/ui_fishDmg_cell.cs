/*
 * Shows one floating damage number. Play moves the cell to the start point, writes the formatted
 * amount (wrapped in a yellow tag for a critical hit) and restarts IE_Play. IE_Play pulses the
 * animator, drifts the cell for the parent's time and then returns the cell to the parent's pool.
 * The motion settings come from the nearest ui_fishDmg parent.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ui_fishDmg_cell : MonoBehaviour {

    ui_fishDmg _myParent = null;

    /// <summary>
    /// The parent is looked up on first use and then cached, so the search runs once per cell.
    /// </summary>
    ui_fishDmg myParent {
        get {
            if (_myParent == null) {
                _myParent = GetComponentInParent<ui_fishDmg>();
            }
            return _myParent;
        }
    }

    public Candlelight.UI.HyperText text_dmg;
    public Animator myAnim;
    IEnumerator cor = null;

    public void Play(double dmg, Vector3 pos_start, bool isCrit) {

        transform.position = pos_start;

        if (!isCrit) {
            text_dmg.text = stringFormat.bigNum_toString(dmg);
        } else {
            text_dmg.text = string.Format("<yellow>{0}</yellow>", stringFormat.bigNum_toString(dmg));
        }

        // A reused cell restarts its motion here instead of running two loops at once.
        if (cor != null) {
            StopCoroutine(cor);
        }
        cor = IE_Play();
        StartCoroutine(cor);
    }

    IEnumerator IE_Play() {
        // The vertical step is power_ver plus a random value between power_ver_min and
        // power_ver_max. The horizontal step is random in ±power_hor. Both are drawn once per play
        // and added on every frame.
        float chy = myParent.power_ver + Random.Range(myParent.power_ver_min, myParent.power_ver_max);
        float chz = Random.Range(-myParent.power_hor, myParent.power_hor);
        float cha = myParent.time;

        myAnim.SetBool("activated", true);

        yield return new WaitForSeconds(.4f);

        myAnim.SetBool("activated", false);

        // cha counts down by frame time, so the drift lasts about myParent.time seconds after the
        // 0.4 s animator pulse.
        while (cha > 0f) {

            transform.position += new Vector3(chz, chy, 0f);

            yield return null;

            cha -= Time.deltaTime;
        }

        myParent.Set_using_to_pool(this);

        yield break;
    }
}
