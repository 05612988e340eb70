using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;
using System;

/// <summary>
/// Resolves fallback fonts for CJK text.
/// </summary>
internal sealed class CjkFontResolver
{
    private PageRenderer2 renderer;

    protected static UnicodeRange[] cjkRanges;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="document">Renderer whose fonts are processed.</param>
    public CjkFontResolver(PageRenderer2 document)
    {
        this.renderer = document;
    }

    /// <summary>
    /// Registers replacement fonts for the fonts that were not resolved.
    /// </summary>
    public void RegisterFallbackFonts()
    {
        IFontHost name = null;
        OpenTypeFont font = null;

        // With no unresolved fonts there is nothing to register, and the cache clear at the end is
        // skipped as well.
        if (renderer.GetContent().GetResolvedSettings().__n2f1780dd500620843053fdec().ankk().ankr().Count == 0)
        {
            return;
        }

        // Process all fonts.
        foreach (IFontHost font_name in renderer.GetContent().GetResolvedSettings().__n2f1780dd500620843053fdec().ankk().ankr().ddzs())
        {
            name = font_name;
            // The dictionary value for each unresolved font is the list of characters it must
            // cover; a font with no covering replacement is left unregistered.
            OpenTypeFont fontReplace = FindMatchingFont(name, renderer.GetContent().GetResolvedSettings().__n2f1780dd500620843053fdec().ankk().ankr()[name]);

            if (fontReplace == null)
            {
                continue;
            }
            
            font = fontReplace;

            // Register the replacement.
            FontResourceRegistry settings = new FontResourceRegistry(name, font);
            renderer.GetContent().GetResolvedSettings().__n2f1780dd500620843053fdec().ankc().__nf1cc5f0375f120d584a2227d(name, settings);
        }

        // The unresolved-font cache is cleared only after every entry has been tried, so a font
        // that found no replacement is not retried on a later call.
        renderer.GetContent().GetResolvedSettings().__n2f1780dd500620843053fdec().ankn(ResourceCacheKind.NotResolvedNewTtfFonts);
    }

    /// <summary>
    /// Replace pre-defined Ttf font by its replacement, if exists.
    /// </summary>
    /// <param name="text">Text instance.</param>
    /// <param name="defaultFont">Default Ttf font.</param>
    /// <returns></returns>
    public IDocumentNode3 ResolveFont(ElementBinder text, IFontHost defaultFont)
    {
        // Get most probably font replacer.
        List<OpenTypeFont> result = GetCandidateFonts(defaultFont, text);

        // Replace default font by its replacer.
        if (result.Count != 0)
        {
            // The first candidate wins; GetCandidateFonts adds the default CJK font before the
            // named one, so it takes priority when both cover the text.
            OpenTypeFont replacer = result[0];

            for (int i = 0; i < text.GetElements().Count; i++)
            {
                // Every element is re-encoded through the replacer, so glyph codes match the font
                // that is returned rather than the original.
                text.GetElements()[i].fxnl(replacer.Encoding().__n6c56795844fed1100412af61(text.GetElements()[i].__nb045120e38648feb11e79966()));
            }

            return replacer;
        }
        else
        {
            // With no candidate the text keeps its elements unchanged and the original font's
            // metrics are used.
            return defaultFont.GetMetrics();
        }
    }

    /// <summary>
    /// Find a replacement font for the given font.
    /// </summary>
    /// <param name="key">Ttf font case.</param>
    /// <param name="value">Ttf font symbols.</param>
    protected OpenTypeFont FindMatchingFont(IFontHost key, List<char> value)
    {
        // Try to read items, that have been stored in resolver.
        FontResourceRegistry settings;
        // Without an entry already stored for this font in the resolver there is nothing to
        // compare against, so no replacement is returned.
        if (!renderer.GetContent().GetResolvedSettings().__n2f1780dd500620843053fdec().ankc().__nc7632b049fb7ba6c806e6306(
            key, out settings))
        {
            return null;
        }

        // Browse the list of available replacers.
        foreach (OpenTypeFont font in settings.GetResources())
        {
            // Check, whether the replacer contains all necessary symbols.
            foreach (OpenTypeFont replace in GetCandidateFonts(key, value))
            {
                // A candidate is accepted only if its code points include every code point of the
                // stored resource, not merely the requested characters.
                if (CoversSameCodePoints(replace, font))
                {
                    return replace;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Compare symbols in two fonts.
    /// </summary>
    /// <param name="first">First font to compare.</param>
    /// <param name="second">Second font to compare.</param>
    /// <returns>True, if the first font contains all symbols of the second.</returns>
    protected bool CoversSameCodePoints(OpenTypeFont first, OpenTypeFont second)
    {
        // A font with no usable cmap cannot be compared, so the check fails rather than assuming
        // coverage.
        ComponentRecord2 fFirst = GetFontDescriptor(first);
        if (fFirst == null)
        {
            return false;
        }

        ComponentRecord2 fSecond = GetFontDescriptor(second);
        if (fSecond == null)
        {
            return false;
        }

        var alSymbols = fFirst.GetOffsets();

        // Each offset of the second font must appear in the first; an empty second set therefore
        // yields true.
        foreach (uint ch2 in fSecond.GetOffsets())
        {
            if (!alSymbols.Contains(ch2))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Get font 'cmap' CMAP.
    /// </summary>
    /// <param name="font">Font object to get cmap for.</param>
    /// <returns>Font associated cmap.</returns>
    protected ComponentRecord2 GetFontDescriptor(OpenTypeFont font)
    {
        // Without a cmap table there is no mapping to read, and null tells callers the font cannot
        // be checked.
        if (font.GetTables().GetMenu() == null)
        {
            return null;
        }

        ComponentRecord2 cmap = font.GetTables().GetMenu().GetPrimaryEntry();

        // When no primary subtable exists, the first non-empty subtable in listing order is used
        // instead.
        if (cmap == null)
        {
            foreach (var pair in font.GetTables().GetMenu().GetAllEntries())
            {
                ComponentRecord2[] cmaps = font.GetTables().GetMenu().GetEntries(pair.GetPlatformId(), pair.GetEncodingId());

                if (cmaps.Length > 0)
                {
                    cmap = cmaps[0];
                    break;
                }
            }
        }

        return cmap;
    }

    /// <summary>
    /// Find fonts, that contain necessary symbols.
    /// </summary>
    /// <param name="defaultFont">Default TTF font.</param>
    /// <param name="chars">List with symbols.</param>
    /// <returns>List with fonts, that contains all necessary symbols.</returns>
    protected List<OpenTypeFont> GetCandidateFonts(IFontHost defaultFont, List<char> chars)
    {
        int charCode;
        List<OpenTypeFont> result = new List<OpenTypeFont>();

        // Only wrapped PDF fonts that ask for fallback go through the CJK search; for them the
        // system font path below is never tried.
        if (defaultFont is PdfFontWrapper)
        {
            if (((PdfFontWrapper)defaultFont).ShouldUseFallback())
            {
                // Resolve, if CJK text.
                foreach (char ch in chars)
                {
                    // Each char is one UTF-16 unit, so surrogate halves never fall in the
                    // supplementary ranges above 0xFFFF; only BMP ideographs trigger the search
                    // here.
                    charCode = ch;

                    if (IsCjkCodePoint(charCode))
                    {
                        AddFallbackFont(result, chars);
                        // One CJK character is enough to start the search, which then checks the
                        // whole list for coverage.
                        break;
                    }
                }

                return result;
            }
        }

        // For other fonts, a configured system font is offered when it is enabled, has a name and
        // covers every character.
        string systemFontName = FontCatalog.aldb().aldf();

        if (FontCatalog.aldb().aldh() && !string.IsNullOrEmpty(systemFontName))
        {
            Font font = LoadFont(systemFontName);

            if(font == null)
            {
                return result;
            }

            if (CoversText(font, chars))
            {
                result.Add(font.hleg() as OpenTypeFont);
            }
        }

        return result;
    }

    /// <summary>
    /// Find fonts, that contain necessary symbols.
    /// </summary>
    /// <param name="defaultFont">Default TTF font.</param>
    /// <param name="chars">List with symbols.</param>
    /// <returns>List with fonts, that contains all necessary symbols.</returns>
    protected List<OpenTypeFont> GetCandidateFonts(IFontHost defaultFont, ElementBinder chars)
    {
        List<OpenTypeFont> result = new List<OpenTypeFont>();

        if (defaultFont is PdfFontWrapper)
        {
            if (((PdfFontWrapper)defaultFont).ShouldUseFallback())
            {
                // Resolve, if CJK text.
                for (int i = 0; i < chars.GetElements().Count; i++)
                {
                    // Unlike the char list overload, this one does not fall back to the configured
                    // system font, so it can return an empty list for non-CJK fonts.
                    if (IsCjkCodePoint(chars.GetElements()[i].__nb045120e38648feb11e79966()))
                    {
                        AddFallbackFont(result, chars);
                        break;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Fill font collection by special fonts.
    /// </summary>
    /// <param name="fonts">List of resulting fonts.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddFallbackFont(List<OpenTypeFont> fonts, List<char> chars)
    {
        AddDefaultFont(fonts, chars);

        // Both the default and the named font may be added; callers use the first entry, so order
        // matters.
        AddNamedFont(StringDecoder2.GetString(1580379404), fonts, chars);
    }

    /// <summary>
    /// Fill font collection by special fonts.
    /// </summary>
    /// <param name="fonts">List of resulting fonts.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddFallbackFont(List<OpenTypeFont> fonts, ElementBinder chars)
    {
        AddDefaultFont(fonts, chars);

        AddNamedFont(StringDecoder2.GetString(1580379404), fonts, chars);
    }

    /// <summary>
    /// Add font to font collection.
    /// </summary>
    /// <param name="fontName">Font name.</param>
    /// <param name="fonts">Font collection.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddNamedFont(string fontName, List<OpenTypeFont> fonts, List<char> chars)
    {
        // Try to find font.
        Font font = LoadFont(fontName);

        if (font == null)
        {
            return;
        }

        if (CoversText(font, chars))
        {
            fonts.Add(font.hleg() as OpenTypeFont);
        }
    }

    /// <summary>
    /// Add font to font collection.
    /// </summary>
    /// <param name="fontName">Font name.</param>
    /// <param name="fonts">Font collection.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddNamedFont(string fontName, List<OpenTypeFont> fonts, ElementBinder chars)
    {
        // Try to find font.
        Font font = LoadFont(fontName);

        if (font == null)
        {
            return;
        }

        if (CoversText(font, chars))
        {
            fonts.Add(font.hleg() as OpenTypeFont);
        }
    }

    /// <summary>
    /// Find font by its name.
    /// </summary>
    /// <param name="name">The name of the system font.</param>
    /// <returns>Wanted font. Null, if there is no such font.</returns>
    protected Font LoadFont(string name)
    {
        // A missing font is an expected outcome and becomes null, so callers can try an
        // alternative without handling exceptions.
        try
        {
            // Try to lookup system font.
            return FontRepository.FindFont(name);
        }
        catch (FontNotFoundException)
        {
            return null;
        }
    }

    /// <summary>
    /// Add specific font to list, that contains all necessary symbols.
    /// </summary>
    /// <param name="font">Font for checking.</param>
    /// <param name="fonts">List of resulting fonts.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddFontIfCovers(Font font, List<OpenTypeFont> fonts, List<char> chars)
    {
        if (CoversText(font, chars))
        {
            fonts.Add(font.hleg() as OpenTypeFont);
        }
    }

    /// <summary>
    /// Add specific font to list, that contains all necessary symbols.
    /// </summary>
    /// <param name="font">Font for checking.</param>
    /// <param name="fonts">List of resulting fonts.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddFontIfCovers(Font font, List<OpenTypeFont> fonts, ElementBinder chars)
    {
        if (CoversText(font, chars))
        {
            fonts.Add(font.hleg() as OpenTypeFont);
        }
    }

    /// <summary>
    /// Check, whether the font contains all necessary glyphs.
    /// </summary>
    /// <param name="font">Font to check.</param>
    /// <param name="chars">Symbols list.</param>
    /// <returns>True, if the font contains all necessary glyphs.</returns>
    protected bool CoversText(Font font, List<char> chars)
    {
        // Only OpenType font data can be checked against a cmap or encoding; anything else counts
        // as not covering.
        if (font.hleg() == null || !(font.hleg() is OpenTypeFont))
        {
            return false;
        }

        // Check, whether font contains all glyphs.
        bool true_result = true;
        OpenTypeFont ttfFont = font.hleg() as OpenTypeFont;

        ComponentRecord2 cmap = null;

        if (ttfFont.GetTables().GetMenu() != null)
        {
            cmap = ttfFont.GetTables().GetMenu().GetPrimaryEntry();
        }

        // The primary cmap subtable is preferred; without it, each character is mapped through the
        // font encoding and rejected if the glyph is missing or blank.
        if (cmap != null)
        {
            var alSymbols = cmap.GetOffsets();

            foreach (char ch in chars)
            {
                // Any single missing character rejects the font; an empty list is covered by every
                // font.
                if (!alSymbols.Contains(ch))
                {
                    true_result = false;
                    break;
                }
            }
        }
        else
        {
            foreach (char ch in chars)
            {
                if (GlyphHelper.IsMissingOrBlank(ttfFont.Encoding().__n6c56795844fed1100412af61(ch)))
                {
                    true_result = false;
                    break;
                }
            }
        }

        return true_result;
    }

    /// <summary>
    /// Check, whether the font contains all necessary glyphs.
    /// </summary>
    /// <param name="font">Font to check.</param>
    /// <param name="chars">Symbols list.</param>
    /// <returns>True, if the font contains all necessary glyphs.</returns>
    protected bool CoversText(Font font, ElementBinder chars)
    {
        if (font.hleg() == null || !(font.hleg() is OpenTypeFont))
        {
            return false;
        }

        // Check, whether font contains all glyphs.
        bool true_result = true;
        OpenTypeFont ttfFont = font.hleg() as OpenTypeFont;

        ComponentRecord2 cmap = null;

        if (ttfFont.GetTables().GetMenu() != null)
        {
            cmap = ttfFont.GetTables().GetMenu().GetPrimaryEntry();
        }

        if (cmap != null)
        {
            var alSymbols = cmap.GetOffsets();

            for (int i = 0; i < chars.GetElements().Count; i++)
            {
                // Element codes are cast to uint to match the offset set; negative codes would
                // wrap to large values and be treated as missing.
                if (!alSymbols.Contains((uint)chars.GetElements()[i].__nb045120e38648feb11e79966()))
                {
                    true_result = false;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < chars.GetElements().Count; i++)
            {
                if (GlyphHelper.IsMissingOrBlank(ttfFont.Encoding().__n6c56795844fed1100412af61(chars.GetElements()[i].__nb045120e38648feb11e79966())))
                {
                    true_result = false;
                    break;
                }
            }
        }

        return true_result;
    }

    /// <summary>
    /// Check ranges containing CJK symbols.
    /// </summary>
    /// <param name="charCode">Unicode hex code of symbol.</param>
    /// <returns>True, if the symbol is a CJK ideograph.</returns>
    /// <remarks>
    /// There is three main ranges of CJK (Chinese, Japanese, Korean) 
    /// characters, that are relevant for us:
    /// 
    /// CJK_Unified_Ideographs:                 U + 4E00 to U + 9FFF
    /// CJK_Extension_A:                        U + 3400 to U + 4DBF
    /// CJK_Extension_B:                        U + 20000 to U + 2A6DF
    /// 
    /// For more information here:
    /// http://web.archive.org/web/20090513102950/http://unicode.org/charts/PDF/U4E00.pdf
    /// http://web.archive.org/web/20090513102950/http://unicode.org/charts/PDF/U3400.pdf
    /// http://web.archive.org/web/20090324070901/http://unicode.org/charts/PDF/U20000.pdf
    /// 
    /// We also require CJK_Compatibility_Ideographs:   U + F900 to U + FAFF
    /// 
    /// Information about the range:
    /// http://web.archive.org/web/20090513102010/http://unicode.org/charts/PDF/UFA00.pdf
    /// </remarks>
    protected bool IsCjkCodePoint(int charCode)
    {
        // Ranges are inclusive at both ends; for example 0x4E00 and 0x9FFF both match.
        foreach (var obj in GetCjkRanges())
        {
            if ((charCode >= obj.MinCode) && charCode <= obj.MaxCode)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Add default CJK font.
    /// </summary>
    /// <param name="fonts">Font collection.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddDefaultFont(List<OpenTypeFont> fonts, List<char> chars)
    {
        // Find font.
        Font font = LoadFont(StringDecoder2.GetString(1581179436));

        if (font == null)
        {
            // The alternative name is tried only on Windows 10; elsewhere a missing primary
            // default font means no default font is added.
            if (IsWindows10())
            {
                // Try the alternative font.
                font = LoadFont(StringDecoder2.GetString(1581179426));

                if (font == null)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // Add to collection, if necessary.
        if (CoversText(font, chars))
        {
            fonts.Add(font.hleg() as OpenTypeFont);
        }
    }

    /// <summary>
    /// Add default CJK font.
    /// </summary>
    /// <param name="fonts">Font collection.</param>
    /// <param name="chars">List of symbols.</param>
    protected void AddDefaultFont(List<OpenTypeFont> fonts, ElementBinder chars)
    {
        // Find font.
        Font font = LoadFont(StringDecoder2.GetString(1581179436));

        if (font == null)
        {
            if (IsWindows10())
            {
                // Try the alternative font.
                font = LoadFont(StringDecoder2.GetString(1581179426));

                if (font == null)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // Add to collection, if necessary.
        if (CoversText(font, chars))
        {
            fonts.Add(font.hleg() as OpenTypeFont);
        }
    }

    /// <summary>
    /// Check, whether the application runs under Windows 10.
    /// </summary>
    /// <returns>True, if the application runs under Windows 10.</returns>
    protected bool IsWindows10()
    {
        bool result = false;

        OperatingSystem systemEnvironment = Environment.OSVersion;

        // Windows 11 also reports version 10.0, so this check is true there as well.
        if ((systemEnvironment.Platform == PlatformID.Win32NT)
                && (systemEnvironment.Version.Major == 10)
                && (systemEnvironment.Version.Minor == 0))
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Return list with ranges of CJK symbols.
    /// </summary>
    /// <returns>List with ranges of CJK symbols.</returns>
    protected static UnicodeRange[] GetCjkRanges()
    {
        // The array is built on first use and shared by all instances; concurrent first calls may
        // each build one, which gives the same contents.
        if (cjkRanges == null)
        {
            // Besides the three ranges in the remarks, this adds later extensions above 0x2A700
            // and the supplementary compatibility block at 0x2F800.
            cjkRanges = new UnicodeRange[8] {
                 new UnicodeRange(0x4e00, 0x9fff),
                 new UnicodeRange(0x3400, 0x4dbf),
                 new UnicodeRange(0x20000, 0x2a6df),
                 new UnicodeRange(0x2a700, 0x2b73f),
                 new UnicodeRange(0x2b740, 0x2b81f),
                 new UnicodeRange(0x2b820, 0x2ceaf),
                 new UnicodeRange(0xf900, 0xfaff),
                 new UnicodeRange(0x2f800, 0x2fa1f)
             };
        }

        return cjkRanges;
    }

    /// <summary>
    /// Describes symbols range. 
    /// </summary>
    /// <seealso href="https://unicode-table.com/en/blocks/cjk-unified-ideographs-extension-b/">Ranges of symbols</seealso>
    protected sealed class UnicodeRange
    {
        /// <summary>
        /// First symbol in interval.
        /// </summary>
        public int MinCode;

        /// <summary>
        /// Last symbol in interval.
        /// </summary>
        public int MaxCode;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="minCode">First symbol in interval.</param>
        /// <param name="maxCode">Last symbol in interval.</param>
        public UnicodeRange(int minCode, int maxCode)
        {
            MinCode = minCode;
            MaxCode = maxCode;
        }
    }
}
