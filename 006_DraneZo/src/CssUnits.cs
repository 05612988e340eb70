/*
 * Converts between CssUnit3 values and their CSS unit suffix text. UnitToString writes a suffix,
 * and the two parse methods read one back: one by exact match, the other after lowercasing the
 * input. Every suffix UnitToString produces is accepted by both parsers and maps back to the same
 * value, so a unit survives a write-and-read round trip. Both parsers return Number for an empty
 * suffix and also on failure, so callers must check the returned bool.
 */
using System;

internal static class CssUnits
{
    /// <summary>
    /// Number yields an empty string, so a bare number gets no suffix. Any enum value outside the
    /// listed ones throws ArgumentException instead of returning text.
    /// </summary>
    public static string UnitToString(CssUnit3 value)
    {
        return value switch
        {
            CssUnit3.Number   => string.Empty,
            CssUnit3.Percent  => "%",
            CssUnit3.Ems      => "em",
            CssUnit3.Exs      => "ex",
            CssUnit3.Px       => "px",
            CssUnit3.Cm       => "cm",
            CssUnit3.Mm       => "mm",
            CssUnit3.In       => "in",
            CssUnit3.Pt       => "pt",
            CssUnit3.Pc       => "pc",
            CssUnit3.Deg      => "deg",
            CssUnit3.Rad      => "rad",
            CssUnit3.Grad     => "grad",
            CssUnit3.Ms       => "ms",
            CssUnit3.S        => "s",
            CssUnit3.Hz       => "Hz",
            CssUnit3.Khz      => "kHz",
            CssUnit3.Dpi      => "dpi",
            CssUnit3.Dpcm     => "dpcm",
            CssUnit3.Dppx     => "dppx",
            _                 => throw new ArgumentException("Unknown unit")
        };
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "px" parses but "PX" does not. Frequency units must
    /// be written "Hz" and "kHz", so "hz" fails. A null value matches no case and falls to default,
    /// which returns false.
    /// </summary>
    public static bool TryParseUnit(string value, out CssUnit3 unit)
    {
        switch (value)
        {
            case "%":
                unit = CssUnit3.Percent;
                return true;
            case "em":
                unit = CssUnit3.Ems;
                return true;
            case "ex":
                unit = CssUnit3.Exs;
                return true;
            case "px":
                unit = CssUnit3.Px;
                return true;
            case "cm":
                unit = CssUnit3.Cm;
                return true;
            case "mm":
                unit = CssUnit3.Mm;
                return true;
            case "in":
                unit = CssUnit3.In;
                return true;
            case "pt":
                unit = CssUnit3.Pt;
                return true;
            case "pc":
                unit = CssUnit3.Pc;
                return true;
            case "deg":
                unit = CssUnit3.Deg;
                return true;
            case "rad":
                unit = CssUnit3.Rad;
                return true;
            case "grad":
                unit = CssUnit3.Grad;
                return true;
            case "ms":
                unit = CssUnit3.Ms;
                return true;
            case "s":
                unit = CssUnit3.S;
                return true;
            case "Hz":
                unit = CssUnit3.Hz;
                return true;
            case "kHz":
                unit = CssUnit3.Khz;
                return true;
            case "dpi":
                unit = CssUnit3.Dpi;
                return true;
            case "dpcm":
                unit = CssUnit3.Dpcm;
                return true;
            case "dppx":
                unit = CssUnit3.Dppx;
                return true;
            // An empty suffix counts as success and means a unitless number, such as what follows
            // "12" in "12".
            case "":
                unit = CssUnit3.Number;
                return true;
            // Failure also sets unit to Number, the same value as the empty case, so only the
            // return value tells the two apart.
            default:
                unit = CssUnit3.Number;
                return false;
        }
    }

    /// <summary>
    /// Uses the same table as TryParseUnit, but lowercases the input first. For example, "KHZ"
    /// becomes "khz" and yields Khz, which is why "Hz" and "kHz" appear in lowercase below.
    /// </summary>
    public static bool TryParseUnitIgnoreCase(string value, out CssUnit3 unit)
    {
        // Unlike TryParseUnit, this dereferences a null value, so null throws here instead of
        // returning false.
        switch (value.ToLower())
        {
            case "%":
                unit = CssUnit3.Percent;
                return true;
            case "em":
                unit = CssUnit3.Ems;
                return true;
            case "ex":
                unit = CssUnit3.Exs;
                return true;
            case "px":
                unit = CssUnit3.Px;
                return true;
            case "cm":
                unit = CssUnit3.Cm;
                return true;
            case "mm":
                unit = CssUnit3.Mm;
                return true;
            case "in":
                unit = CssUnit3.In;
                return true;
            case "pt":
                unit = CssUnit3.Pt;
                return true;
            case "pc":
                unit = CssUnit3.Pc;
                return true;
            case "deg":
                unit = CssUnit3.Deg;
                return true;
            case "rad":
                unit = CssUnit3.Rad;
                return true;
            case "grad":
                unit = CssUnit3.Grad;
                return true;
            case "ms":
                unit = CssUnit3.Ms;
                return true;
            case "s":
                unit = CssUnit3.S;
                return true;
            case "hz":
                unit = CssUnit3.Hz;
                return true;
            case "khz":
                unit = CssUnit3.Khz;
                return true;
            case "dpi":
                unit = CssUnit3.Dpi;
                return true;
            case "dpcm":
                unit = CssUnit3.Dpcm;
                return true;
            case "dppx":
                unit = CssUnit3.Dppx;
                return true;
            case "":
                unit = CssUnit3.Number;
                return true;
            // Unrecognized text returns false with unit set to Number, the same as in
            // TryParseUnit.
            default:
                unit = CssUnit3.Number;
                return false;
        }
    }
}
