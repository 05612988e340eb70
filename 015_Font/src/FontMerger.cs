/*
 * Combines selected glyphs from two TrueType fonts into a new font that TemporaryFontBuilder
 * builds from the first font and renames. Each MergeFonts overload gathers the glyphs into a
 * SortedDictionary keyed by code point. BuildFont then makes sure the output has a cmap subtable
 * to write into, adds each glyph and encodes it at its key in ascending code point order. When the
 * same code point is requested from both fonts, the code point overloads move it to another code
 * point that the cmap maps to the same glyph and that neither request uses. This remapping changes
 * the caller's arrays or dictionaries in place.
 */
using Aspose.Font;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfCMapFormats;
using Aspose.Font.TtfHelpers;
using Aspose.Font.TtfTables;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class FontMerger : IFontCharactersMerger, FontMerger3<TtfFont>
{
    /// <summary>
    /// The first font is the source for the output font and for the first glyph list; the second
    /// font only supplies glyphs and a fallback cmap choice.
    /// </summary>
    private TtfFont firstFont;
    private TtfFont secondFont;

    public FontMerger(TtfFont a, TtfFont b)
    {
        firstFont = a;
        secondFont = b;
    }

    public TtfFont FirstFont
    {
        get { return firstFont; }
    }

    public TtfFont SecondFont
    {
        get { return secondFont; }
    }

    /// <summary>
    /// Merges two fonts by fonts' GlyphIds.
    /// </summary>
    /// <param name="glyphIds1">GlyphId's list of the first font.</param>
    /// <param name="glyphIds2">GlyphId's list of the second font.</param>
    /// <param name="fontName">Resulting font name.</param>
    /// <returns>Resulting TrueType font.</returns>
    public TtfFont MergeFonts(GlyphId[] glyphIds1, GlyphId[] glyphIds2, string fontName)
    {
        // PrepareCMap dereferences the first font's cmap table without null checks, so this check
        // fails early with a FontCreationException instead of a NullReferenceException during
        // BuildFont.
        if (firstFont.TtfTables == null ||
            firstFont.TtfTables.CMapTable == null)
        {
            throw new FontCreationException(string.Format(StringDecoder.GetString(1905196334), firstFont.FontName));
        }

        // A sorted dictionary makes BuildFont add glyphs in ascending code point order, and its
        // keys detect code point clashes between the two fonts.
        SortedDictionary<uint, Glyph> glyphs = new SortedDictionary<uint, Glyph>();

        // The first font's glyphs are added first, so on a clash it is the second font's glyph
        // that is moved to an alternate code point.
        foreach (var glyphId in glyphIds1)
        {
            AddGlyph(firstFont, glyphId, glyphs);
        }

        foreach (var glyphId in glyphIds2)
        {
            AddGlyph(secondFont, glyphId, glyphs);
        }

        TtfFont resultFont = BuildFont(firstFont, secondFont, glyphs, fontName);

        return resultFont;
    }

    /// <summary>
    /// Merges two fonts by code points into the first font using the second font.
    /// </summary>
    /// <param name="codePoints1">First fonts's characters code points.</param>
    /// <param name="codePoints2">Second fonts's characters code points.</param>
    /// <param name="fontName">Resulting font name.</param>
    /// <returns>Resulting TrueType font.</returns>
    public TtfFont MergeFonts(uint[] codePoints1, uint[] codePoints2, string fontName)
    {
        // Example: if both arrays contain 0x41 and the first font maps glyph 36 at 0x41 and 0x391,
        // FindFreeCodePoint returns 0x391 because neither array holds it. That entry in
        // codePoints1 becomes 0x391, and AddGlyph later decodes 0x391 to the same glyph.
        uint[] intersection = GetIntersection(codePoints1, codePoints2);

        if (intersection.Length != 0)
        {
            foreach (uint codePoint in intersection)
            {
                int remap = FindFreeCodePoint(codePoint, this.firstFont, codePoints1, codePoints2);
                // If the first font has no free alias for this code point, the second font's entry
                // is moved instead; if neither font has one, the merge fails.
                if (remap == -1)
                {
                    remap = FindFreeCodePoint(codePoint, this.secondFont, codePoints1, codePoints2);
                    if (remap == -1)
                    {
                        throw new FontCreationException(string.Format(StringDecoder.GetString(1905196372), codePoint));
                    }
                    else
                    {
                        // Intersect yields distinct values and IndexOf changes only the first
                        // match, so a code point repeated within one array still clashes later,
                        // and AddGlyph throws for it.
                        int ind = Array.IndexOf(codePoints2, codePoint);
                        if (ind == -1)
                        {
                            throw new FontCreationException(string.Format(StringDecoder.GetString(1905196372), codePoint));
                        }
                        else
                        {
                            // Later FindFreeCodePoint calls search the already-updated arrays, so
                            // two remaps in this loop never pick the same new code point.
                            codePoints2[ind] = (uint)remap;
                        }
                    }
                }
                else
                {
                    int ind = Array.IndexOf(codePoints1, codePoint);
                    if (ind == -1)
                    {
                        throw new FontCreationException(string.Format(StringDecoder.GetString(1905196372), codePoint));
                    }
                    else
                    {
                        codePoints1[ind] = (uint)remap;
                    }
                }
            }
        }

        // This AddGlyph overload throws on any code point that is still duplicated instead of
        // looking for an alternative.
        SortedDictionary<uint, Glyph> glyphs = new SortedDictionary<uint, Glyph>();

        foreach (var id in codePoints1)
        {
            AddGlyph(firstFont, id, glyphs);
        }

        foreach (var id in codePoints2)
        {
            AddGlyph(secondFont, id, glyphs);
        }

        TtfFont resultFont = BuildFont(firstFont, secondFont, glyphs, fontName);

        return resultFont;
    }

    /// <summary>
    /// Merges two fonts by code point to GlyphId mappings.
    /// </summary>
    /// <param name="chars1">Font1's code points to GlyphIds mapping.</param>
    /// <param name="chars2">Font2's code points to GlyphIds mapping.</param>
    /// <param name="fontName">Resulting font name.</param>
    /// <returns>Resulting TrueType font.</returns>
    public TtfFont MergeFonts(IDictionary<uint, GlyphId> chars1, IDictionary<uint, GlyphId> chars2, string fontName)
    {
        // Same strategy as the array overload, but aliases are found from the glyph id stored in
        // the dictionary instead of decoding the code point through the font.
        uint[] intersection = GetIntersection(chars1, chars2);

        if (intersection.Length != 0)
        {
            // The loop walks a separate intersection array, so removing and adding dictionary keys
            // below does not disturb the enumeration.
            foreach (uint codePoint in intersection)
            {
                int remap = FindFreeCodePointForGlyph(chars1[codePoint], this.firstFont, chars1.Keys, chars2.Keys);
                if (remap == -1)
                {
                    remap = FindFreeCodePointForGlyph(chars2[codePoint], this.secondFont, chars1.Keys, chars2.Keys);
                    if (remap == -1)
                    {
                        throw new FontCreationException(string.Format(StringDecoder.GetString(1905196372), codePoint));
                    }
                    else
                    {
                        GlyphId gid = chars2[codePoint];
                        // The glyph is re-keyed under the free code point;
                        // FindFreeCodePointForGlyph checked that neither dictionary has that key,
                        // so Add does not throw.
                        chars2.Remove(codePoint);
                        chars2.Add((uint)remap, gid);
                    }
                }
                else
                {
                    GlyphId gid = chars1[codePoint];
                    chars1.Remove(codePoint);
                    chars1.Add((uint)remap, gid);
                }
            }
        }

        SortedDictionary<uint, Glyph> glyphs = new SortedDictionary<uint, Glyph>();

        foreach (var codePoint in chars1.Keys)
        {
            // The glyph is stored under the caller's code point, even if the source font's own
            // cmap maps that code point to a different glyph.
            AddGlyph(firstFont, chars1[codePoint], codePoint, glyphs);
        }

        foreach (var codePoint in chars2.Keys)
        {
            AddGlyph(secondFont, chars2[codePoint], codePoint, glyphs);
        }

        TtfFont resultFont = BuildFont(firstFont, secondFont, glyphs, fontName);

        return resultFont;
    }

    /// <summary>
    /// Finds the glyph's code point through the font's encoding; if an earlier glyph from either
    /// font already holds it, an alias code point is used instead.
    /// </summary>
    private void AddGlyph(TtfFont font, GlyphId glyphId, SortedDictionary<uint, Glyph> dictionary)
    {
        uint codePoint = font.Encoding.GidToUnicode(glyphId);

        if (dictionary.ContainsKey(codePoint))
        {
            AddGlyphWithAlternateCodePoint(font, codePoint, glyphId, dictionary);
        }
        else
        {
            AddGlyph(font, glyphId, codePoint, dictionary);
        }
    }

    /// <summary>
    /// Resolves the code point to a glyph through the font's encoding; a code point that is already
    /// taken, or one whose glyph cannot be loaded, raises a FontCreationException.
    /// </summary>
    private void AddGlyph(TtfFont font, uint codePoint, SortedDictionary<uint, Glyph> dictionary)
    {
        if (dictionary.ContainsKey(codePoint))
        {
            throw new FontCreationException(string.Format(StringDecoder.GetString(1905196372), codePoint));
        }

        GlyphId gid = font.Encoding.DecodeToGid(codePoint);

        Glyph glyph = font.GetGlyphById(gid);
        if (glyph == null)
        {
            throw new FontCreationException(string.Format(StringDecoder.GetString(1905196430), gid));
        }

        dictionary.Add(codePoint, glyph);
    }

    /// <summary>
    /// Callers make sure the key is free beforehand; SortedDictionary.Add would throw
    /// ArgumentException on a duplicate key.
    /// </summary>
    private void AddGlyph(TtfFont font, GlyphId glyphId, uint codePoint, SortedDictionary<uint, Glyph> dictionary)
    {
        Glyph glyph = font.GetGlyphById(glyphId);
        if (glyph == null)
        {
            throw new FontCreationException(string.Format(StringDecoder.GetString(1905196430), glyphId));
        }

        dictionary.Add(codePoint, glyph);
    }

    /// <summary>
    /// Example: if glyph 5 is mapped at 0x41 and 0x61 and 0x41 is already taken, the glyph is
    /// stored under 0x61. It fails when the glyph has no other code point or when every other one
    /// is taken.
    /// </summary>
    private void AddGlyphWithAlternateCodePoint(TtfFont font, uint codePoint, GlyphId glyphId, SortedDictionary<uint, Glyph> dictionary)
    {
        List<uint> codePoints = GetCodePoints(font, glyphId);

        int index = codePoints.IndexOf(codePoint);
        if (index != -1)
        {
            codePoints.RemoveAt(index);
        }

        if (codePoints.Count == 0)
        {
            throw new FontCreationException(string.Format(StringDecoder.GetString(1905216206), glyphId, codePoint));
        }

        foreach (uint cp in codePoints)
        {
            if (!dictionary.ContainsKey(cp))
            {
                AddGlyph(font, glyphId, cp, dictionary);
                return;
            }
        }

        throw new FontCreationException(string.Format(StringDecoder.GetString(1905216346), glyphId));
    }

    /// <summary>
    /// Lists every code point that the font's cmap maps to the glyph. The list is empty for glyph
    /// ids that are not GlyphUInt32Id and for fonts without a cmap.
    /// </summary>
    private List<uint> GetCodePoints(TtfFont font, GlyphId glyphId)
    {
        List<uint> intersection = new List<uint>();

        if (!(glyphId is GlyphUInt32Id))
        {
            return intersection;
        }

        if (font.TtfTables == null ||
            font.TtfTables.CMapTable == null)
        {
            return intersection;
        }

        TtfCMapTable cmapTable = font.TtfTables.CMapTable;
        TtfCMapFormatBaseTable atomicTable = cmapTable.FindUnicodeTable();

        // A Unicode subtable, when present, is the only one searched; otherwise every subtable of
        // every platform is scanned and the results are merged.
        if (atomicTable != null)
        {
            CollectCodePoints(glyphId as GlyphUInt32Id, atomicTable, intersection);
        }
        else
        {
            foreach (
                TtfCMapTable.TtfCMapSubtableDescription description in cmapTable.GetAllSubtables())
            {
                TtfCMapFormatBaseTable[] subtables =
                    cmapTable.GetPlatformTables(description.PlatformId,
                                                description.PlatformSpecificId);

                if (subtables.Length != 0)
                {
                    foreach (TtfCMapFormatBaseTable table in subtables)
                    {
                        CollectCodePoints(glyphId as GlyphUInt32Id, table, intersection);
                    }
                }
            }
        }

        return intersection;
    }

    /// <summary>
    /// Scans every code in the subtable, so the cost grows with the subtable size. Contains keeps
    /// the list free of duplicates, and the order follows GetAllCodes.
    /// </summary>
    private void CollectCodePoints(GlyphUInt32Id glyphId, TtfCMapFormatBaseTable atomicTable, List<uint> codePointsCollection)
    {
        foreach (uint cp in atomicTable.GetAllCodes())
        {
            if (glyphId.Value == atomicTable.GetGlyphIndex(cp))
            {
                if (!codePointsCollection.Contains(cp))
                {
                    codePointsCollection.Add(cp);
                }
            }
        }
    }

    private void EnsureUnicodeSubtable(TtfFont outputFont)
    {
        // Platform 3 with encoding 1 is the Windows Unicode BMP cmap subtable in the
        // TrueType/OpenType cmap layout.
        EnsureSubtable(outputFont, 3, 1);
    }

    private void EnsureSubtable(TtfFont outputFont, ushort platformId, ushort platformSpecificId)
    {
        // A subtable is added only when the output has none for this platform and encoding, so an
        // existing one is reused; 4 is the cmap format requested for the new subtable.
        if (outputFont.TtfTables.CMapTable.GetPlatformTables(platformId, platformSpecificId).Length == 0)
        {
            outputFont.TtfTables.CMapTable.AddSubtable(platformId, platformSpecificId, 4);
        }
    }

    /// <summary>
    /// Picks the subtable to write into: the first font's Unicode platform and encoding, otherwise
    /// the second font's, otherwise (3, 1). It makes sure the output font has that subtable and
    /// returns the first one for that pair.
    /// </summary>
    private TtfCMapFormatBaseTable PrepareCMap(TtfFont sourceFont1, TtfFont sourceFont2, TtfFont outputFont)
    {
        TtfCMapFormatBaseTable target = sourceFont1.TtfTables.CMapTable.FindUnicodeTable();

        if (target != null)
        {
            // have a table ready for new data
            EnsureSubtable(outputFont, target.PlatformId, target.PlatformSpecificId);
        }
        else if (sourceFont2.TtfTables != null &&
            sourceFont2.TtfTables.CMapTable != null)
        {
            target = sourceFont2.TtfTables.CMapTable.FindUnicodeTable();
            if (target != null)
            {
                // have a table ready for new data
                EnsureSubtable(outputFont, target.PlatformId, target.PlatformSpecificId);
            }
            else
            {
                EnsureUnicodeSubtable(outputFont);
            }
        }
        else
        {
            EnsureUnicodeSubtable(outputFont);
        }

        TtfCMapFormatBaseTable result;

        if (target != null)
        {
            result = outputFont.TtfTables.CMapTable.GetPlatformTables(target.PlatformId, target.PlatformSpecificId)[0];
        }
        else
        {
            result = outputFont.TtfTables.CMapTable.GetPlatformTables(3, 1)[0];
        }

        return result;
    }

    /// <summary>
    /// Does actual merging of two fonts.
    /// </summary>
    /// <param name="font1">First font.</param>
    /// <param name="font2">Slave font.</param>
    /// <param name="glyphs">Glyphs to add, by code point.</param>
    /// <param name="fontName">Resulting font name.</param>
    /// <returns>Resulting TrueType font.</returns>
    private TtfFont BuildFont(TtfFont font1, TtfFont font2, SortedDictionary<uint, Glyph> glyphs, string fontName)
    {
        // Each glyph is added to the output font through mtx, and the ushort glyph index it
        // returns is encoded at the glyph's code point, in ascending code point order.
        uint codePoint = 0;

        TemporaryFontBuilder aux = new TemporaryFontBuilder(font1, fontName);
        TtfFont outputFont = aux.GetFont();

        PrepareCMap(font1, font2, outputFont);

        foreach (uint key in glyphs.Keys)
        {
            codePoint = key;
            ushort glyphIndex = outputFont.mtx(glyphs[codePoint]);
            outputFont.Encoding.Encode(glyphIndex, codePoint);
        }

        return outputFont;
    }

    /// <summary>
    /// Returns an alias code point, that is another code point the font maps to the same glyph, as
    /// long as neither array contains it. It returns -1 when the code point decodes to .notdef, has
    /// no aliases, or every alias is already used. An int return type leaves room for -1 as that
    /// signal.
    /// </summary>
    private int FindFreeCodePoint(uint codePoint, TtfFont font, uint[] chars1, uint[] chars2)
    {
        GlyphId referred = font.Encoding.DecodeToGid(codePoint);
        if (ComparisonHelpers.IsNotDefGlyph(referred))
        {
            return -1;
        }

        List<uint> codePointsCollection = GetCodePoints(font, referred);
        if (codePointsCollection.Count == 0)
        {
            return -1;
        }

        foreach (uint cp in codePointsCollection)
        {
            int subIdLocation = Array.IndexOf(chars1, cp);
            int otherSubIdLocation = Array.IndexOf(chars2, cp);

            if (subIdLocation == -1 && otherSubIdLocation == -1)
            {
                return (int)cp;
            }
        }

        return -1;
    }

    /// <summary>
    /// Like FindFreeCodePoint, but starts from a glyph id and checks aliases against the key
    /// collections of both dictionaries.
    /// </summary>
    private int FindFreeCodePointForGlyph(GlyphId requestedGlyphId, TtfFont referenceFont2, ICollection<uint> glyphIds2, ICollection<uint> glyphIds3)
    {
        if (ComparisonHelpers.IsNotDefGlyph(requestedGlyphId))
        {
            return -1;
        }

        List<uint> referenceIds = GetCodePoints(referenceFont2, requestedGlyphId);

        if (referenceIds.Count == 0)
        {
            return -1;
        }

        foreach (uint remapCp in referenceIds)
        {
            bool glyfCpInPh1Font = false;
            glyfCpInPh1Font = glyphIds2.Contains(remapCp);
            bool glyfCpInPh2Font = false;
            glyfCpInPh2Font = glyphIds3.Contains(remapCp);
            if (!glyfCpInPh1Font && !glyfCpInPh2Font)
            {
                return (int)remapCp;
            }
        }

        return -1;
    }

    private uint[] GetIntersection(uint[] chars1, uint[] chars2)
    {
        List<uint> intersection = new List<uint>();

        // Intersect yields each shared value once, in the order of the first array.
        foreach (uint n in chars1.Intersect(chars2))
        {
            intersection.Add(n);
        }

        return intersection.ToArray();
    }

    private uint[] GetIntersection(IDictionary<uint, GlyphId> chars1, IDictionary<uint, GlyphId> chars2)
    {
        List<uint> intersection = new List<uint>();

        foreach (uint n in chars1.Keys.Intersect(chars2.Keys))
        {
            intersection.Add(n);
        }

        return intersection.ToArray();
    }

    /// <summary>
    /// Derives from TtfSubsetter to get its source font and ApplyMetrics. The constructor builds
    /// the output font from the source, raises MaxFunctionDefs to at least 255, applies metrics and
    /// sets the names, so the font is ready when GetFont is called.
    /// </summary>
    private sealed class TemporaryFontBuilder : TtfSubsetter
    {
        private TtfFont font;

        public TemporaryFontBuilder(TtfFont sourceFont, string fontName) : base(sourceFont)
        {
            font = (TtfFont)Font.mlb(FontType.TTF, SourceFont, new FlagPair(true));
            // Only values below 255 are changed; a higher existing MaxFunctionDefs is kept.
            if (font.TtfTables.MaxpTable.MaxFunctionDefs < 255)
            {
                font.TtfTables.MaxpTable.ncw(255);
            }

            ApplyMetrics(font);
            SetNames(fontName);
        }

        public TtfFont GetFont()
        {
            return font;
        }

        /// <summary>
        /// Family, full and PostScript names all become fontName. A missing or empty subfamily
        /// falls back to a fixed string, and the unique id is formatted from the name, the
        /// subfamily and the same string that is written as the version name.
        /// </summary>
        private void SetNames(string fontName)
        {
            font.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.FontFamily, fontName);
            font.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.FullName, fontName);
            font.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.PostScriptName, fontName);

            string subfamily = font.TtfTables.NameTable.GetNameById(TtfNameTable.NameId.FontSubfamily);
            if (string.IsNullOrEmpty(subfamily))
            {
                subfamily = StringDecoder.GetString(1905213855);
            }

            font.TtfTables.NameTable.SetNameById(
                TtfNameTable.NameId.UniqueFontId,
                string.Format(StringDecoder.GetString(1905196298), fontName, subfamily, StringDecoder.GetString(1905196320)));
            font.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.Version, StringDecoder.GetString(1905196320));
        }
    }
}
