/*
 * Scrolls the map camera horizontally between bounds taken from the visible backgrounds.
 * Refresh_UI, run on enable and on every Refresher.UI event, sets move_min and move_max to the
 * smallest and largest corner x of the visible map_background children, widened by move_margin.
 * Mouse and touch drags shift the target x. Update eases the camera toward that target and
 * re-clamps it each frame. isMin and isMax tell whether the target sits on a bound.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class cam_map : MonoBehaviour {

    private map_background[] _rects;
    /// <summary>
    /// Collected once, inactive children included; backgrounds added under rect_parent later are
    /// not seen.
    /// </summary>
    map_background[] rects {
        get {
            if (_rects == null) {
                _rects = rect_parent.GetComponentsInChildren<map_background>(true);
            }
            return _rects;
        }
    }

    public float move_speed;
    public float move_margin;

    public RectTransform rect_parent;

    Vector3 cam_targetPos;
    float move_min;
    float move_max;

    void Awake() {
        Input.ResetInputAxes();
        // With touch-to-mouse simulation off, a touch is handled only by Touch_Move and not again
        // by Mouse_Move.
        Input.simulateMouseWithTouches = false;
    }

    void OnEnable() {
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
        // The target starts at the current position, so enabling does not make the camera jump
        // before Set_Target clamps it.
        cam_targetPos = transform.position;
        if (player.ins != null) {
            // Aims 1000 units right of the ship's x; the clamp keeps the result inside the map
            // bounds.
            Set_Target(player.ins.ship.position.x + 1000);
        }
    }

    void OnDisable() {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI() {
        List<float> poses = new List<float>();
        for (int i = 0, len = rects.Length; i < len; i++) {
            if (rects[i].visible) {
                poses.AddRange(rects[i].poses);
            }
        }
        // Needs at least one visible background: Enumerable.Min throws on an empty list.
        move_min = poses.Min() - move_margin;
        move_max = poses.Max() + move_margin;
    }

    void Update() {
        if (transform.position != cam_targetPos) {
            // A factor of deltaTime times 10 closes about 17% of the gap per frame at 60 fps.
            transform.position = Vector3.Lerp(transform.position, cam_targetPos, Time.deltaTime * 10);
        }
        Mouse_Move();
        Touch_Move();
        // Re-clamping each frame pulls the target back inside if a refresh has narrowed the
        // bounds.
        Set_Target(cam_targetPos.x);
    }

    /// <summary>
    /// Last pointer position, shared by mouse and touch, so each move uses only the change since
    /// the previous frame.
    /// </summary>
    private Vector3 pos_origin;

    void Touch_Move() {
        if (Input.touchCount <= 0) {
            return;
        }
        if (Input.touches[0].phase == TouchPhase.Began) {
            pos_origin = Input.touches[0].position;
        }
        if (Input.touches[0].phase == TouchPhase.Moved) {
            Vector3 t = Input.touches[0].position;
            Vector3 Offset = t - pos_origin;
            // Example: a 100 px drag on a 1000 px wide screen with move_speed 20 gives 100 / 1000
            // / 2 * 20 = 1 unit. The minus sign makes a rightward drag move the camera left, so
            // the map follows the finger.
            Set_Target(cam_targetPos.x - Offset.x / Screen.width / 2 * move_speed);
            pos_origin = t;
        }
    }

    void Mouse_Move() {
        if (Input.GetMouseButtonDown(0)) {
            pos_origin = Input.mousePosition;
        }
        if (Input.GetMouseButton(0)) {
            Vector3 t = Input.mousePosition;
            Vector3 offset = t - pos_origin;
            Set_Target(cam_targetPos.x - offset.x / Screen.width / 2 * move_speed);
            pos_origin = t;
        }
    }

    void Set_Target(float x) {
        cam_targetPos.x = Mathf.Clamp(x, move_min, move_max);
    }

    public bool isMin {
        get {
            return cam_targetPos.x <= move_min;
        }
    }

    public bool isMax {
        get {
            return cam_targetPos.x >= move_max;
        }
    }

}
