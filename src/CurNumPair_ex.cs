namespace CurrencySystem
{
    /// <summary>
    /// The short form the shop and skin windows use for a price: amount with its icon.
    /// </summary>
    public static class CurNumPair_ex
    {
        public static string toStringFormat(this CurNumPair pair) { return pair.toStringFormat(true); }
    }
}
