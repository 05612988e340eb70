/*
 * Keeps four static tables that map values of ColorKind, CapStyle, FormatKind and ModeKind to
 * strings, one table per enum. The static constructor creates all four dictionaries and then fills
 * each one from a fixed list of pairs through PairMaps.FillBothWays. The four Lookup methods read
 * the tables back through PairMaps.FindValue. Filling happens once in the static constructor, so
 * it is finished before any lookup can run.
 */
using System.Collections.Generic;

internal sealed class EnumLabels
{
    /// <summary>
    /// Keyed by enum value; in this type it is written only during static initialization and read
    /// only by LookupUcy.
    /// </summary>
    private static System.Collections.Generic.IDictionary<ColorKind, string> colorKindLabels;

    private static System.Collections.Generic.IDictionary<CapStyle, string> capStyleLabels;

    private static System.Collections.Generic.IDictionary<FormatKind, string> formatKindLabels;

    private static System.Collections.Generic.IDictionary<ModeKind, string> modeKindLabels;

    /// <summary>
    /// The dictionaries must exist before the Fill methods run, because each Fill call is handed
    /// its target dictionary; filling first would pass null.
    /// </summary>
    static EnumLabels()
    {
        colorKindLabels = new System.Collections.Generic.Dictionary<ColorKind, string>();
        capStyleLabels = new System.Collections.Generic.Dictionary<CapStyle, string>();
        formatKindLabels = new System.Collections.Generic.Dictionary<FormatKind, string>();
        modeKindLabels = new System.Collections.Generic.Dictionary<ModeKind, string>();
        FillColorKindLabels();
        FillCapStyleLabels();
        FillFormatKindLabels();
        FillModeKindLabels();
    }

    /// <summary>
    /// The result from FindValue is cast to string; what comes back for a value with no entry
    /// depends on PairMaps.FindValue.
    /// </summary>
    internal static string LookupUcy(ColorKind value)
    {
        return (string)PairMaps<ColorKind, string>.FindValue(colorKindLabels, value);
    }

    internal static string LookupJaz(CapStyle value)
    {
        return (string)PairMaps<CapStyle, string>.FindValue(capStyleLabels, value);
    }

    internal static string LookupErs(FormatKind value)
    {
        return (string)PairMaps<FormatKind, string>.FindValue(formatKindLabels, value);
    }

    internal static string LookupPoi(ModeKind value)
    {
        return (string)PairMaps<ModeKind, string>.FindValue(modeKindLabels, value);
    }

    private static void FillColorKindLabels()
    {
        // Five pairs cover ColorKind values 0 through 4, listed with 4 before 3.
        PairMaps<ColorKind, string>.FillBothWays(new System.Collections.Generic.KeyValuePair<ColorKind, string>[] {new System.Collections.Generic.KeyValuePair<ColorKind, string>((ColorKind)0, StringDecoder2.GetString(1580248296)), new System.Collections.Generic.KeyValuePair<ColorKind, string>((ColorKind)1, StringDecoder2.GetString(1580248312)), new System.Collections.Generic.KeyValuePair<ColorKind, string>((ColorKind)2, StringDecoder2.GetString(1580248201)), new System.Collections.Generic.KeyValuePair<ColorKind, string>((ColorKind)4, StringDecoder2.GetString(1580248217)), new System.Collections.Generic.KeyValuePair<ColorKind, string>((ColorKind)3, StringDecoder2.GetString(1580248239))}, colorKindLabels, null);
    }

    private static void FillCapStyleLabels()
    {
        // Five pairs cover CapStyle values 0 through 4.
        PairMaps<CapStyle, string>.FillBothWays(new System.Collections.Generic.KeyValuePair<CapStyle, string>[] {new System.Collections.Generic.KeyValuePair<CapStyle, string>((CapStyle)3, StringDecoder2.GetString(1580248252)), new System.Collections.Generic.KeyValuePair<CapStyle, string>((CapStyle)0, StringDecoder2.GetString(1580248910)), new System.Collections.Generic.KeyValuePair<CapStyle, string>((CapStyle)4, StringDecoder2.GetString(1580248927)), new System.Collections.Generic.KeyValuePair<CapStyle, string>((CapStyle)1, StringDecoder2.GetString(1580245800)), new System.Collections.Generic.KeyValuePair<CapStyle, string>((CapStyle)2, StringDecoder2.GetString(1580248914))}, capStyleLabels, null);
    }

    private static void FillFormatKindLabels()
    {
        // Six pairs cover FormatKind values 0 through 5.
        PairMaps<FormatKind, string>.FillBothWays(new System.Collections.Generic.KeyValuePair<FormatKind, string>[] {new System.Collections.Generic.KeyValuePair<FormatKind, string>((FormatKind)1, StringDecoder2.GetString(1580248957)), new System.Collections.Generic.KeyValuePair<FormatKind, string>((FormatKind)0, StringDecoder2.GetString(1580248844)), new System.Collections.Generic.KeyValuePair<FormatKind, string>((FormatKind)2, StringDecoder2.GetString(1580248862)), new System.Collections.Generic.KeyValuePair<FormatKind, string>((FormatKind)3, StringDecoder2.GetString(1580248869)), new System.Collections.Generic.KeyValuePair<FormatKind, string>((FormatKind)4, StringDecoder2.GetString(1580248883)), new System.Collections.Generic.KeyValuePair<FormatKind, string>((FormatKind)5, StringDecoder2.GetString(1580249052))}, formatKindLabels, null);
    }

    private static void FillModeKindLabels()
    {
        // Four pairs cover ModeKind values 0 through 3; the trailing null argument is the same in
        // all four Fill methods.
        PairMaps<ModeKind, string>.FillBothWays(new System.Collections.Generic.KeyValuePair<ModeKind, string>[] {new System.Collections.Generic.KeyValuePair<ModeKind, string>((ModeKind)0, StringDecoder2.GetString(1580292987)), new System.Collections.Generic.KeyValuePair<ModeKind, string>((ModeKind)2, StringDecoder2.GetString(1580249064)), new System.Collections.Generic.KeyValuePair<ModeKind, string>((ModeKind)3, StringDecoder2.GetString(1580249058)), new System.Collections.Generic.KeyValuePair<ModeKind, string>((ModeKind)1, StringDecoder2.GetString(1580249079))}, modeKindLabels, null);
    }
}
