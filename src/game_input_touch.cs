/*
 * Turns pointer presses on this object into game input. A press closes any open bottom tab;
 * otherwise it returns the camera to main view and forwards PointerDown. The release returns the
 * camera and forwards PointerUp, and isTouching pairs one press with one release so extra fingers
 * don't repeat the calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using Debug = UnityEngine.Debug;

public class game_input_touch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Set on the first accepted press and cleared on release. A press that only closed the bottom
    /// tab still sets it, so that release still calls PointerUp.
    /// </summary>
    private bool isTouching;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!player.isLoaded) return;
        if (eventData.pointerId >= 2) return;

        if (!isTouching)
        {
            isTouching = true;

            //하단 탭 닫기
            if (ui.ins.tab_bottom.page_opened >= 0)
            {
                ui.ins.tab_bottom.Close_All();
            }
            else
            {
                if (cam.ins.mode_now != cam.mode.main)
                {
                    cam.ins.Set_Mod(cam.mode.main);
                }
                game.ins.PointerDown();
            }
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (!player.isLoaded) return;
        if (eventData.pointerId >= 3) return;

        if (isTouching)
        {
            isTouching = false;

            if (cam.ins.mode_now != cam.mode.main)
            {
                cam.ins.Set_Mod(cam.mode.main);
            }
            game.ins.PointerUp();
        }
    }
}
