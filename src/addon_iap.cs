/*
 * Wraps a purchasing component that Awake adds to the same GameObject. Initialization, purchases,
 * price lookups and restore requests go to it unchanged, so Awake must run before any other member
 * is called.
 */
using UnityEngine;

public class addon_iap : MonoBehaviour
{
    public IGarlicIapInterface iap_interface { get; private set; }

    /// <summary>
    /// 초기화가 되었는지 여부
    /// </summary>
    public bool isInitialized = false;


    void Awake()
    {
        iap_interface = gameObject.AddComponent<addon_iap_unity>();
    }

    public void Initialize() {
        iap_interface.initialize();
    }
    
    public void Purchase(data_iap_element product)
    {
        iap_interface.Purchase(product);
    }

    public string localizedPriceString(string name_withoutPrefix)
    {
        return iap_interface.localizedPriceString(name_withoutPrefix);
    }
    public decimal localizedPrice(string name_withoutPrefix)
    {
        return iap_interface.localizedPrice(name_withoutPrefix);
    }

    public void tryRestore()
    {
        iap_interface.tryRestore();
    }


}
