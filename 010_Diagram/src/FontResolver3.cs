/*
 * Builds GDI+ fonts measured in inches for a text measurer. A static constructor caches the
 * installed families by name once per process. CreateFont tries a family from the private registry
 * unless the measurer's metrics come from a file in a platform search directory. Otherwise, or on
 * failure, it calls CreateFontOrFallback, which builds the font by name and, if that throws, swaps
 * in an installed family and a style that family supports.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

[NameHint("Manual porting by design.")]
internal sealed class FontResolver3
{
    /// <summary>
    /// Keyed by family name and only read after the static constructor; a duplicate name keeps the
    /// last family enumerated.
    /// </summary>
    private static readonly Hashtable installedFamilies = new Hashtable();
    private FontResolver3()
    {
    }
    static FontResolver3()
    {
        FontFamily[] families = new InstalledFontCollection().Families;
        foreach (var family in families)
        {
            installedFamilies[family.Name] = family;
        }
    }

    public static Font CreateFont(TextMeasurer measurer, PrivateFontRegistry registry)
    {
        // Fonts whose file sits in a search directory skip the registry and are built by name.
        if (!IsSystemFontFile(measurer))
        {
            try
            {
                var family = registry.GetFontFamily(measurer);
                if (family != null)
                {
                    return new Font(family, measurer.FontSize(), GetAvailableStyle(family, measurer.FontStyle()), GraphicsUnit.Inch);
                }
            }
            catch (Exception)
            {
            }
        }
        // A registry exception or a null family also ends here, so registry failures do not escape
        // CreateFont.
        return CreateFontOrFallback(measurer.FontName(), measurer.FontSize(), measurer.FontStyle());
    }

    public static Font CreateFontOrFallback(String name, float size, FontStyle style)
    {
        try
        {
            return new Font(name, size, style, GraphicsUnit.Inch);
        }
        catch (Exception)
        {
            // Building by name failed, so substitute a family and lower the style to one that
            // family offers.
            var family = ResolveFontFamily(name);
            var availableStyle = GetAvailableStyle(family, style);
            return new Font(family.Name, size, availableStyle, GraphicsUnit.Inch);
        }
    }

    private static FontFamily ResolveFontFamily(String name)
    {
        FontFamily family = FindInstalledFamily(name);
        if (family == null)
        {
            // Next comes a fixed name from the string table, then the first cached family; with no
            // installed fonts at all this throws.
            family = FindInstalledFamily(StringTable.GetString2(-231458126));
        }

        if (family == null)
        {
            family = GetFirstInstalledFamily();
        }

        if (family == null)
        {
            throw new InvalidOperationException(StringTable.GetString2(-231306673));
        }

        return family;
    }

    private static FontStyle GetAvailableStyle(FontFamily family, FontStyle style)
    {
        if (family.IsStyleAvailable(style)) 
        {
            return style;
        }

        // Example: a missing Bold tries Bold|Italic first, and a missing Bold|Italic tries Italic
        // and then Bold; other combinations such as Underline go straight to the generic order
        // below.
        switch (style) 
        {
            case FontStyle.Italic | FontStyle.Bold:
                if (family.IsStyleAvailable(FontStyle.Italic)) 
                {
                    return FontStyle.Italic;
                }

                if (family.IsStyleAvailable(FontStyle.Bold)) 
                {
                    return FontStyle.Bold;
                }
                break;
            case FontStyle.Bold:
            case FontStyle.Italic:
                if (family.IsStyleAvailable(FontStyle.Italic | FontStyle.Bold)) 
                {
                    return FontStyle.Italic | FontStyle.Bold;
                }
                break;
        }

        // Generic order is Regular, Bold, Italic, Bold|Italic; a family with none of these throws.
        if (family.IsStyleAvailable(FontStyle.Regular)) 
        {
            return FontStyle.Regular;
        } 
        else if (family.IsStyleAvailable(FontStyle.Bold)) 
        {
            return FontStyle.Bold;
        } 
        else if (family.IsStyleAvailable(FontStyle.Italic)) 
        {
            return FontStyle.Italic;
        } 
        else if (family.IsStyleAvailable(FontStyle.Italic | FontStyle.Bold)) 
        {
            return FontStyle.Italic | FontStyle.Bold;
        } 
        else
            throw new InvalidOperationException(StringTable.GetString2(-231306717));
    }

    private static FontFamily FindInstalledFamily(string name)
    {
        // An unknown name yields null, which ResolveFontFamily treats as not found; default
        // Hashtable string keys match case-sensitively.
        return (FontFamily)installedFamilies[name];
    }

    private static FontFamily GetFirstInstalledFamily()
    {
        // Returns the first value in Hashtable enumeration order, which is neither alphabetical
        // nor install order.
        foreach (var family in installedFamilies.Values)
        {
            return (FontFamily)family;
        }

        return null;
    }

    private static Boolean IsSystemFontFile(TextMeasurer measurer)
    {
        // Only file-backed metrics can count as system fonts; any other source is treated as
        // private.
        if (measurer.Metrics().sfh() is FileStreamSource)
        {
            return IsInSearchPath((FileStreamSource)measurer.Metrics().sfh());
        }
        return false;
    }

    private static Boolean IsInSearchPath(FileStreamSource source)
    {
        var filePath = source.GetPath();
        // The directory of the font file is compared, not the full file path.
        var path = DataConversionHelper.HasContent(filePath) ? Path.GetDirectoryName(filePath) : null;
        var found = false;
        System.Collections.ArrayList searchPaths = PlatformUtil.GetSearchPaths();
        foreach (string searchPath in searchPaths)
        {
            if (DataConversionHelper.EqualsByTextRule(path, searchPath))
            {
                found = true;
                break;
            }
        }
        // The HasContent check keeps an empty path false, however EqualsByTextRule treats null.
        return DataConversionHelper.HasContent(path) && found;
    }
}
