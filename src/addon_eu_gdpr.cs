/*
 * Checks whether the device region is in a fixed country list and holds startup until the player
 * has given consent. IE_Check shows the consent panel only when the stored flag is not set, then
 * waits until the accepted property turns true before hiding it again. Consent is kept in
 * PlayerPrefs as 0 or 1, so it survives restarts.
 */
using UnityEngine;

using System;


public class addon_eu_gdpr : MonoBehaviour {

    private const string GDPR_PRF = "addon_gdpr";

    string[] eu_countries = new string[]{ "GR","NL","DK","DE","LV","RO","LU","LT","MT","BE","BG","SE","ES","SK","SI","IE","EE","GB","AT","IT","CZ","HR","CY","PT","PL","FR","FI","HU"};

    public bool IsEURegion()
    {
        string cur = PreciseLocale.GetRegion().Trim();
        Debug.Log(cur);
        foreach (var e in eu_countries)
        {
            Debug.Log(e);
            // Exact, case-sensitive match after trimming, so a region of "de" would not match
            // "DE".
            if (e.Equals(cur))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 동의 버튼을 누르면 true, PlayerPrefs에 저장되어 다음 실행 부터는 사용자 입력 없이 값이 설정
    /// </summary>
    public bool accepted
    {
        get {
            if(!PlayerPrefs.HasKey(GDPR_PRF))
            {
                PlayerPrefs.SetInt(GDPR_PRF,0);
                PlayerPrefs.Save();
            }
            // The first read stores 0, and any stored value other than 1 counts as not accepted.
            return PlayerPrefs.GetInt(GDPR_PRF) == 1;
        }
        set {
            PlayerPrefs.SetInt(GDPR_PRF,(value?1:0));
            PlayerPrefs.Save();
        }
    }

    public System.Collections.IEnumerator IE_Check()
    {
        if(!accepted)
        {
            ui.ins.gdpr.gameObject.SetActive(true);
        }
        // Polls once per frame, reading PlayerPrefs each time, until the property is set to true.
        yield return new WaitUntil(()=> accepted);
        ui.ins.gdpr.gameObject.SetActive(false);
    }
}
