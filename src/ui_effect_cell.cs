/*
 * Animates one pooled icon. Play sets the sprite and restarts the flight coroutine, which pops the
 * icon to a random point near the start, pauses, flies it to the target and then gives the cell
 * back to ui.ins.effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_effect_cell : MonoBehaviour
{
    public Image myImg;
    public Animator myAnim;

    IEnumerator cor;

    public void Play(Sprite icon, Vector3 pos_start, Vector3 pos_end)
    {
        myImg.sprite = icon;

        Play(pos_start, pos_end);
    }

    void Play(Vector3 pos_start, Vector3 pos_end)
    {
        // Stopping the held coroutine first keeps a replayed cell from running two flights at
        // once.
        if (cor != null) { StopCoroutine(cor); }
        cor = IE_Play(pos_start, pos_end);
        StartCoroutine(cor);
    }

    IEnumerator IE_Play(Vector3 pos_start, Vector3 pos_end)
    {
        Vector3 pos_middle = pos_start;
        transform.position = pos_middle;
        myAnim.SetBool("activated", true);

        yield return new WaitForSeconds(Random.Range(0f, 0.3f));
        sound.ins.Play_Sfx("sfx_pop_pos");
        pos_middle += randomInCircle;
        while (Vector3.Magnitude(pos_middle - transform.position) > 0.01f)
        {
            // Each frame covers Time.deltaTime * 8 of the remaining gap, about 13 percent at 60
            // frames per second, until the icon is within 0.01.
            transform.position = Vector3.Lerp(transform.position, pos_middle, Time.deltaTime * 8);
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);
        sound.ins.Play_Sfx("sfx_swing_high");

        pos_middle = pos_end;
        while (Vector3.Magnitude(pos_middle - transform.position) > 0.01f)
        {
            transform.position = Vector3.Lerp(transform.position, pos_middle, Time.deltaTime * 8);
            yield return null;
        }

        myAnim.SetBool("activated", false);

        yield return new WaitForSeconds(0.3f);
        // Giving the cell back is the last step; the manager then hides the cell or destroys it.
        ui.ins.effect.Set_using_to_pool(this);
    }

    Vector3 randomInCircle { get { Vector2 random = Random.insideUnitCircle; return new Vector3(random.x, random.y, 0); } }
}
