using SimpleJSON_Ex;
using UnityEngine;

public class addon : MonoBehaviour {
    public static addon ins;
    public addon_review review;
    public addon_social social;
    public addon_admob admob;
    public addon_admob_interstitial admob_interstitial;
    public addon_ads ads;
    public addon_iap iap;
    public addon_sendbird sendbird;
    public addon_www www;
    public addon_ralvaren ralvaren;
    public addon_igaworks igaworks;
    public addon_setting setting;
    public addon_gc gc;
    public addon_android android;
    public addon_url url;
    public addon_eu_gdpr eu_gdpr;
    private addon_facebook _facebook;
    public addon_fontchanger font_changer;
    void Awake()
    {
        // The first instance becomes ins. A later one removes only this component and leaves its
        // GameObject alive.
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            Destroy(this);
        }
    }
    /// <summary>
    /// facebook goes through the property below, so its component is found on this GameObject when
    /// first used.
    /// </summary>
    public void Initialize()
    {
        social.Initialize();
        iap.Initialize();
        igaworks.Initialize();
        ads.Initialize();
        admob.Initialize();
        facebook.Initialize();
    }

    public addon_facebook facebook
    {
        get
        {
            // If the component is absent this stays null and is searched again on every read.
            if (_facebook == null)
            {
                _facebook = gameObject.GetComponent<addon_facebook>();
            }
            return _facebook;
        }
    }
}
