/*
 * Maps a context mode to a culture and falls back to the invariant culture when the mode converts
 * to LCID zero or either lookup throws.
 */
using System.Globalization;

/// <summary>Culture functions.</summary>
internal class CultureHelper
{
    public CultureHelper()
    {
    }

    internal static CultureInfo GetCulture(ContextMode mode)
    {
        try
        {
            short num = LcidConverter.ToLcid(mode);
            if ((int)num != 0)
                return LcidConverter.GetCulture(num);
        }
        catch
        {
        }
        return CultureInfo.InvariantCulture;
    }
}
