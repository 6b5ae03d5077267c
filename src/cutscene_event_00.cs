/*
 * Handles numbered cutscene events: event_01 triggers the player's sleep-to-idle animation.
 * event_10 waits one second, logging at each half second, then asks the cutscene controller for
 * its next script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cutscene_event_00 : MonoBehaviour {

    public GameObject Player;
    public GarlicCutsceneController cutsceneController;

    private Animator playerAnim;

    void Awake() {
        // Cached once, so Player must carry an Animator before Awake runs.
        playerAnim = Player.GetComponent<Animator>();
    }

    public void event_01() {
        playerAnim.SetTrigger("sleep_to_idle");
    }

    public void event_10() {
        StartCoroutine(event10Coroutine());
    }

    IEnumerator event10Coroutine() {
        MyDebug.Log("Event10 / 0");
        yield return new WaitForSeconds(0.5f);
        MyDebug.Log("Event10 / .5");
        yield return new WaitForSeconds(0.5f);
        MyDebug.Log("Event10 / 1");
        cutsceneController.PrintNextScript();
    }
}
