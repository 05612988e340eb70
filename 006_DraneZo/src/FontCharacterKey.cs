/*
 * Identifies a glyph by font id, glyph id, symbol and an ordered index list, and also carries
 * mutable style and resolved state. Equals compares the ids, the symbol and the index sequence,
 * but GetHashCode uses only the font id. The hash therefore stays stable when the symbol is
 * changed through SetSymbol. Style, table and resolved state take no part in equality.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class FontCharacterKey {
    private readonly uint fontId;

    private readonly uint glyphId;

    private char symbol;

    private readonly List<int> indices;

    private GlyphInfo style;

    private readonly IFontHost table;

    private bool resolved;

    public FontCharacterKey(uint fontId, uint glyphId, char symbol, List<int> indices, IFontHost table) {
        this.fontId = fontId;
        this.glyphId = glyphId;
        this.symbol = symbol;
        // The caller's list is stored by reference, so later changes the caller makes to it change
        // this key's equality.
        this.indices = indices;
        this.table = table;
    }

    public uint GetFontId() {
        return fontId;
    }

    public uint GetGlyphId() {
        return glyphId;
    }

    public char GetSymbol() {
        return symbol;
    }

    /// <summary>
    /// Returns a new array on each call, so callers cannot alter the stored list through it.
    /// </summary>
    public int[] GetIndices() {
        return indices.ToArray();
    }

    public void SetSymbol(char value) {
        symbol = value;
    }

    public GlyphInfo GetStyle() {
        return style;
    }

    public void SetStyle(GlyphInfo value) {
        style = value;
    }

    public bool IsResolved() {
        return resolved;
    }

    public void SetResolved(bool value) {
        resolved = value;
    }

    public IFontHost GetTable() {
        return table;
    }

    public override bool Equals(object obj) {
        FontCharacterKey other = obj as FontCharacterKey;
        if (other == null) {
            return false;
        }
        // The count check rejects lists of different sizes early; SequenceEqual then requires the
        // same values in the same order, so [1,2] differs from [2,1].
        if (other.indices.Count != indices.Count) {
            return false;
        }
        if (!indices.SequenceEqual(other.indices)) {
            return false;
        }
        return fontId == other.fontId && glyphId == other.glyphId && symbol == other.symbol;
    }

    public override int GetHashCode() {
        // Equal keys always share a font id, so hashing on that field alone is consistent with
        // Equals; keys that differ only in glyph or symbol share a bucket.
        return fontId.GetHashCode();
    }
}
