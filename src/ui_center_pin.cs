/*
 * Controls a level pin slider with a linked numeric input field. The chosen level is kept in _lv
 * and clamped to the slider's range on every read. LateUpdate pushes it back into the slider and
 * label each frame, so only a drag or a finished input changes it. A second tap within 0.2 seconds
 * opens the input field, and the slider is shown only once mastery_chargepin is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ui_center_pin : MonoBehaviour {

    public Slider slider_pin;
    public Text text_lv;
    private int _lv = 0;
    public InputField input_lv;

    private float time_touched = 0f;
    private bool dragging;


    /// <summary>
    /// Editing is allowed only while the game is idle or moving into idle.
    /// </summary>
    public bool isInteractable {
        get {
            return game.ins.state_now == game.state.idle || game.ins.state_now == game.state.waitToIdle
                    || game.ins.state_now == game.state.sleepToIdle;
        }
    }
    public int lv {
        private set { _lv = value; }
        get {
            // Clamps on read, so a stored value outside the current rank's range still shows
            // within it: _lv 120 with a range of 1..100 reads as 100.
            return (int)Mathf.Clamp(_lv, slider_pin.minValue, slider_pin.maxValue);
        }
    }

    // Use this for initialization
    void Awake ()
    {
        Refresher.UI.AddListener(Refresh_UI);
        Refresher.Initiate.AddListener(Refresh_Init);
	}
    private void Refresh_Init()
    {
        // The pin starts at the rank's maximum level.
        lv = data.ins.setting.Get_lvMax((int)player.ins.character.rank);
    }
    private void Refresh_UI()
    {
        //pin 해금
        if ((int)player.ins.mastery.dic["mastery_chargepin"] < 1)
        {
            slider_pin.gameObject.SetActive(false);
        }
        else
        {
            slider_pin.gameObject.SetActive(true);
            slider_pin.interactable = isInteractable;
            input_lv.enabled = isInteractable;
            slider_pin.maxValue = data.ins.setting.Get_lvMax((int)player.ins.character.rank);
            slider_pin.minValue = data.ins.setting.Get_lvMin((int)player.ins.character.rank);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // Counts down the double-tap window that Click_Test opens.
        if(time_touched > 0)
        {
            time_touched -= Time.deltaTime;
        }
	}
    private void LateUpdate()
    {
        //pin 지속 강제
        slider_pin.value = lv;
        text_lv.text = lv.ToString();
    }
    public void Click_Test()
    {
        if(time_touched > 0)
        {
            if (isInteractable)
            {
                input_lv.text = slider_pin.value.ToString();
                input_lv.Select();
                input_lv.ActivateInputField();
            }
        }
        else
        {
            // The first tap opens a 0.2 second window, and a second tap inside it opens the input
            // field.
            time_touched = 0.2f;
        }
    }
    public void Input_finished()
    {
        // Non-numeric or empty text is ignored; out-of-range numbers are clamped by the lv getter.
        int typed;
        if (int.TryParse(input_lv.text, out typed)) lv = typed;
    }
    public void Pointer_Down()
    {
        dragging = true;
    }
    public void Pointer_Up()
    {
        dragging = false;
    }
    public void Slider_Changed()
    {
        // Only drags update lv, so value changes written by LateUpdate are not treated as user
        // input.
        if (dragging)
        {
            lv = (int)slider_pin.value;
        }
    }
}
