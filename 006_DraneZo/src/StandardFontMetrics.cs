using System;
using System.Collections.Generic;

/// <summary>
/// Built-in metrics of a standard font with fixed glyph widths.
/// </summary>
internal sealed class StandardFontMetrics : FontMetricsBase
{
    /// <summary>
    /// Font name.
    /// </summary>
    private static readonly string fontName = @"Times New Roman";

    /// <summary>
    /// Font family.
    /// </summary>
    private static readonly string fontFamily = @"Times New Roman";

    /// <summary>
    /// The list of the full font names associated with this font.
    /// </summary>
    private static List<string> fullNames = new()
    {
        "Times New Roman"
    };

    /// <summary>
    /// Postscript font name.
    /// </summary>
    private static readonly string postScriptName = "TimesNewRomanPSMT";

    /// <summary>
    /// These metrics are per-unit factors; every Compute method multiplies them by unitsPerEM
    /// without dividing. For example, with unitsPerEM 1000 the ascender is 562000.
    /// </summary>
    private static readonly int ascender = 562;
    private static readonly int descender = 426;

    private static readonly int leading = 629;
    private static readonly int italicAngle = -157;

    /// <summary>
    /// Only codes 32 through 255 are exposed by GetWidths.
    /// </summary>
    private static readonly int firstChar = 32;
    private static readonly int lastChar = 255;

    private static readonly int capHeight = 865;
    private static readonly int xHeight = 285;

    /// <summary>
    /// The table is indexed directly by character code, from 0 to 255. Codes below 32 and a few
    /// gaps in the upper range have width 0; every other code has width 600.
    /// </summary>
    private static readonly int[] widths = new int[256]
    {
        /*[0x0000] =*/0,
        /*[0x0001] =*/0,
        /*[0x0002] =*/0,
        /*[0x0003] =*/0,
        /*[0x0004] =*/0,
        /*[0x0005] =*/0,
        /*[0x0006] =*/0,
        /*[0x0007] =*/0,
        /*[0x0008] =*/0,
        /*[0x0009] =*/0,
        /*[0x000A] =*/0,
        /*[0x000B] =*/0,
        /*[0x000C] =*/0,
        /*[0x000D] =*/0,
        /*[0x000E] =*/0,
        /*[0x000F] =*/0,
        /*[0x0010] =*/0,
        /*[0x0011] =*/0,
        /*[0x0012] =*/0,
        /*[0x0013] =*/0,
        /*[0x0014] =*/0,
        /*[0x0015] =*/0,
        /*[0x0016] =*/0,
        /*[0x0017] =*/0,
        /*[0x0018] =*/0,
        /*[0x0019] =*/0,
        /*[0x001A] =*/0,
        /*[0x001B] =*/0,
        /*[0x001C] =*/0,
        /*[0x001D] =*/0,
        /*[0x001E] =*/0,
        /*[0x001F] =*/0,
        /*[0x0020] =*/600,
        /*[0x0021] =*/600,
        /*[0x0022] =*/600,
        /*[0x0023] =*/600,
        /*[0x0024] =*/600,
        /*[0x0025] =*/600,
        /*[0x0026] =*/600,
        /*[0x0027] =*/600,
        /*[0x0028] =*/600,
        /*[0x0029] =*/600,
        /*[0x002A] =*/600,
        /*[0x002B] =*/600,
        /*[0x002C] =*/600,
        /*[0x002D] =*/600,
        /*[0x002E] =*/600,
        /*[0x002F] =*/600,
        /*[0x0030] =*/600,
        /*[0x0031] =*/600,
        /*[0x0032] =*/600,
        /*[0x0033] =*/600,
        /*[0x0034] =*/600,
        /*[0x0035] =*/600,
        /*[0x0036] =*/600,
        /*[0x0037] =*/600,
        /*[0x0038] =*/600,
        /*[0x0039] =*/600,
        /*[0x003A] =*/600,
        /*[0x003B] =*/600,
        /*[0x003C] =*/600,
        /*[0x003D] =*/600,
        /*[0x003E] =*/600,
        /*[0x003F] =*/600,
        /*[0x0040] =*/600,
        /*[0x0041] =*/600,
        /*[0x0042] =*/600,
        /*[0x0043] =*/600,
        /*[0x0044] =*/600,
        /*[0x0045] =*/600,
        /*[0x0046] =*/600,
        /*[0x0047] =*/600,
        /*[0x0048] =*/600,
        /*[0x0049] =*/600,
        /*[0x004A] =*/600,
        /*[0x004B] =*/600,
        /*[0x004C] =*/600,
        /*[0x004D] =*/600,
        /*[0x004E] =*/600,
        /*[0x004F] =*/600,
        /*[0x0050] =*/600,
        /*[0x0051] =*/600,
        /*[0x0052] =*/600,
        /*[0x0053] =*/600,
        /*[0x0054] =*/600,
        /*[0x0055] =*/600,
        /*[0x0056] =*/600,
        /*[0x0057] =*/600,
        /*[0x0058] =*/600,
        /*[0x0059] =*/600,
        /*[0x005A] =*/600,
        /*[0x005B] =*/600,
        /*[0x005C] =*/600,
        /*[0x005D] =*/600,
        /*[0x005E] =*/600,
        /*[0x005F] =*/600,
        /*[0x0060] =*/600,
        /*[0x0061] =*/600,
        /*[0x0062] =*/600,
        /*[0x0063] =*/600,
        /*[0x0064] =*/600,
        /*[0x0065] =*/600,
        /*[0x0066] =*/600,
        /*[0x0067] =*/600,
        /*[0x0068] =*/600,
        /*[0x0069] =*/600,
        /*[0x006A] =*/600,
        /*[0x006B] =*/600,
        /*[0x006C] =*/600,
        /*[0x006D] =*/600,
        /*[0x006E] =*/600,
        /*[0x006F] =*/600,
        /*[0x0070] =*/600,
        /*[0x0071] =*/600,
        /*[0x0072] =*/600,
        /*[0x0073] =*/600,
        /*[0x0074] =*/600,
        /*[0x0075] =*/600,
        /*[0x0076] =*/600,
        /*[0x0077] =*/600,
        /*[0x0078] =*/600,
        /*[0x0079] =*/600,
        /*[0x007A] =*/600,
        /*[0x007B] =*/600,
        /*[0x007C] =*/600,
        /*[0x007D] =*/600,
        /*[0x007E] =*/600,
        /*[0x007F] =*/0,
        /*[0x0080] =*/600,
        /*[0x0081] =*/0,
        /*[0x0082] =*/600,
        /*[0x0083] =*/600,
        /*[0x0084] =*/600,
        /*[0x0085] =*/600,
        /*[0x0086] =*/600,
        /*[0x0087] =*/600,
        /*[0x0088] =*/600,
        /*[0x0089] =*/600,
        /*[0x008A] =*/600,
        /*[0x008B] =*/600,
        /*[0x008C] =*/600,
        /*[0x008D] =*/0,
        /*[0x008E] =*/600,
        /*[0x008F] =*/0,
        /*[0x0090] =*/0,
        /*[0x0091] =*/600,
        /*[0x0092] =*/600,
        /*[0x0093] =*/600,
        /*[0x0094] =*/600,
        /*[0x0095] =*/600,
        /*[0x0096] =*/600,
        /*[0x0097] =*/600,
        /*[0x0098] =*/600,
        /*[0x0099] =*/600,
        /*[0x009A] =*/600,
        /*[0x009B] =*/600,
        /*[0x009C] =*/600,
        /*[0x009D] =*/0,
        /*[0x009E] =*/600,
        /*[0x009F] =*/600,
        /*[0x00A0] =*/0,
        /*[0x00A1] =*/600,
        /*[0x00A2] =*/600,
        /*[0x00A3] =*/600,
        /*[0x00A4] =*/600,
        /*[0x00A5] =*/600,
        /*[0x00A6] =*/600,
        /*[0x00A7] =*/600,
        /*[0x00A8] =*/600,
        /*[0x00A9] =*/600,
        /*[0x00AA] =*/600,
        /*[0x00AB] =*/600,
        /*[0x00AC] =*/600,
        /*[0x00AD] =*/0,
        /*[0x00AE] =*/600,
        /*[0x00AF] =*/600,
        /*[0x00B0] =*/600,
        /*[0x00B1] =*/600,
        /*[0x00B2] =*/600,
        /*[0x00B3] =*/600,
        /*[0x00B4] =*/600,
        /*[0x00B5] =*/600,
        /*[0x00B6] =*/600,
        /*[0x00B7] =*/600,
        /*[0x00B8] =*/600,
        /*[0x00B9] =*/600,
        /*[0x00BA] =*/600,
        /*[0x00BB] =*/600,
        /*[0x00BC] =*/600,
        /*[0x00BD] =*/600,
        /*[0x00BE] =*/600,
        /*[0x00BF] =*/600,
        /*[0x00C0] =*/600,
        /*[0x00C1] =*/600,
        /*[0x00C2] =*/600,
        /*[0x00C3] =*/600,
        /*[0x00C4] =*/600,
        /*[0x00C5] =*/600,
        /*[0x00C6] =*/600,
        /*[0x00C7] =*/600,
        /*[0x00C8] =*/600,
        /*[0x00C9] =*/600,
        /*[0x00CA] =*/600,
        /*[0x00CB] =*/600,
        /*[0x00CC] =*/600,
        /*[0x00CD] =*/600,
        /*[0x00CE] =*/600,
        /*[0x00CF] =*/600,
        /*[0x00D0] =*/600,
        /*[0x00D1] =*/600,
        /*[0x00D2] =*/600,
        /*[0x00D3] =*/600,
        /*[0x00D4] =*/600,
        /*[0x00D5] =*/600,
        /*[0x00D6] =*/600,
        /*[0x00D7] =*/600,
        /*[0x00D8] =*/600,
        /*[0x00D9] =*/600,
        /*[0x00DA] =*/600,
        /*[0x00DB] =*/600,
        /*[0x00DC] =*/600,
        /*[0x00DD] =*/600,
        /*[0x00DE] =*/600,
        /*[0x00DF] =*/600,
        /*[0x00E0] =*/600,
        /*[0x00E1] =*/600,
        /*[0x00E2] =*/600,
        /*[0x00E3] =*/600,
        /*[0x00E4] =*/600,
        /*[0x00E5] =*/600,
        /*[0x00E6] =*/600,
        /*[0x00E7] =*/600,
        /*[0x00E8] =*/600,
        /*[0x00E9] =*/600,
        /*[0x00EA] =*/600,
        /*[0x00EB] =*/600,
        /*[0x00EC] =*/600,
        /*[0x00ED] =*/600,
        /*[0x00EE] =*/600,
        /*[0x00EF] =*/600,
        /*[0x00F0] =*/600,
        /*[0x00F1] =*/600,
        /*[0x00F2] =*/600,
        /*[0x00F3] =*/600,
        /*[0x00F4] =*/600,
        /*[0x00F5] =*/600,
        /*[0x00F6] =*/600,
        /*[0x00F7] =*/600,
        /*[0x00F8] =*/600,
        /*[0x00F9] =*/600,
        /*[0x00FA] =*/600,
        /*[0x00FB] =*/600,
        /*[0x00FC] =*/600,
        /*[0x00FD] =*/600,
        /*[0x00FE] =*/600,
        /*[0x00FF] =*/600,
    };

    /// <summary>
    /// Character mapping goes through this encoding; a result of 0 means the character is unmapped.
    /// </summary>
    private EncodingEntry encoding = EncodingEntry.FromName("TimesNewRomanPSMT");

    /// <summary>
    /// The flag is ignored; every instance returns the same static data.
    /// </summary>
    public StandardFontMetrics(bool full)
    {
    }

    public override string GetBaseFontName()
    {
        return postScriptName;
    }

    public override string GetFontName()
    {
        return fontName;
    }

    public override string GetResolvedName()
    {
        return GetFontName();
    }

    public override string GetSecondaryName()
    {
        return fontFamily;
    }

    /// <summary>
    /// The shared static list is returned as it is, so a caller that changes it changes it for
    /// every instance.
    /// </summary>
    public override List<string> GetFullNames()
    {
        return fullNames;
    }

    public override TypeKind GetFontKind()
    {
        return TypeKind.Horizontal;
    }

    public override int ComputeLeading(int unitsPerEM)
    {
        var value = unitsPerEM;
        // The result is not scaled back down, and int overflow is possible once unitsPerEM passes
        // about 3.8 million.
        return value * leading;
    }

    public override int ComputeAscender(int unitsPerEM)
    {
        var value = unitsPerEM;
        return value * ascender;
    }

    public override int ComputeItalicAngle(int unitsPerEM)
    {
        var value = unitsPerEM;
        // The stored angle is negative, so the product has the opposite sign to unitsPerEM.
        return value * italicAngle;
    }

    public override int ComputeDescender(int unitsPerEM)
    {
        var value = unitsPerEM;
        return value * descender;
    }

    public override int ComputeXHeight(int unitsPerEM)
    {
        var value = unitsPerEM;
        return value * xHeight;
    }

    public override int ComputeCapHeight(int unitsPerEM)
    {
        var value = unitsPerEM;
        return value * capHeight;
    }

    public int GetFirstChar() => firstChar;

    public int GetLastChar() => lastChar;

    public override int GetCharWidth(int ch, int unitsPerEM)
    {
        // No bounds check is made; a ch outside 0 to 255 throws IndexOutOfRangeException.
        return unitsPerEM * widths[ch];
    }

    public override int[] GetWidths()
    {
        // The length is last minus first plus one: 255 - 32 + 1 = 224 entries, where result[0] is
        // the width of code 32.
        var result = new int[GetLastChar() - GetFirstChar() + 1];
        Array.Copy(widths, GetFirstChar(), result, 0, GetLastChar() - GetFirstChar() + 1);
        return result;
    }

    public override bool HasKerning()
    {
        return false;
    }

    public override Dictionary<int, Dictionary<int, int>> GetKerningPairs()
    {
        // A new empty dictionary is returned on each call, which agrees with HasKerning returning
        // false.
        return new Dictionary<int, Dictionary<int, int>>();
    }

    public override char MapCharacter(char ch)
    {
        // The call is counted even when the character maps.
        Increment();
        char result = encoding.MapCharacter(ch);
        if (result != 0)
        {
            return result;
        }

        // An unmapped character is recorded and the separator is returned in its place, so the
        // caller never sees 0.
        AddGuess(ch);
        return GuessGame.Separator;
    }

    public override bool IsMappable(char ch)
    {
        return encoding.MapCharacter(ch) != 0;
    }
}
