/*
 * Wraps the Facebook SDK: Initialize starts the SDK once per component, InitCallback activates the
 * app when initialization succeeded, and OnHideUnity pauses or resumes game time when the SDK
 * hides or shows the game. The remaining methods report purchases and rank milestones as app
 * events with play time and character data.
 */
using UnityEngine;
using System.Collections.Generic;

using Facebook.Unity;


public class addon_facebook : MonoBehaviour {

    private bool mIsFaceBookActivation;

    public addon_facebook()
    {
    }

    public void Initialize()
    {
        // The flag is set before FB.Init reports back, so a failed initialization is not retried
        // by later calls.
        if (mIsFaceBookActivation == false)
        {
            MyDebug.Log("Facebook:Start");
            mIsFaceBookActivation = true;

            Facebook.Unity.FB.Init(InitCallback, OnHideUnity);
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            MyDebug.Log("Facebook:Success");
            FB.ActivateApp();
        }
        else
        {
            MyDebug.Log("Facebook:Fail");

        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            //Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            //Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    public void LogPurchase(data_iap_element iap)
    {
        // The price is truncated to an integer, so 1200.9 is logged as 1200, always with the
        // currency code KRW.
        FB.LogPurchase((int)iap.price, "KRW");
    }

    public void LogRank()
    {

        System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
        param["play_time"]= player.ins.time.passed;

        param["base_rank"]= player.ins.character.base_rank;
        param["parallel_rank"]= player.ins.character.parallel_rank;

        // No value to sum is passed; only the parameter dictionary goes with the event.
        FB.LogAppEvent("fb_mobile_rank_achieved",null,param);
    }

    /// <summary>
    /// 랭크 달성 기록
    /// </summary>
    public void LogRank(int rank_achieved)
    {

        System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
        param["play_time"]= player.ins.time.passed;
        param["level"]= player.ins.character.base_lv;

        // Builds one event name per rank, so rank 5 logs "Rank_5_reached".
        string event_name = "Rank_" + rank_achieved + "_reached";

        FB.LogAppEvent(event_name ,null,param);
    }
}
