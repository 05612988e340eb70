/*
 * Named element that holds 16-bit glyph IDs read from a font stream, plus a format value read just
 * before them. A flags value is set only through SetFlags. The list starts empty, so counting and
 * copying work before ReadFrom, which replaces the list.
 */
using System;
using System.Collections.Generic;

internal sealed class GlyphIdList2 : NamedElement {
    private List<ushort> glyphIds;
    private ushort format;
    private uint flags;

    internal
    GlyphIdList2 ( long offset, String name ) : base ( offset, name ) {
        glyphIds = new
              List<ushort>();
    }

    public ushort CountGlyphs() {
        // The count is cast to ushort, so a list with more than 65535 entries wraps around.
        return ( ushort ) this.glyphIds.Count;
    }

    public ushort this[int index] {
        get {
            return this.glyphIds[index];
        }
    }

    public ushort[] CopyToArray() {
        return this.glyphIds.ToArray();
    }

    internal uint GetFlags() {
        return this.flags;
    }

    internal void SetFlags ( uint value ) {
        this.flags = value;
    }

    internal override void ReadFrom ( BinaryFontReader reader ) {
        reader.SeekTo ( this.version );
        // The format word comes right before the list, so reading it first leaves the reader at
        // the list.
        this.format = reader.ReadUInt16();
        this.glyphIds = GlyphTableBase.ReadUShortList ( reader );
    }
}
