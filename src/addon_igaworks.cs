/*
 * Sends lifecycle, push-setting and popup calls to a platform worker object that is created with
 * the component, and keeps the push preference in PlayerPrefs.
 */
using UnityEngine;

public class addon_igaworks : MonoBehaviour {

    public const string POPUP_KEY = "test_adrift";
    const string PUSH_ENABLED_PRF = "addon_igaworks_push";

    private bool initialized = false;
    private addon_igaworks_base Worker = new addon_igaworks_android();

    private void Awake()
    {
        Worker.Awake();
    }

    public void Initialize()
    {
        Worker.Initialize(push_enabled);
        initialized = true;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Pause events that arrive before Initialize are dropped, so the worker only receives
        // pauses after it has been set up.
        if (initialized == false)
        {
            return;
        }
        else
        {
            Worker.OnApplicationPause(pauseStatus);
        }
    }

    public void LiveOpsPopupGetPopupsResponded()
    {
        if(Worker is addon_igaworks_ios)
        {
            ((addon_igaworks_ios)Worker).LiveOpsPopupGetPopupsResponded();
        }
    }

    public void Set_Push()
    {
        push_enabled = !push_enabled;
    }

    public bool push_enabled
    {
        get
        {
            if (PlayerPrefs.HasKey(PUSH_ENABLED_PRF) == false)
            {
                PlayerPrefs.SetInt(PUSH_ENABLED_PRF, 0);
                PlayerPrefs.Save();
            }
            // The stored value is inverted: 0 means enabled and 1 means disabled. A missing key is
            // first written as 0, so push defaults to on.
            return PlayerPrefs.GetInt(PUSH_ENABLED_PRF) == 0;
        }
        set
        {
            PlayerPrefs.SetInt(PUSH_ENABLED_PRF, value ? 0 : 1);
            PlayerPrefs.Save();
            // The value is saved before the worker is told, and Set_Push toggles through this
            // setter, so every toggle is both persisted and passed to the worker.
            Worker.Set_PushState(value);
        }
    }

    public void Popup()
    {
        Worker.Show_Popup();
    }

    public void Godmod_Popup()
    {
        Popup();
    }



}
