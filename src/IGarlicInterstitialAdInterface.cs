using System;

/// <summary>
/// A rewarded video source behind addon_ads; Show reports how the ad ended.
/// </summary>
public interface IGarlicInterstitialAdInterface
{
    void Initialize();
    bool IsAdReady { get; }
    void Show(Action onFinished, Action onSkipped, Action onFailed);
}
