/*
 * Shows an NPC speech bubble that keeps popping in with a random line for the player's current
 * rank, holds it, then shrinks it away. The line list comes from npc, indexed by rank, and is
 * cached until the rank changes. OnEnable starts the loop coroutine, which scales parent_dialogue
 * from zero up to one and back again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_npc : MonoBehaviour {
    public data_npc_element npc;
    private int rank_now;
    private List<string> _dialogues;
    private List<string> dialogues {
        get {
            // The list is fetched again whenever the rank differs from the cached one, so a rank
            // change shows up in the next line picked.
            if (_dialogues == null || rank_now != (int)player.ins.character.rank) {
                _dialogues = npc[(int)player.ins.character.rank];
                rank_now = (int)player.ins.character.rank;
            }
            return _dialogues;
        }
    }

    public Transform parent_dialogue;
    public Text text_dialogue;

    private IEnumerator cor;
    // Switching the object off (the ship leaving its place) stops the loop; it starts again on each switch-on.
    private void OnEnable() {
        cor = IE_dialogue();
        StartCoroutine(cor);
    }

    IEnumerator IE_dialogue() {
        // The bubble starts hidden, so nothing shows during the first three-second wait.
        parent_dialogue.localScale = Vector3.zero;
        while (true) {
            yield return new WaitForSeconds(3f);

            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Count-1, and the list needs at least one entry.
            text_dialogue.text = this.dialogues[UnityEngine.Random.Range(0, this.dialogues.Count)].get_language();

            float scale_now = 0;
            while (scale_now < 1) {
                // Lerping by deltaTime*10 eases the scale in: at 60 fps the factor is about 0.167,
                // so the scale goes 0, 0.167, 0.31 and so on. Lerp alone only approaches 1, so the
                // 0.999 snap is what ends the loop.
                scale_now = Mathf.Clamp01(Mathf.Lerp(scale_now, 1, Time.deltaTime * 10));
                if (scale_now > 0.999f) {
                    scale_now = 1;
                }
                this.parent_dialogue.localScale = Vector3.one * scale_now;

                yield return null;
            }
            yield return new WaitForSeconds(6f);

            while (scale_now > 0) {
                // This shrink mirrors the grow, and the 0.001 snap to zero ends it.
                scale_now = Mathf.Clamp01(Mathf.Lerp(scale_now, 0, Time.deltaTime * 10));
                if (scale_now < 0.001f) {
                    scale_now = 0;
                }
                this.parent_dialogue.localScale = Vector3.one * scale_now;

                yield return null;
            }
        }
    }
}
