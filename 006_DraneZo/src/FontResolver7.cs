/*
 * Builds GDI+ fonts for font references, preferring a family from the supplied PrivateFontLoader
 * and falling back to installed families by name. The static constructor takes a snapshot of the
 * installed families once, and later lookups and fallbacks read only that snapshot. When a family
 * lacks the requested style, GetAvailableStyle picks the nearest style it does offer before any
 * Font is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

internal static class FontResolver7
{
    /// <summary>
    /// Keyed by family name. When two installed families share a name, the one enumerated later
    /// replaces the earlier one.
    /// </summary>
    private static readonly IDictionary<string, FontFamily> installedFamilies;

    static FontResolver7()
    {
        installedFamilies = new Dictionary<string, FontFamily>();
        foreach (FontFamily fontFamily in ((FontCollection)new InstalledFontCollection()).Families)
        {
            if (installedFamilies.ContainsKey(fontFamily.Name))
            {
                installedFamilies[fontFamily.Name] = fontFamily;
            }
            else
            {
                installedFamilies.Add(fontFamily.Name, fontFamily);
            }
        }
    }

    internal static Font CreateFont(IFontMetrics fontReference, float size, FontStyle style, PrivateFontLoader fontFamilyProvider)
    {
        // References whose font file sits in a search-path directory skip the loader and go
        // straight to lookup by name. Any exception from the loader or the Font constructor is
        // swallowed, so a failure there also ends in CreateFontSafe.
        if (!IsFromSearchPath(fontReference))
        {
            try
            {
                FontFamily fontFamily = fontFamilyProvider.GetFontFamily(fontReference);
                if (fontFamily != null)
                {
                    return new Font(fontFamily, size, GetAvailableStyle(fontFamily, style), GraphicsUnit.Point);
                }
            }
            catch (Exception)
            {
            }
        }
        return CreateFontSafe(fontReference.GetFontName(), size, style);
    }

    public static Font CreateFontSafe(string fontName, float size, FontStyle style)
    {
        try
        {
            return new Font(fontName, size, style, GraphicsUnit.Point);
        }
        catch (Exception)
        {
            // If the named font cannot be built, a fallback family is chosen and the style
            // adjusted to it. The result may then carry a different name or style from the one
            // requested.
            FontFamily fontFamily = FindFallbackFamily(fontName);
            FontStyle style2 = GetAvailableStyle(fontFamily, style);
            return new Font(fontFamily.Name, size, style2, GraphicsUnit.Point);
        }
    }

    private static FontFamily FindFallbackFamily(string fontName)
    {
        // Fallback order is the requested name, then a second fixed family name, then whichever
        // installed family the dictionary enumerates first. The exception is reached only when the
        // snapshot is empty.
        FontFamily fontFamily = FindFamily(fontName);
        if (fontFamily == null)
        {
            fontFamily = FindFamily(StringDecoder2.GetString(1580727311));
        }
        if (fontFamily == null)
        {
            fontFamily = GetFirstFamily();
        }
        if (fontFamily == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580494181));
        }
        return fontFamily;
    }

    private static FontStyle GetAvailableStyle(FontFamily family, FontStyle style)
    {
        if (family.IsStyleAvailable(style))
        {
            return style;
        }
        // Example: if Bold is missing but Bold | Italic is present, the result is Bold | Italic.
        // If Bold | Italic is missing, Italic is tried and then Bold. Styles that include
        // Underline or Strikeout match none of these cases and go straight to the general order
        // below.
        switch (style)
        {
        case FontStyle.Bold:
        case FontStyle.Italic:
            if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
            {
                return FontStyle.Bold | FontStyle.Italic;
            }
            break;
        case FontStyle.Bold | FontStyle.Italic:
            if (family.IsStyleAvailable(FontStyle.Italic))
            {
                return FontStyle.Italic;
            }
            if (family.IsStyleAvailable(FontStyle.Bold))
            {
                return FontStyle.Bold;
            }
            break;
        }
        if (family.IsStyleAvailable(FontStyle.Regular))
        {
            return FontStyle.Regular;
        }
        if (family.IsStyleAvailable(FontStyle.Bold))
        {
            return FontStyle.Bold;
        }
        if (family.IsStyleAvailable(FontStyle.Italic))
        {
            return FontStyle.Italic;
        }
        if (family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
        {
            return FontStyle.Bold | FontStyle.Italic;
        }
        // Reached only when the family offers none of the four basic styles.
        throw new InvalidOperationException(StringDecoder2.GetString(1580494105));
    }

    private static FontFamily FindFamily(string name)
    {
        if (!installedFamilies.ContainsKey(name))
        {
            return null;
        }
        return installedFamilies[name];
    }

    private static FontFamily GetFirstFamily()
    {
        foreach (FontFamily value in installedFamilies.Values)
        {
            return value;
        }
        return null;
    }

    private static bool IsFromSearchPath(IFontMetrics fontReference)
    {
        // Only a FontFileSource with a non-empty path can match. Its directory is compared with
        // each configured search path through DataHelpers.EqualsText.
        if (fontReference.GetFontFile() is FontFileSource fontFile)
        {
            string text = fontFile.GetFilePath();
            string fontPath = DataHelpers.HasText(text) ? Path.GetDirectoryName(text) : null;
            if (DataHelpers.HasText(fontPath))
            {
                string[] array = SearchPaths.GetSearchPaths();
                foreach (string value in array)
                {
                    if (DataHelpers.EqualsText(fontPath, value))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
