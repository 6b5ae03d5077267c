/*
 * Drives one mole hole. Play shows a mole of a given type through the animator for two seconds,
 * and Click or Stop lowers it early. isShown tracks the run coroutine reference, which Stop and
 * stopGameplayCoroutine clear. isPlaying stays true until Anim_isPlaying_false or OnDisable clears
 * it, so the spawner does not pick the cell again until then.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class prefab_place_special_001_cell : MonoBehaviour {
    public Animator myAnim;
    [HideInInspector]public ObscuredInt type;

    public void Play(int type) {
        // A cell that is already playing ignores Play, keeping its current type.
        if (!this.isPlaying) {
            this.isPlaying = true;
            this.type = type;

            this.playCoroutine = StartCoroutine(IE_Play());
        }
    }

    Coroutine playCoroutine;

    IEnumerator IE_Play() {
        this.myAnim.SetInteger("type", this.type);
        this.myAnim.SetBool("active", true);
        sound.ins.Play_Sfx("sfx_pop_neg");

        // The mole stays up for two seconds of scaled frame time.
        float time = 2;
        while (time > 0) {
            time -= Time.deltaTime;
            yield return null;
        }

        this.myAnim.SetBool("active", false);
        yield break;
    }

    public void Click() {
        // Hitting type 0 plays the fail sound and particle 2; every other type plays the success
        // sound and particle 1.
        if (this.type == 0) {
            sound.ins.Play_Sfx("sfx_fx_fail");
            anim.ins.particle.Play(this.transform.position + Vector3.back * 0.1f, 2);
        }
        else {
            sound.ins.Play_Sfx("sfx_pop_pos");
            anim.ins.particle.Play(this.transform.position + Vector3.back * 0.1f, 1);
        }
        this.Stop();
    }

    public void Stop() {
        this.myAnim.SetBool("active", false);
        this.stopGameplayCoroutine();
    }

    [HideInInspector] public bool isPlaying {
        get; private set;
    }

    /// <summary>
    /// True while the mole can be hit: from Play until it is hit or stopped.
    /// </summary>
    public bool isShown {
        get { return this.playCoroutine != null; }
    }

    public void Anim_isPlaying_false() {
        this.isPlaying = false;
        this.stopGameplayCoroutine();
    }

    /// <summary>
    /// Hidden mid-round, the cell loses its run and its hide clip, so it is freed here.
    /// </summary>
    private void OnDisable() {
        this.Anim_isPlaying_false();
    }

    void stopGameplayCoroutine() {
        if (this.playCoroutine != null) {
            StopCoroutine(this.playCoroutine);
            this.playCoroutine = null;
        }
    }
}
