/*
 * Removes this object's Button component at start when tester mode is on, so its onClick listeners
 * stop firing, and answers every click with an unavailable-in-tester-mode alert; otherwise this
 * component removes itself and the button works normally.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tester Mode일 경우 버튼 OnClick Block.
/// 버튼 제거 아님.. 
/// </summary>
public class BlockOnClickInTesterMode : MonoBehaviour, IPointerClickHandler {

    private Button button;

    void Start() {
        if (Main.ins.BuildOptions.TesterMod) {
            MyDebug.Log("Blocking Button Onclick : " + gameObject.name);
            button = GetComponent<Button>();
            Destroy(button);
        } else {
            Destroy(this);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        ui.ins.alert.alert("alert_unavaliable_in_tester_mode");
    }

}
