/*
 * Resolves the fonts used by content to indices in a font table, embedding a font's data as a
 * packed resource record only when no already-known face can stand in for it, and separately
 * builds a pattern color descriptor. ValueTable reads its font table and resources from an
 * archive, grows them through ResolveFont, and WriteState records them back. ResolveFont tries
 * five sources in order: a one-entry last-font cache, per-font dictionaries, registered font data
 * with identical glyph widths, a system font from FontFactory, and finally hashing and embedding
 * the font stream. The last-name and last-index fields are shared with GetFaceIndex, and the
 * dictionaries are shared across all stages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class ValueTable
{
    /// <summary>
    /// Parsed style of the last resolved font; with lastFontName it drives the shortcut at the top
    /// of ResolveFont.
    /// </summary>
    private FontMetrics2 lastFontStyle;
    /// <summary>
    /// Positions of entries in this table are the indices that GetFaceIndex, EmbedFontStream and
    /// ResolveFont return.
    /// </summary>
    internal FontTable FontCache = new FontTable();
    private FontResources resources = new FontResources();
    private string lastFontName = string.Empty;
    private int lastFontIndex = -1;
    /// <summary>
    /// Keys of font name plus style, added when a system font was accepted; when a key is present,
    /// the parsed style bits are merged into the reported style.
    /// </summary>
    private IList<string> embeddedStyleKeys = new List<string>();
    private Dictionary<StyledFont, FontData2> fontDataByFont = new Dictionary<StyledFont, FontData2>();
    private Dictionary<FontData2, int> indexByFontData = new Dictionary<FontData2, int>();
    /// <summary>
    /// Keys are a content hash plus the style key; once 64 are stored, ResolveFont stops embedding
    /// and uses the fallback face.
    /// </summary>
    private Dictionary<string, int> indexByHash = new Dictionary<string, int>();
    /// <summary>
    /// Keys are the index text followed by the font name and requested style, e.g. index 2 gives
    /// "2" + styleKey.
    /// </summary>
    private Dictionary<string, FontMetrics2> styleByKey = new Dictionary<string, FontMetrics2>();
    /// <summary>
    /// Space widths cached first by key, then by point size.
    /// </summary>
    private Dictionary<string, Dictionary<float, float>> spaceWidthCache = new Dictionary<string, Dictionary<float, float>>();
    private Dictionary<float, StyledFont> fallbackFonts = new Dictionary<float, StyledFont>();

    public FontResources GetResources()
    {
        return resources;
    }

    /// <summary>
    /// Each part is read by seeking the content reader's base stream to its manifest offset first;
    /// resources are skipped entirely when their recorded length is zero.
    /// </summary>
    internal void LoadStream(PackageArchive archive)
    {
        archive.GetContentReader().BaseStream.Seek(archive.GetManifest().FontTableOffset, SeekOrigin.Begin);
        FontCache.Read(archive.GetContentReader());
        if (archive.GetManifest().ResourcesLength == 0L)
            return;
        archive.GetContentReader().BaseStream.Seek(archive.GetManifest().ResourcesOffset, SeekOrigin.Begin);
        resources.Read(archive.GetContentReader());
    }

    /// <summary>
    /// The cache is hit only when the name equals the last found name. An unknown name gets a new
    /// entry, and its position is the count before the add: a table of 3 entries returns 3. New
    /// entries do not update the cache.
    /// </summary>
    public int GetFaceIndex(string name, string path)
    {
        if (lastFontName == name)
            return lastFontIndex;
        int index = FontCache.IndexOf(name);
        if (index == -1)
        {
            FontEntry item = FontEntry.Create();
            item.SetPath(path);
            item.SetName(name);
            int count = FontCache.GetEntries().Count;
            FontCache.GetEntries().Add(item);
            return count;
        }
        lastFontName = name;
        lastFontIndex = index;
        return index;
    }

    /// <summary>
    /// Hashes the whole stream, then formats each hash byte with a looked-up format string and
    /// concatenates the results.
    /// </summary>
    protected static string ComputeHash(Stream stream)
    {
        MD5 md5 = MD5.Create(StringTable5.Lookup(-843758071));
        byte[] hash = md5.ComputeHash(stream);
        // ResolveFont passes this same stream to EmbedFontStream after hashing, so it must start
        // again from the beginning.
        stream.Seek(0L, SeekOrigin.Begin);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
            stringBuilder.Append(hash[i].ToString(StringTable5.Lookup(-844750718)));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Splits a font name into family text and style flags by finding looked-up tokens
    /// case-insensitively and cutting them out.
    /// </summary>
    private static string ParseFontName(FontData2 fontData, out FontMetrics2 style)
    {
        string text = fontData.GetName();
        style = FontMetrics2.Regular;
        int position;
        // A name longer than seven characters with '+' at index 6 loses its first seven
        // characters, so "ABCDEF+Name" becomes "Name", and six tokens are then checked.
        if (text.Length > 7 && text[6] == '+')
        {
            text = text.Substring(7);
            position = text.ToLower().IndexOf(StringTable5.Lookup(-844748619));
            if (position != -1)
            {
                style |= FontMetrics2.Bold;
                // Each removal cuts a fixed character count starting at the match, so each count
                // is paired with its looked-up token.
                text = text.Remove(position, 4);
            }
            position = text.ToLower().IndexOf(StringTable5.Lookup(-844748461));
            if (position != -1)
            {
                style |= FontMetrics2.Italic;
                text = text.Remove(position, 6);
            }
            position = text.ToLower().IndexOf(StringTable5.Lookup(-844748523));
            if (position != -1)
                text = text.Remove(position, 9);
            position = text.ToLower().IndexOf(StringTable5.Lookup(-844418055));
            if (position != -1)
                text = text.Remove(position, 10);
            position = text.ToLower().IndexOf(StringTable5.Lookup(-844175801));
            if (position != -1)
                text = text.Remove(position, 9);
            position = text.ToLower().IndexOf(StringTable5.Lookup(-843829593));
            if (position != -1)
                text = text.Remove(position, 5);
            // Trims separators that the removals can leave at either end.
            return text.Trim(' ', '+', '-', ':', ';', ',');
        }
        // Without the prefix, only the two style tokens are checked, and spaces are trimmed after
        // each cut.
        position = text.ToLower().IndexOf(StringTable5.Lookup(-844748619));
        if (position != -1)
        {
            style |= FontMetrics2.Bold;
            text = text.Remove(position, 4).Trim();
        }
        position = text.ToLower().IndexOf(StringTable5.Lookup(-844748461));
        if (position != -1)
        {
            style |= FontMetrics2.Italic;
            text = text.Remove(position, 6).Trim();
        }
        return text;
    }

    /// <summary>
    /// Measures the width of ' ' with the given font only on the first request for a key and size
    /// pair; later calls return the stored value.
    /// </summary>
    private float GetSpaceWidth(string key, float size, StyledFont font)
    {
        Dictionary<float, float> widths;
        bool found = spaceWidthCache.TryGetValue(key, out widths);
        if (!found)
            spaceWidthCache.Add(key, widths = new Dictionary<float, float>());
        if (!found || !widths.ContainsKey(size))
            widths[size] = font.Font().GetCharWidth(' ', size);
        return widths[size];
    }

    /// <summary>
    /// Creates a regular-style fallback font once per size, from a looked-up family name.
    /// </summary>
    private void EnsureFallbackFont(float size)
    {
        if (!fallbackFonts.ContainsKey(size))
            fallbackFonts[size] = FontFactory.GetDefault().CreateFont(StringTable5.Lookup(-844735122), size, FontStyle.Regular);
    }

    /// <summary>
    /// Builds a header-plus-data copy in memory: decoded by FontDecoder, or parsed, with its header
    /// written ahead of the raw source bytes. It registers the header in FontCache and adds a
    /// record whose payload is that memory stream.
    /// </summary>
    private int EmbedFontStream(Stream source, bool decode)
    {
        Stream stream = new MemoryStream();
        FontHeader2 header;
        if (decode)
        {
            FontDecoder.Decode(source, stream, true, out header);
        }
        else
        {
            header = FontParser2.Parse(source, (uint)source.Length);
            BinaryWriter output = new BinaryWriter(stream);
            header.Write(output);
            // Parse has read the source, so it is rewound before its bytes are copied after the
            // header.
            source.Seek(0L, SeekOrigin.Begin);
            StreamCopier.Copy(source, stream);
        }
        int index = FontCache.AddHeader(header);
        PackedStreamRecord record = new PackedStreamRecord();
        record.SetIsEncrypted(header.EncryptionMode == 1);
        record.SetIsCompressed(header.Revision > 500u);
        record.SetLength(4294967295L);
        // The table index is stored in the record as a short.
        record.SetVersion((short)index);
        stream.Seek(0L, SeekOrigin.Begin);
        record.payload = stream;
        resources.GetRecords().Add(record);
        return index;
    }

    /// <summary>
    /// Every glyph in the original's map except its missing glyph must exist in the candidate under
    /// the same character, with exactly equal float width at this size. An empty map yields true.
    /// </summary>
    private static bool HasMatchingWidths(FontData2 candidate, FontData2 original, float size)
    {
        foreach (KeyValuePair<char, GlyphInfo> pair in original.GetGlyphs().GetGlyphMap())
        {
            GlyphInfo glyph = pair.Value;
            if (ReferenceEquals(glyph, original.GetGlyphs().GetMissingGlyph()))
                continue;
            char c = glyph.GetChar();
            GlyphInfo other = candidate.GetGlyphs().GetGlyph(c);
            if (other == null || other.GetChar() != c)
                return false;
            float candidateWidth = candidate.GetCharWidth(c, size);
            float originalWidth = original.GetCharWidth(c, size);
            if (!candidateWidth.Equals(originalWidth))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the first registered font data, in dictionary order, whose parsed family equals
    /// familyName exactly, whose style fits, and which passes the glyph count and width tests.
    /// </summary>
    private FontData2 FindCompatibleFont(StyledFont font, string familyName, FontMetrics2 style)
    {
        foreach (FontData2 fontData in indexByFontData.Keys)
        {
            FontMetrics2 parsedStyle;
            string text = ParseFontName(fontData, out parsedStyle);
            if (text != familyName)
                continue;
            // The stored style is compared with the low four bits of the requested style, e.g.
            // 0x13 & 15 = 3.
            if (parsedStyle == style || (int)fontData.GetStyle() == ((int)style & 15))
            {
                if (fontData.GetGlyphs().GetGlyphCount() >= font.Font().GetGlyphs().GetGlyphCount() && HasMatchingWidths(fontData, font.Font(), font.Size()))
                    return fontData;
            }
        }
        return null;
    }

    /// <summary>
    /// On each path, width is either reduced by a space width or, through width -= width, set to
    /// zero; the full text width is subtracted only on the fallback path. style receives the style
    /// to report for the returned index.
    /// </summary>
    public int ResolveFont(StyledFont font, bool decode, ref FontMetrics2 style, string text, ref float width, float size)
    {
        int index;
        FontMetrics2 parsedStyle;
        StyledFont matchedFont = null;
        // Weight and style bits are merged by OR into the requested style.
        FontMetrics2 requestedStyle = (FontMetrics2)(font.GetWeight() | (int)font.Style());
        string familyName = ParseFontName(font.Font(), out parsedStyle);
        parsedStyle |= style;
        // styleKey includes the weight and embedKey does not, so the same font can have several
        // style entries but only one embed marker.
        string styleKey = font.Font().GetName() + requestedStyle;
        string embedKey = font.Font().GetName() + font.Style();
        // For this looked-up text, a system font is created early so that its space width can be
        // measured on the later paths.
        if (text == StringTable5.Lookup(-844756260))
            matchedFont = FontFactory.GetDefault().CreateFont(familyName, font.Size(), (FontStyle)((int)parsedStyle & 15));
        // Same font name and parsed style as the last call: returns the last index without
        // touching any dictionary. Width is reduced only when the system font's family equals the
        // parsed family, and is zeroed otherwise.
        if (lastFontName == font.Font().GetName() && parsedStyle == lastFontStyle)
        {
            style = (FontMetrics2)((int)requestedStyle | (embeddedStyleKeys.Contains(embedKey) ? (int)parsedStyle : 0));
            width -= (text == StringTable5.Lookup(-844756260) && matchedFont != null && matchedFont.Font().GetFamilyName() == familyName) ? GetSpaceWidth(lastFontIndex + styleKey, font.Size(), matchedFont) : width;
            return lastFontIndex;
        }
        // A font already mapped reuses its stored style, or computes it and stores it under the
        // index-prefixed key.
        if (fontDataByFont.ContainsKey(font))
        {
            index = indexByFontData[fontDataByFont[font]];
            if (styleByKey.ContainsKey(index + styleKey))
            {
                style = styleByKey[index + styleKey];
            }
            else
            {
                FontMetrics2 combinedStyle = (FontMetrics2)((int)requestedStyle | (embeddedStyleKeys.Contains(embedKey) ? (int)parsedStyle : 0));
                style = combinedStyle;
                styleByKey[index + styleKey] = combinedStyle;
            }
            width -= (text == StringTable5.Lookup(-844756260)) ? GetSpaceWidth(index + styleKey, font.Size(), matchedFont) : width;
            lastFontName = font.Font().GetName();
            lastFontIndex = index;
            lastFontStyle = parsedStyle;
            return index;
        }
        // The last-font fields are updated on this path so that a repeat call takes the shortcut.
        FontData2 fontData = FindCompatibleFont(font, familyName, parsedStyle);
        if (fontData != null)
        {
            index = indexByFontData[fontData];
            style = (FontMetrics2)((int)requestedStyle | (embeddedStyleKeys.Contains(embedKey) ? (int)parsedStyle : 0));
            width -= (text == StringTable5.Lookup(-844756260)) ? GetSpaceWidth(index + styleKey, font.Size(), matchedFont) : width;
            fontDataByFont[font] = fontData;
            styleByKey[index.ToString() + styleKey] = style;
            lastFontName = font.Font().GetName();
            lastFontIndex = index;
            lastFontStyle = parsedStyle;
            return index;
        }
        // The fallback path measures with the fallback font at the requested size, and a null text
        // zeroes width. The last-font fields are left as they were.
        if (indexByHash.Count >= 64)
        {
            index = GetFaceIndex(StringTable5.Lookup(-844735122), string.Empty);
            EnsureFallbackFont(size);
            if (text == StringTable5.Lookup(-844756260))
                width -= GetSpaceWidth(index + StringTable5.Lookup(-844735122) + parsedStyle, size, fallbackFonts[size]);
            else
                width -= (text != null) ? fallbackFonts[size].Font().GetTextWidth(text, size) : width;
            return index;
        }
        if (matchedFont == null)
            matchedFont = FontFactory.GetDefault().CreateFont(familyName, size, (FontStyle)((int)parsedStyle & 15));
        // A system font is accepted when the family is not one looked-up name, NamesMatch holds,
        // it has at least as many glyphs, and all widths are equal. It is then referenced by
        // family name with an empty path rather than embedded.
        if (!familyName.ToLower().Equals(StringTable5.Lookup(-844715379)) && NamesMatch(matchedFont.Font().GetFamilyName(), familyName) && matchedFont.Font().GetGlyphs().GetGlyphCount() >= font.Font().GetGlyphs().GetGlyphCount() && HasMatchingWidths(matchedFont.Font(), font.Font(), size))
        {
            index = GetFaceIndex(matchedFont.Font().GetFamilyName(), string.Empty);
            style = requestedStyle | parsedStyle;
            width -= (text == StringTable5.Lookup(-844756260)) ? GetSpaceWidth(index + styleKey, size, matchedFont) : width;
            indexByFontData[font.Font()] = index;
            fontDataByFont[font] = font.Font();
            styleByKey[index.ToString() + styleKey] = requestedStyle | parsedStyle;
            embeddedStyleKeys.Add(embedKey);
            lastFontName = font.Font().GetName();
            lastFontIndex = index;
            lastFontStyle = parsedStyle;
            return index;
        }
        // The stream is hashed before embedding; this relies on ComputeHash rewinding it. Embedded
        // fonts report only the requested style and zero width.
        using (Stream stream = font.Font().GetSource().OpenStream())
        {
            string hashKey = ComputeHash(stream) + styleKey;
            index = EmbedFontStream(stream, decode);
            style = requestedStyle;
            width = 0f;
            indexByHash[hashKey] = index;
            indexByFontData[font.Font()] = index;
            fontDataByFont[font] = font.Font();
            styleByKey[index + styleKey] = requestedStyle;
        }
        lastFontName = font.Font().GetName();
        lastFontIndex = index;
        lastFontStyle = parsedStyle;
        return index;
    }

    /// <summary>
    /// True on exact equality. Otherwise every part of familyName, split on '-' when it contains a
    /// looked-up string and on spaces when it does not, must occur in name under ordinal
    /// ignore-case comparison. For example, "Foo Bar" against "FooBar" is true. An empty part from
    /// repeated separators is found at index 0, so it never fails the test.
    /// </summary>
    private bool NamesMatch(string name, string familyName)
    {
        if (name.Equals(familyName))
            return true;
        if (name.Contains(StringTable5.Lookup(-844756260)))
            name = name.Replace(StringTable5.Lookup(-844756260), string.Empty);
        string[] parts;
        if (!familyName.Contains(StringTable5.Lookup(-844748075)))
            parts = familyName.Split(new char[] { ' ' });
        else
            parts = familyName.Split(new char[] { '-' });
        foreach (string part in parts)
        {
            if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(name, part, CompareOptions.OrdinalIgnoreCase) < 0)
                return false;
        }
        return true;
    }

    /// <summary>
    /// The font table is recorded first; the resources' tail is written to the tail writer before
    /// the resources themselves are recorded.
    /// </summary>
    internal void WriteState(PackageArchive archive)
    {
        archive.RecordEntry(FontCache);
        resources.WriteTail(archive.GetTailWriter());
        archive.RecordEntry(resources);
    }
}

internal sealed class FontDescriptorProvider : BaseDescriptorProvider
{
    /// <summary>
    /// Returns a pattern color value whose binder spans the base bounds with X as the primary axis
    /// and Y as the secondary axis, and carries the three settings through unchanged.
    /// </summary>
    public override ColorValue CreateDescriptor()
    {
        ColorValue descriptor = new ColorValue();
        descriptor.SetColorSpace(BuilderKind.Pattern);
        PropertyBinder binder = new PropertyBinder(BoundLeft, BoundTop, BoundRight, BoundBottom);
        binder.SetPrimaryAxis(AxisKind.X);
        binder.SetSecondaryAxis(AxisKind.Y);
        binder.SetFirstSetting(FirstSetting);
        binder.SetSecondSetting(SecondSetting);
        binder.SetThirdSetting(ThirdSetting);
        descriptor.SetPattern(binder);
        return descriptor;
    }
}
