/*
 * Builds point-sized System.Drawing fonts that fall back when a request cannot be met.
 * CreateFontFromName resolves a family through FindFamily, and CreateFont first tries the
 * requested style. If construction throws, GetAvailableStyle picks a style the family supports and
 * the font is built once more, with any second failure passed on to the caller.
 */
using System;

internal static class FontFactory4
{
    public static System.Drawing.Font CreateFont(System.Drawing.FontFamily family, float size, System.Drawing.FontStyle style)
    {
        try
        {
            return new System.Drawing.Font(family, size, style, System.Drawing.GraphicsUnit.Point);
        }
        catch (Exception)
        {
            System.Drawing.FontStyle availableStyle = GetAvailableStyle(family, style);
            return new System.Drawing.Font(family, size, availableStyle, System.Drawing.GraphicsUnit.Point);
        }
    }

    public static System.Drawing.Font CreateFontFromName(string familyName, float size, System.Drawing.FontStyle style)
    {
        return CreateFont(FindFamily(familyName), size, style);
    }

    /// <summary>
    /// Tries the named family, then Microsoft Sans Serif, then InstalledFonts.GetDefault, and
    /// throws InvalidOperationException only when all three give null.
    /// </summary>
    private static System.Drawing.FontFamily FindFamily(string familyName)
    {
        return InstalledFonts.Find(familyName) ??

            InstalledFonts.Find("Microsoft Sans Serif")
            ?? InstalledFonts.GetDefault()
            ?? throw new System.InvalidOperationException("FontFamily could not be found in the system.");
    }

    /// <summary>
    /// Returns the requested style if the family has it. Otherwise Bold or Italic alone move to
    /// Bold|Italic, and Bold|Italic falls to Italic and then Bold. Every case then tries Regular,
    /// Bold, Italic and Bold|Italic in that order. For Bold on a family with only Italic and
    /// Bold|Italic, the result is Bold|Italic.
    /// </summary>
    private static System.Drawing.FontStyle GetAvailableStyle(
        System.Drawing.FontFamily family,
        System.Drawing.FontStyle style)
    {
        if (family.IsStyleAvailable(style))
        {
            return style;
        }

        // Styles carrying Underline or Strikeout match no case and go straight to the general
        // order below.
        switch (style)
        {
            case System.Drawing.FontStyle.Bold:
            case System.Drawing.FontStyle.Italic:
            if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
            {
                return System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
            }

            break;
            case System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic:
            if (family.IsStyleAvailable(System.Drawing.FontStyle.Italic))
            {
                return System.Drawing.FontStyle.Italic;
            }

            if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold))
            {
                return System.Drawing.FontStyle.Bold;
            }

            break;
        }

        if (family.IsStyleAvailable(System.Drawing.FontStyle.Regular))
        {
            return System.Drawing.FontStyle.Regular;
        }

        if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold))
        {
            return System.Drawing.FontStyle.Bold;
        }

        if (family.IsStyleAvailable(System.Drawing.FontStyle.Italic))
        {
            return System.Drawing.FontStyle.Italic;
        }

        if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
        {
            return System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
        }

        throw new System.InvalidOperationException("None of the font styles are available.");
    }
}
