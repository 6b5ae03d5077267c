using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video through Unity Ads.
/// </summary>
public class addon_ads_unity : IGarlicInterstitialAdInterface
{
    private const string GAME_ID = "unity_ads_game_id";
    private const string PLACEMENT = "rewardedVideo";

    public void Initialize()
    {
        Advertisement.Initialize(GAME_ID, false);
    }

    /// <summary>God mode can block this source to test the fallback path.</summary>
    public bool IsAdReady
    {
        get
        {
            if (godmod.ins.isGodmod && godmod.ins.block_unity_ads)
            {
                return false;
            }
            return Advertisement.IsReady(PLACEMENT);
        }
    }

    /// <summary>Each callback may be null.</summary>
    public void Show(Action onFinished, Action onSkipped, Action onFailed)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult result) =>
        {
            Action callback;
            switch (result)
            {
                case ShowResult.Finished:
                    callback = onFinished;
                    break;
                case ShowResult.Skipped:
                    callback = onSkipped;
                    break;
                default:
                    callback = onFailed;
                    break;
            }
            if (callback != null)
            {
                callback();
            }
        };
        Advertisement.Show(PLACEMENT, options);
    }
}
