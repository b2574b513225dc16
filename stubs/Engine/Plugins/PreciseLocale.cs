// Stand-in for the PreciseLocale plug-in: the region comes from this machine's culture.
using System;
using System.Globalization;

public class PreciseLocale
{
    // The two-letter region code of the current culture, "" for the invariant culture.
    public static string GetRegion()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        if (string.IsNullOrEmpty(culture.Name))
        {
            return "";
        }
        try
        {
            return new RegionInfo(culture.Name).TwoLetterISORegionName;
        }
        catch (ArgumentException)
        {
            return "";
        }
    }
}
