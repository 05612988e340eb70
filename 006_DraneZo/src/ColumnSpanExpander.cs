/*
 * Replaces one glyph in a run with a sequence of new glyphs taken from a character-map entry.
 * TryMatch looks up an entry index from the depth of the glyph at the given position, and
 * ExpandEntry does the replacement. Each new glyph takes its first value from the entry and copies
 * format, marker, tag, index and count from the glyph it replaces. The position is passed by ref
 * and is moved past the inserted glyphs.
 */
using System;
using System.Collections.Generic;

internal sealed class ColumnSpanExpander : IBoundsCheck
{
    private readonly EntryCollection3 entries;

    internal ColumnSpanExpander(EntryCollection3 a, MessageBase b)
    {
        entries = a;
    }

    public bool TryMatch(GlyphRunBuilder2 a, ref int b)
    {
        int num = entries.GetKind().fzao(a.GetGlyph(b).GetDepth());

        // A lookup result of -1 means no entry matches this depth, so the run and the position are
        // left unchanged.
        if (num == -1) return false;

        return ExpandEntry(a, ref b, num);
    }

    private bool ExpandEntry(GlyphRunBuilder2 e, ref int b, int c)
    {
        // An index past the last entry is an error, and the message includes the collection's kind
        // name.
        if (c > entries.GetCount() - 1)
            throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580480079), entries.GetKindName()));

        List<ChunkHeader> dox = e.GetGlyphs();

        CharacterMap2 p = entries.GetEntries()[c];
        // An empty entry reports no match and leaves the list and the position untouched.
        if (p.GetEntryCount() == 0) return false;

        ChunkHeader[] aos = new ChunkHeader[p.GetEntryCount()];

        ChunkHeader h = dox[b];

        for (int i = 0; i < p.GetEntryCount(); i++)
        {
            aos[i] = new ChunkHeader((int)p.GetEntries()[i], h.GetFormat(), h.GetMarker(), h.GetTag(), null, h.GetIndex(), h.GetCount());
        }

        dox.InsertRange(b, aos);

        // After the insert, the original glyph has shifted to b + aos.Length. For example, with b
        // = 3 and two new glyphs, they sit at 3 and 4, the original moves to 5 and is removed, and
        // b becomes 5, the element that followed the original.
        dox.RemoveAt(b + aos.Length);

        b = b + aos.Length;

        return true;
    }
}
