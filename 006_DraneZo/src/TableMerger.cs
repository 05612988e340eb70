/*
 * Merges glyphs from two fonts into one new font whose char map sends each chosen character code
 * to a copied glyph shape. Each Combine overload gathers a code-to-shape map, with the first
 * font's glyphs added before the second's. Code clashes are settled by moving a glyph to another
 * code that the same font's char map also assigns to that glyph. BuildFont then starts from a
 * workspace cloned from the first font, makes sure a char map entry exists, and adds the shapes in
 * ascending code order. The code arrays and dictionaries passed to Combine are changed in place
 * when clashes are moved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TableMerger : FontMergerBase, IBuilderFactory2<OpenTypeFont>
{
    /// <summary>
    /// Source fonts kept for the lifetime of the merger; Create returns this one and CreateDefault
    /// returns second.
    /// </summary>
    private OpenTypeFont first;
    private OpenTypeFont second;

    public TableMerger(OpenTypeFont first, OpenTypeFont second)
    {
        this.first = first;
        this.second = second;
    }

    public OpenTypeFont Create()
    {
        return first;
    }

    public OpenTypeFont CreateDefault()
    {
        return second;
    }

    /// <summary>
    /// Each glyph takes the code FindId gives it in its own font. If that code is already taken, it
    /// takes the first free alternate code instead. Because the first font's list is processed
    /// fully before the second's, the first font wins any clash. Clashes inside one list are
    /// settled the same way.
    /// </summary>
    public OpenTypeFont Combine(GlyphInfo[] firstGlyphs, GlyphInfo[] secondGlyphs, string name)
    {
        // Only the first font's tables and char map are checked here.
        if (first.GetTables() == null || first.GetTables().GetCharMap() == null)
        {
            throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468292), first.Author()));
        }

        // The sorted dictionary keeps codes ascending, which fixes the order in which BuildFont
        // adds glyph records.
        SortedDictionary<uint, ShapeContainer> shapes = new SortedDictionary<uint, ShapeContainer>();
        foreach (GlyphInfo glyph in firstGlyphs)
        {
            AddGlyph(first, glyph, shapes);
        }
        foreach (GlyphInfo glyph in secondGlyphs)
        {
            AddGlyph(second, glyph, shapes);
        }
        return BuildFont(first, second, shapes, name);
    }

    /// <summary>
    /// Settles each code shared by both arrays before any shape is gathered. The first font's glyph
    /// is moved if it has a free alternate code; otherwise the second font's glyph is moved. If
    /// neither has one, an exception is thrown. For example, with 65 in both arrays and the first
    /// font mapping 65 and 97 to the same glyph, the first array's 65 becomes 97. The duplicate
    /// itself is never picked, since it appears in both arrays.
    /// </summary>
    public OpenTypeFont Combine(uint[] firstCodes, uint[] secondCodes, string name)
    {
        uint[] duplicates = GetDuplicates(firstCodes, secondCodes);
        foreach (uint code in duplicates)
        {
            int freeCode = FindFreeCode(code, first, firstCodes, secondCodes);
            if (freeCode == -1)
            {
                freeCode = FindFreeCode(code, second, firstCodes, secondCodes);
                if (freeCode == -1)
                {
                    throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468350), code));
                }
                int index = Array.IndexOf(secondCodes, code);
                if (index == -1)
                {
                    throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468350), code));
                }
                // Writing the new code back into the array lets later FindFreeCode calls see it as
                // used, so two moved glyphs cannot land on the same code. Only the first
                // occurrence of the code is replaced.
                secondCodes[index] = (uint)freeCode;
            }
            else
            {
                int index = Array.IndexOf(firstCodes, code);
                if (index == -1)
                {
                    throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468350), code));
                }
                firstCodes[index] = (uint)freeCode;
            }
        }

        SortedDictionary<uint, ShapeContainer> shapes = new SortedDictionary<uint, ShapeContainer>();
        foreach (uint code in firstCodes)
        {
            // After the clashes are settled, a code repeated within one array still throws in
            // AddGlyph.
            AddGlyph(first, code, shapes);
        }
        foreach (uint code in secondCodes)
        {
            AddGlyph(second, code, shapes);
        }
        return BuildFont(first, second, shapes, name);
    }

    /// <summary>
    /// Works like the array overload, except that a moved glyph is re-keyed in its dictionary. The
    /// duplicates array is a snapshot taken before the loop, so removing and adding keys during the
    /// loop is allowed. Keys is read again on every call, so codes moved earlier count as used.
    /// </summary>
    public OpenTypeFont Combine(IDictionary<uint, GlyphInfo> firstGlyphs, IDictionary<uint, GlyphInfo> secondGlyphs, string name)
    {
        uint[] duplicates = GetDuplicates(firstGlyphs, secondGlyphs);
        foreach (uint code in duplicates)
        {
            int freeCode = FindFreeCode(firstGlyphs[code], first, firstGlyphs.Keys, secondGlyphs.Keys);
            if (freeCode == -1)
            {
                freeCode = FindFreeCode(secondGlyphs[code], second, firstGlyphs.Keys, secondGlyphs.Keys);
                if (freeCode == -1)
                {
                    throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468350), code));
                }
                GlyphInfo moved = secondGlyphs[code];
                secondGlyphs.Remove(code);
                secondGlyphs.Add((uint)freeCode, moved);
            }
            else
            {
                GlyphInfo moved = firstGlyphs[code];
                firstGlyphs.Remove(code);
                firstGlyphs.Add((uint)freeCode, moved);
            }
        }

        SortedDictionary<uint, ShapeContainer> shapes = new SortedDictionary<uint, ShapeContainer>();
        foreach (uint code in firstGlyphs.Keys)
        {
            AddGlyph(first, firstGlyphs[code], code, shapes);
        }
        foreach (uint code in secondGlyphs.Keys)
        {
            AddGlyph(second, secondGlyphs[code], code, shapes);
        }
        return BuildFont(first, second, shapes, name);
    }

    /// <summary>
    /// Routes a glyph to the code its font's encoding assigns it. If that code is already taken, it
    /// goes to an alternate code instead.
    /// </summary>
    private void AddGlyph(OpenTypeFont font, GlyphInfo glyph, SortedDictionary<uint, ShapeContainer> shapes)
    {
        IObjectTable encoding = font.Encoding();
        uint code = encoding.FindId(glyph);
        if (!shapes.ContainsKey(code))
        {
            AddGlyph(font, glyph, code, shapes);
            return;
        }
        AddAlternate(font, code, glyph, shapes);
    }

    /// <summary>
    /// Resolves the glyph from the code through the font's encoding. It throws if the code is
    /// already taken or the font has no shape for that glyph.
    /// </summary>
    private void AddGlyph(OpenTypeFont font, uint code, SortedDictionary<uint, ShapeContainer> shapes)
    {
        if (shapes.ContainsKey(code))
        {
            throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468350), code));
        }
        GlyphInfo glyph = font.Encoding().Lookup(code);
        ShapeContainer shape = font.GetShapeContainer(glyph);
        if (shape == null)
        {
            throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468260), glyph));
        }
        shapes.Add(code, shape);
    }

    /// <summary>
    /// The caller picks the code; only a missing shape throws here. SortedDictionary.Add throws if
    /// the code is already present.
    /// </summary>
    private void AddGlyph(OpenTypeFont font, GlyphInfo glyph, uint code, SortedDictionary<uint, ShapeContainer> shapes)
    {
        ShapeContainer shape = font.GetShapeContainer(glyph);
        if (shape == null)
        {
            throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580468260), glyph));
        }
        shapes.Add(code, shape);
    }

    /// <summary>
    /// Two failures are reported separately. One is a glyph with no alternate code besides the
    /// taken one. The other is a glyph whose alternates are all taken. Alternates are tried in the
    /// order GetAlternateCodes produced them.
    /// </summary>
    private void AddAlternate(OpenTypeFont font, uint code, GlyphInfo glyph, SortedDictionary<uint, ShapeContainer> shapes)
    {
        List<uint> alternates = GetAlternateCodes(font, glyph);
        int index = alternates.IndexOf(code);
        if (index != -1)
        {
            alternates.RemoveAt(index);
        }
        if (alternates.Count == 0)
        {
            throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580571039), glyph, code));
        }
        foreach (uint alternate in alternates)
        {
            if (!shapes.ContainsKey(alternate))
            {
                AddGlyph(font, glyph, alternate, shapes);
                return;
            }
        }
        throw new GlyphMergeException(string.Format(StringDecoder2.GetString(1580570643), glyph));
    }

    /// <summary>
    /// Returns every code in the font's char map that translates to the glyph's raw value, without
    /// repeats. The list is empty when the glyph is not a SymbolKey or the font lacks tables or a
    /// char map. When a primary entry exists, only that entry is searched. Otherwise every entry
    /// under every platform and encoding key is searched.
    /// </summary>
    private List<uint> GetAlternateCodes(OpenTypeFont font, GlyphInfo glyph)
    {
        List<uint> codes = new List<uint>();
        if (!(glyph is SymbolKey symbol))
        {
            return codes;
        }
        if (font.GetTables() == null || font.GetTables().GetCharMap() == null)
        {
            return codes;
        }

        LookupTable4 charMap = font.GetTables().GetCharMap();
        ComponentRecord2 primary = charMap.GetPrimaryEntry();
        if (primary != null)
        {
            CollectCodes(symbol, primary, codes);
            return codes;
        }
        foreach (LookupTable4.EntryKey key in charMap.GetAllEntries())
        {
            ComponentRecord2[] entries = charMap.GetEntries(key.GetPlatformId(), key.GetEncodingId());
            foreach (ComponentRecord2 entry in entries)
            {
                CollectCodes(symbol, entry, codes);
            }
        }
        return codes;
    }

    /// <summary>
    /// Adds each offset whose translated value matches the symbol, skipping offsets already in the
    /// list.
    /// </summary>
    private void CollectCodes(SymbolKey symbol, ComponentRecord2 entry, List<uint> codes)
    {
        foreach (uint offset in entry.GetOffsets())
        {
            if (symbol.GetRawValue() != entry.Translate(offset))
            {
                continue;
            }
            if (!codes.Contains(offset))
            {
                codes.Add(offset);
            }
        }
    }

    private void EnsureDefaultCharMap(OpenTypeFont font)
    {
        EnsureCharMap(font, 3, 1);
    }

    /// <summary>
    /// Adds an entry for the platform and encoding pair only when the char map has none, so
    /// repeated calls never add a second one.
    /// </summary>
    private void EnsureCharMap(OpenTypeFont font, ushort platformId, ushort encodingId)
    {
        ComponentRecord2[] entries = font.GetTables().GetCharMap().GetEntries(platformId, encodingId);
        if (entries.Length == 0)
        {
            font.GetTables().GetCharMap().AddEntry(platformId, encodingId, 4);
        }
    }

    /// <summary>
    /// Picks the platform and encoding pair from the first font's primary entry, then from the
    /// second font's, and otherwise uses the pair 3, 1. It makes sure the target has an entry for
    /// that pair and returns the target's first entry for it. It expects the first font to have
    /// tables and a char map.
    /// </summary>
    private ComponentRecord2 CopyCharMap(OpenTypeFont firstFont, OpenTypeFont secondFont, OpenTypeFont target)
    {
        LookupTable4 charMap = firstFont.GetTables().GetCharMap();
        ComponentRecord2 primary = charMap.GetPrimaryEntry();
        if (primary != null)
        {
            EnsureCharMap(target, primary.GetKind(), primary.GetIndex());
        }
        else if (secondFont.GetTables() != null && secondFont.GetTables().GetCharMap() != null)
        {
            primary = secondFont.GetTables().GetCharMap().GetPrimaryEntry();
            if (primary != null)
            {
                EnsureCharMap(target, primary.GetKind(), primary.GetIndex());
            }
            else
            {
                EnsureDefaultCharMap(target);
            }
        }
        else
        {
            EnsureDefaultCharMap(target);
        }

        if (primary != null)
        {
            // When the first font has no primary entry, primary here holds the second font's, so
            // the pair returned matches the one that was ensured.
            return target.GetTables().GetCharMap().GetEntries(primary.GetKind(), primary.GetIndex())[0];
        }
        return target.GetTables().GetCharMap().GetEntries(3, 1)[0];
    }

    /// <summary>
    /// Glyph records are added in ascending code order, and each new glyph id is mapped to its
    /// code. For shapes keyed 65 and 97, the shape for 65 is added first, then the one for 97. The
    /// char map entry must exist before Remap is called.
    /// </summary>
    private OpenTypeFont BuildFont(OpenTypeFont firstFont, OpenTypeFont secondFont, SortedDictionary<uint, ShapeContainer> shapes, string name)
    {
        MergeWorkspace workspace = new MergeWorkspace(firstFont, name);
        OpenTypeFont result = workspace.GetWorkspace();
        CopyCharMap(firstFont, secondFont, result);
        foreach (uint code in shapes.Keys)
        {
            ushort glyphId = result.AddGlyphRecord(shapes[code]);
            result.Encoding().Remap(glyphId, code);
        }
        return result;
    }

    /// <summary>
    /// Returns -1 when the code maps to the font's default glyph or when every alternate code
    /// appears in either array. The result is an int so that -1 can signal failure.
    /// </summary>
    private int FindFreeCode(uint code, OpenTypeFont font, uint[] firstCodes, uint[] secondCodes)
    {
        GlyphInfo glyph = font.Encoding().Lookup(code);
        if (ValueHelpers2.IsDefaultValue(glyph))
        {
            return -1;
        }
        List<uint> alternates = GetAlternateCodes(font, glyph);
        foreach (uint alternate in alternates)
        {
            if (Array.IndexOf(firstCodes, alternate) == -1 && Array.IndexOf(secondCodes, alternate) == -1)
            {
                return (int)alternate;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same search as the array overload, but the glyph is passed in directly instead of being
    /// looked up by code.
    /// </summary>
    private int FindFreeCode(GlyphInfo glyph, OpenTypeFont font, ICollection<uint> firstCodes, ICollection<uint> secondCodes)
    {
        if (ValueHelpers2.IsDefaultValue(glyph))
        {
            return -1;
        }
        List<uint> alternates = GetAlternateCodes(font, glyph);
        foreach (uint alternate in alternates)
        {
            if (firstCodes.Contains(alternate) || secondCodes.Contains(alternate))
            {
                continue;
            }
            return (int)alternate;
        }
        return -1;
    }

    /// <summary>
    /// Intersect yields each shared code once, in the order it first appears in the first array.
    /// </summary>
    private uint[] GetDuplicates(uint[] firstCodes, uint[] secondCodes)
    {
        return firstCodes.Intersect(secondCodes).ToArray();
    }

    private uint[] GetDuplicates(IDictionary<uint, GlyphInfo> firstGlyphs, IDictionary<uint, GlyphInfo> secondGlyphs)
    {
        return firstGlyphs.Keys.Intersect(secondGlyphs.Keys).ToArray();
    }

    /// <summary>
    /// Builds the font that receives the merged glyphs, based on the template font passed to the
    /// base copier.
    /// </summary>
    private sealed class MergeWorkspace : GlyphCopier
    {
        private OpenTypeFont font;

        public MergeWorkspace(OpenTypeFont template, string name) : base(template)
        {
            // The wrapped TrueType font is built from the base class's source with a true toggle.
            // Its limit value is raised to 255 when it is lower, then metrics and names are
            // applied.
            font = (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, source, new ToggleState4(true));
            if (font.GetTables().GetLimits().GetLimit() < 255)
            {
                font.GetTables().GetLimits().SetLimit(255);
            }
            ApplyMetrics(font);
            SetNames(name);
        }

        public OpenTypeFont GetWorkspace()
        {
            return font;
        }

        /// <summary>
        /// The family, full and PostScript names all become the given name. The unique id is
        /// formatted from the name, the subfamily and the same string that is then stored as the
        /// version.
        /// </summary>
        private void SetNames(string name)
        {
            ResourceTable3 names = font.GetTables().GetResources();
            names.SetResource(ResourceTable3.ResourceId.FontFamily, name);
            names.SetResource(ResourceTable3.ResourceId.FullName, name);
            names.SetResource(ResourceTable3.ResourceId.PostScriptName, name);
            string subfamily = names.GetResourceText(ResourceTable3.ResourceId.FontSubfamily);
            // An empty or missing subfamily falls back to a fixed string so the unique id always
            // has a subfamily part.
            if (string.IsNullOrEmpty(subfamily))
            {
                subfamily = StringDecoder2.GetString(1580580566);
            }
            names.SetResource(ResourceTable3.ResourceId.UniqueId, string.Format(StringDecoder2.GetString(1580468642), name, subfamily, StringDecoder2.GetString(1580670058)));
            names.SetResource(ResourceTable3.ResourceId.Version, StringDecoder2.GetString(1580670058));
        }
    }
}
