using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using SimpleJSON_Ex;
#if UNITY_ANDROID
#endif

public class addon_ads : MonoBehaviour
{
    [HideInInspector]
    public bool showing = false;
    List<IGarlicInterstitialAdInterface> ad_interfaces;

    public void Initialize()
    {
        ad_interfaces = new List<IGarlicInterstitialAdInterface>();
        var unity_ads = new addon_ads_unity();
        ad_interfaces.Add(unity_ads);
        for (int i = 0; i < ad_interfaces.Count; i++)
        {
            ad_interfaces[i].Initialize();
        }

    }

    public void Show(Action onShowSuccess,bool rewardAnyway = false, bool showAlert = true)
    {
        onShowSuccess += setShowingFalse;
        StartCoroutine(IE_Show(onShowSuccess, rewardAnyway, showAlert));        
    }

    IEnumerator IE_Show(Action onShowSuccess,bool rewardAnyway, bool showAlert)
    {
        if(showing == false)
        {
            showing = true;
            yield return StartCoroutine(addon.ins.www.IE_Connect(showAlert, false));
            if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
            {
                bool no_internet = godmod.ins.isGodmod && godmod.ins.block_unity_ads;

                Action live_onShowSuccess = rewardAnyway == false ? new Action(setShowingFalse) : onShowSuccess;
                var live_interface = get_valid_ad();
                if (live_interface != null)
                {
                    live_interface.Show(onShowSuccess, setShowingFalse, live_onShowSuccess);
                }
                else
                {
                    // 앞서 커넥션을 확인하였음으로, 인터넷이 없는 문제는 없을것이라 생각함. 즉, 다른 이유가 있을 것임.
                    // 1. 준비가 안됨
                    // 2. 합당한 이유가 없어서 보상을 주지 않음
                    if(live_onShowSuccess != null)
                    {
                        live_onShowSuccess();
                    }
                }
            }
            else
            {
                showing = false;
            }
        }
        else
        {
            if (showAlert)
            {
                ui.ins.alert.alert("alert_pleaseWait");
            }
        }
    }

    IGarlicInterstitialAdInterface get_valid_ad()
    {
       
        int i = 0;
        for (i = 0; i < ad_interfaces.Count; i++)
        {
            if (ad_interfaces[i].IsAdReady)
            {
                break;
            }
        }
        if (i == ad_interfaces.Count)
            return null;
        return ad_interfaces[i];
    }

    void setShowingFalse()
    {
        showing = false;
    }


    public void Debug_Show()
    {
        Debug.Log("Deug_show clicked, showing : " + showing);
        this.Show(() => ui.ins.alert.alert("ADS Done"),true,true);
    }

    public void Debug_Unity()
    {
        var unity = get_interface_of<addon_ads_unity>();
        if(unity != null)
        {
            unity.Show(()=> { ui.ins.alert.alert("ADS Done"); },null, () => { ui.ins.alert.alert("ADS ailed"); });
        }
        else
        {
            Debug.Log("unity is null, Editor or non-android");
        }
    }

    T get_interface_of<T>()
    {
        int i = 0;
        for (i = 0; i < ad_interfaces.Count; i++)
        {
            if (ad_interfaces[i] is T)
            {
                break;
            }
        }
        if (i == ad_interfaces.Count)
            return default(T);
        return (T)ad_interfaces[i];
    }

    public void Debug_Admob_Popup()
    {
        addon.ins.admob_interstitial.Debug_Force_Interstitial();
    }

}
