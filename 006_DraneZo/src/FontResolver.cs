/*
 * Builds System.Drawing fonts, sized in pixels, from a TextFont. CreateFont first tries the family
 * from the optional cache, unless the font's file sits in one of the configured font directories.
 * If that path is skipped, yields nothing or throws, it falls back to CreateFontFallback by name.
 * The fallback swaps in an installed family when the by-name constructor throws, and
 * ResolveAvailableStyle picks the nearest style that family supports. Installed families are read
 * once into a name-keyed table when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

internal static class FontResolver
{
    /// <summary>
    /// Built once by the static initializer. Keys are case-sensitive family names, and a later
    /// family with the same name replaces an earlier one.
    /// </summary>
    private static readonly Dictionary<string, FontFamily> installedFamilies = LoadInstalledFamilies();

    public static Font CreateFont(TextFont textState, TemporaryFontLoader? fontCache)
    {
        FontFamily fontFamily = null;
        if (!IsCustomFontSource(textState))
        {
            try
            {
                // Any exception from the cache or from building the Font is swallowed, so the
                // name-based path still runs.
                fontFamily = fontCache?.GetFontFamily(textState);
                if (fontFamily != null)
                {
                    return new Font(fontFamily, textState.GetSize(), ResolveAvailableStyle(fontFamily, textState.GetStyle()), GraphicsUnit.Pixel);
                }
            }
            catch (Exception)
            {
            }
        }
        return CreateFontFallback(textState.GetFontName(), textState.GetSize(), textState.GetStyle());
    }

    public static Font CreateFontFallback(string fontFamilyName, float size, FontStyle style)
    {
        try
        {
            Font result = new Font(fontFamilyName, size, style, GraphicsUnit.Pixel);
            return result;
        }
        catch (Exception)
        {
            // Reached only when the by-name constructor throws. The requested style is then
            // narrowed to one the substitute family supports.
            FontFamily fallbackFontFamily = ResolveFallbackFamily(fontFamilyName);
            FontStyle fallbackFontStyle = ResolveAvailableStyle(fallbackFontFamily, style);
            Font result = new Font(fallbackFontFamily.Name, size, fallbackFontStyle, GraphicsUnit.Pixel);
            return result;
        }
    }

    private static FontFamily ResolveFallbackFamily(string requestedFontFamilyName)
    {
        // Tries the requested name among installed families, then one fixed decoded name, then
        // whichever installed family comes first. If no families are installed at all, it throws
        // InvalidOperationException.
        return FindFamily(requestedFontFamilyName) ?? FindFamily(StringDecoder2.GetString(1580727311)) ?? GetFirstFamily() ?? throw new InvalidOperationException(StringDecoder2.GetString(1580494181));
    }

    private static FontStyle ResolveAvailableStyle(FontFamily fontFamily, FontStyle desiredStyle)
    {
        if (fontFamily.IsStyleAvailable(desiredStyle))
        {
            return desiredStyle;
        }
        // Example: Bold on a family offering only Italic and Bold|Italic gives Bold|Italic.
        // Bold|Italic on a family with Bold but not Italic gives Bold. A style carrying Underline
        // or Strikeout flags matches no case and goes straight to the general order below.
        switch (desiredStyle)
        {
            case FontStyle.Bold:
            case FontStyle.Italic:
                if (fontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                {
                    return FontStyle.Bold | FontStyle.Italic;
                }
                break;
            case FontStyle.Bold | FontStyle.Italic:
				if (fontFamily.IsStyleAvailable(FontStyle.Italic))
				{
					return FontStyle.Italic;
				}
				if (fontFamily.IsStyleAvailable(FontStyle.Bold))
                {
                    return FontStyle.Bold;
                }
                break;
        }
		// The general order is Regular, Bold, Italic, then Bold|Italic; if none of them is
		// available, the method throws.
		if (fontFamily.IsStyleAvailable(FontStyle.Regular))
        {
            return FontStyle.Regular;
        }
		if (fontFamily.IsStyleAvailable(FontStyle.Bold))
		{
			return FontStyle.Bold;
		}
		if (fontFamily.IsStyleAvailable(FontStyle.Italic))
		{
			return FontStyle.Italic;
		}
		if (fontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
		{
			return FontStyle.Bold | FontStyle.Italic;
		}
        throw new InvalidOperationException(StringDecoder2.GetString(1580494105));
    }

    private static FontFamily? FindFamily(string fontFamilyName)
    {
        if (!installedFamilies.TryGetValue(fontFamilyName, out FontFamily value))
        {
            return null;
        }
        return value;
    }

    private static FontFamily? GetFirstFamily()
    {
        using Dictionary<string, FontFamily>.ValueCollection.Enumerator enumerator = installedFamilies.Values.GetEnumerator();
        // Returns whichever value the dictionary's enumerator yields first, or null when the table
        // is empty.
        if (enumerator.MoveNext())
        {
            return enumerator.Current;
        }
        return null;
    }

    private static bool IsCustomFontSource(TextFont textState)
    {
        // A font counts as custom only if its source is a FileStreamSource2 with a path whose
        // directory equals one of FontConfiguration's font paths.
        if (textState.GetFont().GetSource() is FileStreamSource2 source && source.GetPath() is { } text2)
        {
            string path = (UtilityHelpers.HasLength(text2) ? Path.GetDirectoryName(text2) : ((string)null));
            if (UtilityHelpers.HasLength(path))
            {
                foreach (string current in FontConfiguration.GetInstance().GetFontPaths())
				{
                    if (UtilityHelpers.AreEqual(path, current))
                    {
                        return true;
                    }
				}
            }
            return false;
        }
        return false;
    }

    private static Dictionary<string, FontFamily> LoadInstalledFamilies()
    {
        InstalledFontCollection installedFontCollection = new InstalledFontCollection();
        Dictionary<string, FontFamily> dictionary = new Dictionary<string, FontFamily>();
        foreach (FontFamily fontFamily in installedFontCollection.Families)
        {
            dictionary[fontFamily.Name] = fontFamily;
        }
        return dictionary;
    }
}
