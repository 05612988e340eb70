/*
 * Converts PaletteKind values to and from strings looked up through StringDecoder2.
 * PaletteToString and TryParsePalette share the same lookups for the five concrete kinds, so those
 * round-trip. Inherit is written as null and parsed from a separate string. The ignore-case parser
 * lowercases its input and compares it against its own set of lookups.
 */
#nullable disable
using System;

internal static class PaletteNames
{
    /// <summary>
    /// Any value that is not one of the six named kinds throws ArgumentException.
    /// </summary>
    public static string PaletteToString(FilterSource.PaletteKind a) => a switch
    {
        FilterSource.PaletteKind.Auto => StringDecoder2.GetString(1580301438),
        FilterSource.PaletteKind.Gray => StringDecoder2.GetString(1580301327),
        FilterSource.PaletteKind.Rgb => StringDecoder2.GetString(1580410415),
        FilterSource.PaletteKind.Cmyk => StringDecoder2.GetString(1580301342),
        FilterSource.PaletteKind.Indexed => StringDecoder2.GetString(1580301359),
        FilterSource.PaletteKind.Inherit => null,
        _ => throw new System.ArgumentException(StringDecoder2.GetString(1580446610)),
    };

    /// <summary>
    /// Matching is exact and ordinal. A failed match sets the out value to Auto and returns false,
    /// so only the return value tells a failed parse from a real Auto.
    /// </summary>
    public static bool TryParsePalette(string a, out FilterSource.PaletteKind b)
    {
        if (a == StringDecoder2.GetString(1580301438))
        {
            b = FilterSource.PaletteKind.Auto;
            return true;
        }
        if (a == StringDecoder2.GetString(1580301327))
        {
            b = FilterSource.PaletteKind.Gray;
            return true;
        }
        if (a == StringDecoder2.GetString(1580410415))
        {
            b = FilterSource.PaletteKind.Rgb;
            return true;
        }
        if (a == StringDecoder2.GetString(1580301342))
        {
            b = FilterSource.PaletteKind.Cmyk;
            return true;
        }
        if (a == StringDecoder2.GetString(1580301359))
        {
            b = FilterSource.PaletteKind.Indexed;
            return true;
        }
        // Inherit is checked last and matched by the same lookup that ModeNames3 uses for its own
        // Inherit value.
        if (a == StringDecoder2.GetString(1580666726))
        {
            b = FilterSource.PaletteKind.Inherit;
            return true;
        }
        b = FilterSource.PaletteKind.Auto;
        return false;
    }

    public static bool TryParsePaletteIgnoreCase(string a, out FilterSource.PaletteKind b)
    {
        // ToLower uses the current culture, and a null input throws NullReferenceException before
        // any comparison.
        string lower = a.ToLower();
        if (lower == StringDecoder2.GetString(1580301373))
        {
            b = FilterSource.PaletteKind.Auto;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301362))
        {
            b = FilterSource.PaletteKind.Gray;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580410415))
        {
            b = FilterSource.PaletteKind.Rgb;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301533))
        {
            b = FilterSource.PaletteKind.Cmyk;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301522))
        {
            b = FilterSource.PaletteKind.Indexed;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            b = FilterSource.PaletteKind.Inherit;
            return true;
        }
        b = FilterSource.PaletteKind.Auto;
        return false;
    }
}
