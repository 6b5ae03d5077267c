/*
 * Flies a projectile from its parent's position to a target and plays an explosion, then puts it
 * back under the parent. Shot restarts the IE_Shot coroutine. The coroutine detaches the
 * projectile, lerps it over time_shot seconds, triggers exp, waits time_exp seconds and calls
 * Reload, which reattaches it at local zero with the idle trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class Projectile : MonoBehaviour {

    public Transform _parent { get; private set; }
    /// <summary>
    /// Caches transform.parent on first read. IE_Shot reads it before detaching, so Reload can
    /// still find the original parent after transform.parent is set to null.
    /// </summary>
    Transform parent {
        get {
            if (_parent == null) {
                _parent = this.transform.parent;
            } 
            return _parent;
        }
    }

    private Animator _animator;
    Animator animator {
        get {
            if (_animator == null) {
                _animator = this.GetComponent<Animator>();
            }
            return _animator;
        }
    }

    public float time_shot;
    public float time_exp;

    enum anim_trigger { idle, shot, exp }

    IEnumerator cor;

    public void Shot(Transform target) {
        // Stopping the running shot keeps two coroutines from moving the same transform at once.
        if (cor != null) {
            StopCoroutine(cor);
        }
        cor = IE_Shot(target);
        StartCoroutine(cor);
    }

    IEnumerator IE_Shot(Transform target) {

        Vector3 start_pos = parent.position;
        // The target's position is taken once, so a target that moves later is not followed.
        Vector3 target_pos = target.position;

        // With time_shot at or below zero the flight is skipped, so the projectile jumps straight
        // to the target and no division by zero happens.
        if (time_shot > 0) {
            // Resets the projectile to the parent's origin first, so an interrupted shot restarts
            // from the launch point.
            Reload();
            transform.parent = null;
            animator.SetTrigger(anim_trigger.shot.ToString());
            float progress = 0;
            while (progress < 1) {
                // For example, time_shot 0.5 at 60 fps adds about 0.033 per frame, so the flight
                // takes about 30 frames; the clamp below ends it exactly at the target.
                progress += Time.deltaTime / time_shot;
                if (progress > 1) progress = 1;
                transform.position = Vector3.Lerp(start_pos, target_pos, progress);
                yield return null;
            }
        }

        transform.position = target_pos;
        animator.SetTrigger(anim_trigger.exp.ToString());

        yield return new WaitForSeconds(time_exp);
        Reload();
    }

    void Reload() {
        this.transform.parent = parent;
        this.transform.localPosition = Vector3.zero;
        this.transform.localEulerAngles = Vector3.zero;
        animator.SetTrigger(anim_trigger.idle.ToString());
    }

}
