/*
 * Sits on a volume slider and stores the slider's value for the chosen sound group. The Slider
 * component is found lazily on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_setting_volume : MonoBehaviour
{
    private Slider _mySlider;
    public Slider mySlider
    {
        get
        {
            if(_mySlider == null)
            {
                _mySlider = this.GetComponent<Slider>();
            }

            return _mySlider;
        }
    }
    public sound.group_type group;

    public void Change_volume()
    {
        addon.ins.setting.Set_volume(group, mySlider.value);
    }
}
