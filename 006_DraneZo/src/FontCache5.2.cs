/*
 * Replaces qualifying font instances with a rebuilt TrueType font, sharing results by name through
 * a process-wide static dictionary. PrepareFont leaves the font's styled font unchanged unless the
 * weight is 1 and the base dictionary holds a particular nested entry. When those hold, it reuses
 * a cached FontData2 or loads the font's bytes and checks for a version of 2 or 4. It then
 * converts the font, copies format values and name records, and maps all 256 encoding codes to
 * glyphs. The result is saved, parsed back, cached and attached to the font instance as a new
 * StyledFont.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class FontCache5
{
    /// <summary>
    /// Keyed by font name and shared by all callers. Entries are only added or replaced, never
    /// removed.
    /// </summary>
    private static Dictionary<string, FontData2> cache = new Dictionary<string, FontData2>();

    /// <summary>
    /// Returns null for names that have not been cached.
    /// </summary>
    internal static FontData2 GetCachedFont(string name) {
        if (!cache.ContainsKey(name))
        {
            return null;
        }

        return cache[name];
    }

    /// <summary>
    /// The first entry for a name is kept unless the new data's crxl().beyg() value is larger, in
    /// which case the new data replaces it.
    /// </summary>
    internal static void CacheFont(string name, FontData2 fontData, DrawingElement element) {
        if (!cache.ContainsKey(name))
        {
            cache.Add(name, fontData);
        }
        else if (cache[name].crxl().beyg() < fontData.crxl().beyg())
        {
            cache[name] = fontData;
        }
    }

    internal static StyledFont PrepareFont(FontInstance font, IValueFormatter encoding, DrawingElement element) {
        StyledFont styledFont = font.__nfdba9b1932336ea9e0d8addd();
        // A font without a styled font is left alone and yields null.
        if (styledFont == null)
            return null;
        int weight = font.GetWeight();
        string fontName = font.GetName();
        // Any weight other than 1, or a base dictionary lacking the looked-up entry, returns the
        // existing styled font without conversion.
        if (weight != 1 || font.GetBaseDictionary().GetNode(StringTable5.Lookup(-844877577)).GetEntryByName(StringTable5.Lookup(-845040574)) == null)
        {
            if (styledFont != null)
            {
                styledFont = font.__nfdba9b1932336ea9e0d8addd();
            }

            return styledFont;
        }

        // A cache hit skips loading and conversion and only attaches a new handle built from the
        // cached data.
        FontData2 fontData = GetCachedFont(fontName);
        if (fontData != null)
        {
            styledFont = CreateFontHandle(font, fontData);
            return styledFont;
        }

        FontFile2 source = LoadTrueTypeFont(styledFont, fontName);
        float version = source.__n0b73f6506d65c31e0cda82bf().flzx().bszg();
        // Fonts whose version field is neither 2 nor 4 are returned unconverted and are not
        // cached, so they are loaded again on the next call.
        if (version != 2f && version != 4f)
        {
            return styledFont;
        }

        // Five format values are copied from the source into the converted font before its names
        // are rewritten.
        FontFile2 converted = (FontFile2)FontFile2.cguc((ElementBase5)source, new FontOptionsTrue(true));
        converted.GetFormat().__nf220a668104f335a91748415(source.GetFormat().__n4b4cbbf07e12d4c97fccf92d());
        converted.GetFormat().__n82c32c82ad5c6f964cef8f92(source.GetFormat().__n57b5927fdf33faaabf2e95ad());
        converted.GetFormat().__n00b74e0f215cea01efc27d99(source.GetFormat().__n6973086f4ac0dca66f358a01());
        converted.GetFormat().__n4fb8ee6f380a8de699e2a9f0(source.GetFormat().__n54105ddb9d5676f395a75254());
        converted.GetFormat().__nf3f24014b600d7edcc34f13f(source.GetFormat().__nc43337b974e03b1c5763d1f2());
        converted.SetDescription(fontName);
        // The family, unique-id and description name records are set from the font name, so the
        // reparsed data carries that name.
        converted.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.FontFamily, converted.GetDescription());
        converted.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.UniqueFontId, converted.GetDescription());
        converted.__n0b73f6506d65c31e0cda82bf().flzj().fszz(NameTable5.NameId.Description, fontName);
        // Each of the 256 codes with a glyph name, other than the skipped lookup name, adds the
        // source glyph's metrics to the converted font. The returned glyph index is then mapped to
        // the character parsed from that name.
        for (int code = 0; code < 256; code++)
        {
            string glyphName = encoding.__n487f7410cdcd3a7db89440b4(code);
            if (glyphName != null && !glyphName.Equals(StringTable5.Lookup(-844715107)))
            {
                char character = encoding.Parse(glyphName);
                GlyphName name = new GlyphName(glyphName);
                GlyphMetrics metrics = source.__n7fe438af5a3c804bfdec2caf(name);
                ushort glyphIndex = converted.cgue(metrics);
                converted.GetEncoding().__n6c04551140b4a8a87170a6d6(glyphIndex, character);
            }
        }

        // If saving or parsing throws, nothing is cached and the stream is still disposed.
        MemoryStream stream = new MemoryStream();
        try
        {
            converted.Save(stream);
            StreamSource streamSource = new ByteArraySource(stream.ToArray());
            FontParser parser = new FontParser();
            fontData = parser.aqpy(streamSource, converted.GetDescription());
            CacheFont(fontName, fontData, element);
            styledFont = CreateFontHandle(font, fontData);
        }
        finally
        {
            stream.Dispose();
        }

        return styledFont;
    }

    /// <summary>
    /// Takes size and style from the font's current descriptor, builds a StyledFont over the given
    /// data and stores it back on the font with SetDescriptor.
    /// </summary>
    internal static StyledFont CreateFontHandle(FontInstance font, FontData2 fontData) {
        StyledFont styledFont = new StyledFont(font.__nfdba9b1932336ea9e0d8addd().Size(), font.__nfdba9b1932336ea9e0d8addd().Style(), fontData);
        font.SetDescriptor(styledFont);
        return styledFont;
    }

    /// <summary>
    /// Walks the same 256 codes as PrepareFont. Codes whose names parse to the same character
    /// overwrite earlier entries, and a glyph entry that is not a GlyphCode throws on the cast.
    /// </summary>
    internal static Dictionary<char, GlyphInfo> BuildCharMap(IValueFormatter encoding, ConfigSection glyphs) {
        Dictionary<char, GlyphInfo> map = new Dictionary<char, GlyphInfo>();
        for (int code = 0; code < 256; code++)
        {
            string glyphName = encoding.__n487f7410cdcd3a7db89440b4(code);
            if (glyphName != null)
            {
                if (!glyphName.Equals(StringTable5.Lookup(-844715107)))
                {
                    char character = encoding.Parse(glyphName);
                    GlyphInfo info = ((GlyphCode)glyphs.GetEntryByName(glyphName)).__nac1f83a3fdd370f8fdac8a1a();
                    map[character] = info;
                }
            }
        }

        return map;
    }

    /// <summary>
    /// Reads every byte from a ByteArraySource or FileSource2 and wraps them as a TTF font under
    /// the given name. For any other source type the contents stay null.
    /// </summary>
    private static FontFile2 LoadTrueTypeFont(StyledFont styledFont, string name) {
        MemoryStream memoryStream = null;
        byte[] contents = null;
        if (styledFont.Font().crzm() is ByteArraySource)
        {
            memoryStream = styledFont.Font().crzm().GetStream() as MemoryStream;
            try
            {
                contents = memoryStream.ToArray();
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                }
            }
        }

        if (styledFont.Font().crzm() is FileSource2)
        {
            using (FileStream stream = styledFont.Font().crzm().GetStream() as FileStream)
            {
                contents = new byte[stream.Length];
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(contents, 0, contents.Length);
            }
        }

        return (FontFile2)ElementBase5.Create(new FontFile3(name, FontFormat2.TTF, StringTable5.Lookup(-844748606), new ByteArraySource2(contents)));
    }

    /// <summary>
    /// Exact, case-sensitive comparison against seven table names. A null name throws.
    /// </summary>
    public static bool IsStandardFontName(string name) {
        return name.Equals(StringTable5.Lookup(-845040551))
            || name.Equals(StringTable5.Lookup(-844727656))
            || name.Equals(StringTable5.Lookup(-844715714))
            || name.Equals(StringTable5.Lookup(-845040534))
            || name.Equals(StringTable5.Lookup(-845040517))
            || name.Equals(StringTable5.Lookup(-845040628))
            || name.Equals(StringTable5.Lookup(-845040611));
    }
}
