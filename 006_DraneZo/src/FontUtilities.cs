using System;

/// <summary>
/// Guesses font family and weight from substrings of a font name.
/// </summary>
internal sealed class FontUtilities
{
    private static string[] familyNames;
    private static string[] thinMarkers;
    private static string[] mediumMarkers;
    private static string[] semiBoldMarkers;
    private static string[] boldMarkers;
    private static string[] extraBoldMarkers;
    
    static FontUtilities()
    {
        string[] array = new string[3] { GlyphMetrics.ItalicFaceName, GlyphMetrics.ObliqueFaceName, GlyphMetrics.FallbackFontName };
        familyNames = array;
        array = new string[1] { "symbol" };
        thinMarkers = array;
        array = new string[1] { "pdfasposezapfdingbats" };
        mediumMarkers = array;
        semiBoldMarkers = new string[2] { "regular", "italic" };
        boldMarkers = new string[1] { "bold" };
        extraBoldMarkers = new string[6] { "medium", "narrow", "black", "heavy", "wide", "ultra" };
    }

    /// <summary>
    /// Numbers are floored to the hundred and clamped: "750" gives 700, "50" gives 100, "1200"
    /// gives 900.
    /// </summary>
    public static int ParseWeight(string style)
    {
        int weight = 400;
        try
        {
            int num = int.Parse(style);
            weight = num;
            weight = weight / 100 * 100;
            weight = Math.Max(weight, 100);
            weight = Math.Min(weight, 900);
        }
        catch (Exception ex)
        {
            // Only non-numeric text falls back to the names "regular" (400) and "bold" (700),
            // which match case-sensitively; other errors, such as null or overflow, are rethrown.
            if (ex is FormatException)
            {
                if (style.Equals("regular"))
                {
                    weight = 400;
                }
                else
                {
                    if (!style.Equals("bold"))
                    {
                        throw new ArgumentException("unknown style:" + style + "\nMust be normal, bold or number");
                    }

                    weight = 700;
                }
            }
            else
            {
                throw;
            }
        }

        return weight;
    }

    public static string RemoveWhitespace(string chars)
    {
        if (chars != null)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder(chars.Length);
            int i = 0;
            for (int l = chars.Length; i < l; i++)
            {
                char c = chars[i];
                // Only space, CR, LF and tab are removed; other Unicode whitespace stays.
                if (c != ' ' && c != '\r' && c != '\n' && c != '\t')
                {
                    s.Append(c);
                }
            }

            return s.ToString();
        }

        return chars;
    }

    public static string ClassifyFamily(string fontName)
    {
        if (fontName != null)
        {
            int i = 0;
            while (i < familyNames.Length)
            {
                // Any family marker found maps to the italic face name, not to the marker itself.
                if (fontName.IndexOf(familyNames[i]) != -1)
                {
                    return GlyphMetrics.ItalicFaceName;
                }

                i++;
            }
        }

        return GlyphMetrics.DefaultFontName;
    }

    /// <summary>
    /// Groups are checked in order and a later match overrides an earlier one, so thin markers win
    /// over all others. The name must be non-null, and matching is case-sensitive, so it must
    /// already be lowercase.
    /// </summary>
    public static int ClassifyStyle(string normalizedFontName)
    {
        int weight = GlyphMetrics.NormalWeight;
        for (int i = 0; i < boldMarkers.Length; i++)
        {
            if (normalizedFontName.IndexOf(boldMarkers[i]) != -1)
            {
                weight = GlyphMetrics.BoldWeight;
                break;
            }
        }

        int j = 0;
        while (j < mediumMarkers.Length)
        {
            if (normalizedFontName.IndexOf(mediumMarkers[j]) != -1)
            {
                weight = GlyphMetrics.NormalWeight + 100;
                break;
            }

            j++;
        }

        int k = 0;
        while (k < semiBoldMarkers.Length)
        {
            if (normalizedFontName.IndexOf(semiBoldMarkers[k]) != -1)
            {
                weight = GlyphMetrics.BoldWeight - 100;
                break;
            }

            k++;
        }

        int n = 0;
        while (n < extraBoldMarkers.Length)
        {
            if (normalizedFontName.IndexOf(extraBoldMarkers[n]) != -1)
            {
                weight = GlyphMetrics.ExtraBoldWeight;
                break;
            }

            n++;
        }
        int m = 0;
        while (m < thinMarkers.Length)
        {
            if (normalizedFontName.IndexOf(thinMarkers[m]) != -1)
            {
                weight = GlyphMetrics.ThinWeight;
                break;
            }

            m++;
        }

        return weight;
    }
}
