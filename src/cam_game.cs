/*
 * Moves every transform in pos_cam toward one shared anchor transform. Set_State picks the anchor.
 * Update eases position and rotation toward it each frame unless pausePositionLerp has been
 * called. Awake snaps all of them to pos_start, so the first Update already has a target.
 */
using UnityEngine;

public class cam_game : MonoBehaviour {

    public Transform[] pos_cam;
    public Transform pos_start;
    public Transform pos_idle;
    public Transform pos_fight_normal;
    public Transform pos_fight_boss;
    public Transform pos_fight_legend;
    /// <summary>
    /// Anchor read by Update on every frame; it must be set before the first Update, which Awake
    /// does through Set_Pos.
    /// </summary>
    private Transform pos_target;

    private bool pausePosLerp = false;

    public enum State { start, idle, fight_normal, fight_boss, fight_legend }

    void Awake() {
        Set_Pos(pos_start);
    }

    void Update() {
        if (pausePosLerp)
            return;

        foreach (Transform tr in pos_cam) {
            // A factor of Time.deltaTime moves about 1.7% of the remaining distance per frame at
            // 60 fps. The approach slows as the camera nears the anchor and never lands exactly on
            // it.
            tr.transform.position = Vector3.Lerp(tr.transform.position, pos_target.position, Time.deltaTime * 1);
            // Euler angles are lerped component-wise, each the short way round, so a turn across
            // the 0/360 wrap takes the short rotation.
            Vector3 eu = tr.transform.eulerAngles, eu_target = pos_target.eulerAngles;
            tr.transform.eulerAngles = new Vector3(Mathf.LerpAngle(eu.x, eu_target.x, Time.deltaTime * 1), Mathf.LerpAngle(eu.y, eu_target.y, Time.deltaTime * 1), Mathf.LerpAngle(eu.z, eu_target.z, Time.deltaTime * 1));
        }
    }

    /// <summary>
    /// Snaps instantly with no easing, unlike the other states, which glide there in Update.
    /// </summary>
    void Set_Pos(Transform pos_target) {
        foreach (Transform tr in pos_cam) {
            tr.transform.position = pos_target.position;
            tr.transform.eulerAngles = pos_target.eulerAngles;
            this.pos_target = pos_target;
        }
    }

    /// <summary>
    /// While paused, Set_State still changes the anchor; after restartPositionLerp the cameras ease
    /// to it from wherever they were left.
    /// </summary>
    public void pausePositionLerp() {
        this.pausePosLerp = true;
    }

    public void restartPositionLerp() {
        this.pausePosLerp = false;
    }

    public void Set_State(State state) {
        switch (state) {
            // Only start snaps as well as retargeting, so entering it jumps instead of gliding.
            case State.start:
                Set_Pos(pos_start);
                pos_target = pos_start;
                break;
            case State.idle:
                pos_target = pos_idle;
                break;
            case State.fight_normal:
                pos_target = pos_fight_normal;
                break;
            case State.fight_boss:
                pos_target = pos_fight_boss;
                break;
            case State.fight_legend:
                pos_target = pos_fight_legend;
                break;
        }
    }

}
