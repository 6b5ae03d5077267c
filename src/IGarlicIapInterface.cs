/// <summary>
/// A store behind addon_iap; addon_iap_unity is the one in use.
/// </summary>
public interface IGarlicIapInterface
{
    void initialize();
    void Purchase(data_iap_element product);
    string localizedPriceString(string name_withoutPrefix);
    decimal localizedPrice(string name_withoutPrefix);
    void tryRestore();
}
