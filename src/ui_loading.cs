/*
 * Shows Panel_Load while the load request count is positive and hides it at zero or below,
 * checking once per frame in LateUpdate. Callers raise and lower the count, and each change is
 * logged.
 */
using UnityEngine;

public class ui_loading : MonoBehaviour
{
    public GameObject Panel_Load;
    public GameObject Panel_Fader;

    [HideInInspector]
    int _num_loadRequest;
    public int num_loadRequest
    {
        get
        {
            return _num_loadRequest;
        }
        set
        {
            Debug.Log("uiLoading : " + value);
            _num_loadRequest = value;
        }
    }

    void LateUpdate()
    {


        if (num_loadRequest > 0)
            Panel_Load.SetActive(true);
        else
            Panel_Load.SetActive(false);

    }
}
