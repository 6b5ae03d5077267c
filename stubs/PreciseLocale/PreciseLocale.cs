// Stand-in for the PreciseLocale plugin: answers from this machine's current culture.
using System.Globalization;

public static class PreciseLocale
{
    /// <summary>Two-letter region code, e.g. "DE"; "" when the culture names no region.</summary>
    public static string GetRegion()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        if (culture.Name.Length == 0) return "";
        try { return new RegionInfo(culture.Name).TwoLetterISORegionName; }
        catch (System.ArgumentException) { return ""; }
    }
}
