/// <summary>
/// Copies glyph outlines from source font sessions into a target session and registers their names,
/// codes and widths there. RemapGlyphs handles a batch keyed by character code. It appends each
/// glyph in ascending code order, stores its new target index back in the item's Flags, and updates
/// the target metrics once at the end. InsertGlyph does the same for a single glyph. Codes above
/// 255, and glyph index 0 or an index past the source's last glyph, are rejected with
/// InvalidSeriesException, while AppendEmpty copies glyph 0, which the other two refuse.
/// </summary>
internal static class GlyphRemapper {
    /// <summary>
    /// Each source value's Item is the font session to copy from, and its Count is the glyph index
    /// within that session.
    /// </summary>
    public static void RemapGlyphs(System.Collections.Generic.SortedDictionary<uint, WeightedItem> source, ScriptSession target) {
        System.Collections.Generic.SortedDictionary<uint, GlyphRemapper.GlyphEntry> entries = new System.Collections.Generic.SortedDictionary<uint, GlyphRemapper.GlyphEntry>();
        ushort maxWidth = 0;
        target.GetRecord().SetLevel(Level.Default);
        foreach (uint code in source.Keys) {
            ScriptSession font = source[code].Item;
            int glyphIndex = source[code].Count;
            if (code > 255) {
                throw ExceptionHelper2.Create(typeof(InvalidSeriesException), ErrorInfo5.Create(ErrorCodes3.TruncatedData.GetCode(), ErrorCodes3.TruncatedData.GetMessage(), new object[] { code }));
            }

            // Glyph 0 is reserved, so indices start at 1; the upper bound is the count minus 1.
            if (glyphIndex == 0 || glyphIndex >= font.GetCurrentCell().GetGlyphs().GetCount()) {
                throw ExceptionHelper2.Create(typeof(InvalidSeriesException), ErrorInfo5.Create(ErrorCodes3.UnsupportedLayout.GetCode(), ErrorCodes3.UnsupportedLayout.GetMessage(), new object[] { 1, font.GetCurrentCell().GetGlyphs().GetCount() - 1 }));
            }

            // A later code that fails validation leaves earlier glyphs already appended and their
            // Flags set, while glyph count, maximum width and names are not yet updated.
            byte[] glyphData = font.GetCurrentCell().GetGlyphs().GetGlyphData(glyphIndex);
            target.GetCurrentCell().GetGlyphs().AddGlyphData(glyphData);
            // The appended glyph is last, so its index is the new count minus one; a target
            // holding 5 glyphs before the add gives index 5.
            uint newIndex = (uint)(target.GetCurrentCell().GetGlyphs().GetCount() - 1);
            source[code].Flags = newIndex;
            string name = (font.Encoding() as NameTable7).GetNameAt(font.GetCurrentCell().GetMetrics().GetNameIndices()[glyphIndex]);
            // Width is the value FindNameIndex returns for the glyph name in the target, cast to
            // ushort.
            ushort width = (ushort)PdfUtils.FindNameIndex(target, name);
            if (maxWidth < width) {
                maxWidth = width;
            }

            entries.Add(newIndex, new GlyphRemapper.GlyphEntry(code, name, width));
        }

        target.GetCurrentCell().GetMetrics().SetGlyphCount(target.GetCurrentCell().GetGlyphs().GetCount());
        target.GetCurrentCell().GetMetrics().SetMaxWidth(maxWidth);
        // Names are registered in ascending new-index order because entries is a SortedDictionary.
        foreach (uint key in entries.Keys) {
            GlyphRemapper.GlyphEntry entry = entries[key];
            (target.Encoding() as NameTable7).RegisterName(key, entry.Code, entry.Name, entry.Width);
        }
    }

    /// <summary>
    /// Returns the new index, which is the target's glyph count minus one after the append.
    /// </summary>
    public static uint AppendEmpty(ScriptSession source, ScriptSession target) {
        byte[] glyphData = source.GetCurrentCell().GetGlyphs().GetGlyphData(0);
        target.GetCurrentCell().GetGlyphs().AddGlyphData(glyphData);
        return (uint)(target.GetCurrentCell().GetGlyphs().GetCount() - 1);
    }

    public static uint InsertGlyph(ScriptSession source, int glyphIndex, uint code, ScriptSession target) {
        if (code > 255) {
            throw ExceptionHelper2.Create(typeof(InvalidSeriesException), ErrorInfo5.Create(ErrorCodes3.TruncatedData.GetCode(), ErrorCodes3.TruncatedData.GetMessage(), new object[] { code }));
        }

        if (glyphIndex == 0 || glyphIndex >= source.GetCurrentCell().GetGlyphs().GetCount()) {
            throw ExceptionHelper2.Create(typeof(InvalidSeriesException), ErrorInfo5.Create(ErrorCodes3.UnsupportedLayout.GetCode(), ErrorCodes3.UnsupportedLayout.GetMessage(), new object[] { 1, source.GetCurrentCell().GetGlyphs().GetCount() - 1 }));
        }

        byte[] glyphData = source.GetCurrentCell().GetGlyphs().GetGlyphData(glyphIndex);
        target.GetCurrentCell().GetGlyphs().AddGlyphData(glyphData);
        uint newIndex = (uint)(target.GetCurrentCell().GetGlyphs().GetCount() - 1);
        target.GetRecord().SetLevel(Level.Default);
        string name = (source.Encoding() as NameTable7).GetNameAt(source.GetCurrentCell().GetMetrics().GetNameIndices()[glyphIndex]);
        ushort width = (ushort)PdfUtils.FindNameIndex(target, name);
        target.GetCurrentCell().GetMetrics().SetGlyphCount(target.GetCurrentCell().GetGlyphs().GetCount());
        target.GetCurrentCell().GetMetrics().SetMaxWidth(width);
        (target.Encoding() as NameTable7).RegisterName(newIndex, code, name, width);
        return newIndex;
    }

    private sealed class GlyphEntry {
        public uint Code;
        public string Name;
        public ushort Width;

        public GlyphEntry(uint code, string name, ushort width) {
            Code = code;
            Name = name;
            Width = width;
        }
    }
}
