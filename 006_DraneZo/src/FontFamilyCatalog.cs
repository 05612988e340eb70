/// <summary>
/// Classifies font descriptions by plain substring tests into a numeric or named weight, a script
/// kind and a width category chosen from keyword lists. All members are static and share the
/// keyword arrays below.
/// </summary>
internal sealed class FontFamilyCatalog
{
    /// <summary>
    /// Any of these three keys found in a family name yields ScriptPrimary, whichever one matched.
    /// </summary>
    private static string[] scriptKeys = new string[3] { ConstantTable.ScriptPrimary, ConstantTable.ScriptSecondary, ConstantTable.ScriptTertiary };

    private static string[] extraKeys = new string[1] { "extra" };

    private static string[] condensedKeys = new string[1] { "condensed" };

    private static string[] narrowKeys = new string[2] { "narrow", "compact" };

    private static string[] ultraKeys = new string[1] { "ultra" };

    /// <summary>
    /// Keys match as case-sensitive substrings anywhere in the text, so "semibold" counts as wide
    /// here.
    /// </summary>
    private static string[] wideKeys = new string[6] { "wide", "extended", "black", "heavy", "fat", "semibold" };

    /// <summary>
    /// Digits are rounded down to a hundred and clamped to 100..900: "450" gives 400, "50" gives
    /// 100, "1000" gives 900, "-250" gives 100.
    /// </summary>
    public static int ParseWeight(string weight)
    {
        int num = 400;
        try
        {
            num = int.Parse(weight);
            num = num / 100 * 100;
            num = System.Math.Max(num, 100);
            num = System.Math.Min(num, 900);
        }
        catch (System.Exception ex)
        {
            // Only FormatException falls back to the names; null or overflowing input keeps its
            // own exception.
            if (!(ex is System.FormatException))
            {
                throw;
            }
            // Names are matched exactly and case-sensitively, and "semibold" maps to 700.
            if (weight.Equals("normal"))
            {
                num = 400;
            }
            else if (weight.Equals("semibold"))
            {
                num = 700;
            }
            else
            {
                throw new System.ArgumentException("'" + weight + "' - invalid weight");
            }
        }
        return num;
    }

    /// <summary>
    /// Removes only space, CR, LF and tab, leaving other whitespace; null is returned as null.
    /// </summary>
    public static string StripWhitespace(string cssCharset)
    {
        if (cssCharset != null)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(cssCharset.Length);
            for (int i = 0; i < cssCharset.Length; i++)
            {
                char c = cssCharset[i];
                if (c != ' ' && c != '\r' && c != '\n' && c != '\t')
                {
                    stringBuilder.Append(c);
                }
            }
            return stringBuilder.ToString();
        }
        return cssCharset;
    }

    public static string GetScriptKind(string fontFamily)
    {
        if (fontFamily != null)
        {
            for (int i = 0; i < scriptKeys.Length; i++)
            {
                if (fontFamily.IndexOf(scriptKeys[i]) != -1)
                {
                    return ConstantTable.ScriptPrimary;
                }
            }
        }
        return ConstantTable.ScriptDefault;
    }

    /// <summary>
    /// Each later list overrides the earlier ones, so precedence runs extra, wide, narrow,
    /// condensed, ultra: "ultra condensed" ends as NormalCategory + 100 and "extra condensed" as
    /// ExtraCategory.
    /// </summary>
    public static int GetFontCategory(string css)
    {
        int num = ConstantTable.NormalCategory;
        for (int i = 0; i < ultraKeys.Length; i++)
        {
            if (css.IndexOf(ultraKeys[i]) != -1)
            {
                num = ConstantTable.UltraCategory;
                break;
            }
        }
        for (int j = 0; j < condensedKeys.Length; j++)
        {
            if (css.IndexOf(condensedKeys[j]) != -1)
            {
                num = ConstantTable.NormalCategory + 100;
                break;
            }
        }
        for (int k = 0; k < narrowKeys.Length; k++)
        {
            if (css.IndexOf(narrowKeys[k]) != -1)
            {
                num = ConstantTable.UltraCategory - 100;
                break;
            }
        }
        for (int l = 0; l < wideKeys.Length; l++)
        {
            if (css.IndexOf(wideKeys[l]) != -1)
            {
                num = ConstantTable.WideCategory;
                break;
            }
        }
        for (int m = 0; m < extraKeys.Length; m++)
        {
            if (css.IndexOf(extraKeys[m]) != -1)
            {
                num = ConstantTable.ExtraCategory;
                break;
            }
        }
        return num;
    }
}
