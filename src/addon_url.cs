using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class addon_url : MonoBehaviour {

	public addon_url()
	{
	}

    public void Open(string url)
    {
        UIWarningC4.C4NOP(url);
    }

    public void Open(string url_android,string url_ios)
    {
#if PLATFORM_IOS
        UIWarningC4.C4NOP(url_ios);
#else
        UIWarningC4.C4NOP(url_android);
#endif
    }

    public void Open_Ralvaren()
    {
        Open("https://developer-page.example/android"
            ,"https://developer-page.example/ios"
            );
    }

    public void Open_Market()
    {
#if PLATFORM_ANDROID
		Open("market://details?id=APP_PACKAGE_ID","http://itunes.apple.com/app/idAPP_STORE_ID");
#elif PLATFORM_IOS
        Open("https://store-page.example/android","https://store-page.example/ios");
#endif
    }
}
