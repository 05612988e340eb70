/*
 * Tracks the set of glyph ids used from a font and stores it as a bitmap stream under a fixed key
 * in the font owner's dictionary. Ids come either from character codes, mapped through the font's
 * text layout only when it is a TextFontHandler, or directly as ushort ids. AddFromSource and
 * AddGlyphs rewrite the stored stream at once unless the ReleaseScope attached to the font's
 * resolved settings is deferring. MergeFrom, AddGlyph and AddGlyphRange change only the in-memory
 * set and need a later SyncGlyphTable call.
 */
using System.Collections;
using System.Collections.Generic;

sealed class GlyphIdCollection
{
    private FontFile font;
    /// <summary>
    /// Used as a sorted set: keys are the ids, so the last key is the largest id; values equal the
    /// key except after ResetGlyphs, where they are 0.
    /// </summary>
    private SortedList<int, int> glyphs = new SortedList<int, int>();

    public GlyphIdCollection(FontFile font)
    {
        this.font = font;
    }

    public GlyphIdCollection(FontFile font, PdfStream stream)
    {
        this.font = font;
        LoadFromStream(stream);
    }

    public bool ContainsAll(ITextCursor source)
    {
        ITextLayout layout = font.GetTextLayout();
        // With any other layout no codes are checked and the method returns true.
        if (layout is TextFontHandler)
        {
            foreach (int code in ((TextFontHandler)layout).GetCharCodes(source))
            {
                if (!glyphs.ContainsKey(code))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void AddFromSource(ITextCursor source)
    {
        ITextLayout layout = font.GetTextLayout();
        if (layout is TextFontHandler)
        {
            foreach (int code in ((TextFontHandler)layout).GetCharCodes(source))
            {
                if (!glyphs.ContainsKey(code))
                {
                    glyphs.Add(code, code);
                }
            }
        }

        if (!ReleaseScope.Attach(font.GetResolvedSettings()).IsDeferring())
        {
            SyncGlyphTable();
        }
    }

    public ICollection<int> GetGlyphIds()
    {
        return glyphs.Keys;
    }

    public PdfStream BuildGlyphTable()
    {
        // The bitmap needs max id + 1 bits; e.g. ids {2, 9} give 10 bits with bits 2 and 9 set,
        // and an empty set gives a single clear bit.
        BitArray bits = new BitArray((glyphs.Keys.Count > 0 ? glyphs.Keys[glyphs.Keys.Count - 1] : 0) + 1);
        foreach (int glyph in glyphs.Keys)
        {
            bits.Set(glyph, true);
        }

        byte[] data = PdfUtility.BitsToBytes(bits);
        PdfStream stream = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)font, ObjectKind3.Default, data);
        // The stream is wrapped in a new dictionary object that takes the object table's next
        // object number.
        PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)font, font.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)stream);
        return stream;
    }

    public void SyncGlyphTable()
    {
        INamedValueMap dictionary = ((AnnotationWrapper2)font.GetOwner()).GetDictionary();
        // The old stream object is removed from the object table before the key is overwritten, so
        // replaced tables do not pile up there.
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581146954)))
        {
            font.GetObjectTable().RemoveObject(dictionary.GetChild(StringDecoder2.GetString(1581146954)).GetWav());
        }

        dictionary.SetChild(StringDecoder2.GetString(1581146954), (IStreamObject)BuildGlyphTable().GetPdfValue());
    }

    public void MergeFrom(ITextCursor source)
    {
        ITextLayout layout = font.GetTextLayout();
        if (layout is TextFontHandler)
        {
            foreach (int code in ((TextFontHandler)layout).GetCharCodes(source))
            {
                if (!glyphs.ContainsKey(code))
                {
                    glyphs.Add(code, code);
                }
            }
        }
    }

    public void AddGlyph(int glyph)
    {
        if (!glyphs.ContainsKey(glyph))
        {
            glyphs.Add(glyph, glyph);
        }
    }

    private void LoadFromStream(PdfStream stream)
    {
        byte[] data;
        using (stream.OpenData())
        {
            data = new byte[stream.OpenData().GetStream().Length];
            stream.OpenData().GetStream().Read(data, 0, (int)stream.OpenData().GetStream().Length);
            glyphs = new SortedList<int, int>();
            int index = 0;
            // Within each byte the high bit is the lowest id: id = byte index * 8 + (7 - bit), so
            // byte 1 holding 0x01 (bit 0) yields id 15, and byte 0 holding 0x80 yields id 0.
            while (index < data.Length)
            {
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((data[index] & (1 << bit)) != 0)
                    {
                        int offset = 7 - bit;
                        int glyph = (index * 8) + offset;
                        glyphs.Add(glyph, glyph);
                    }
                }

                index++;
            }
        }
    }

    internal void AddGlyphs(ushort[] ids)
    {
        foreach (int id in ids)
        {
            if (!glyphs.ContainsKey(id))
            {
                glyphs.Add(id, id);
            }
        }

        if (!ReleaseScope.Attach(font.GetResolvedSettings()).IsDeferring())
        {
            SyncGlyphTable();
        }
    }

    internal void AddGlyphRange(ICollection<ushort> ids)
    {
        foreach (ushort id in ids)
        {
            // Add is called without a ContainsKey check, so an id already in the set or repeated
            // in ids makes SortedList.Add throw ArgumentException.
            glyphs.Add((int)id, (int)id);
        }
    }

    internal bool ContainsAllGlyphs(ushort[] ids)
    {
        foreach (int id in ids)
        {
            if (!glyphs.ContainsKey(id))
            {
                return false;
            }
        }

        return true;
    }

    internal bool IsSubsetOf(GlyphIdCollection other)
    {
        // Checks the ids of other against this set: true when every id of other is here, including
        // when other is empty.
        foreach (int glyph in other.glyphs.Keys)
        {
            if (!glyphs.ContainsKey(glyph))
            {
                return false;
            }
        }

        return true;
    }

    public bool HasGlyph(int glyph)
    {
        return glyphs.ContainsKey(glyph);
    }

    public void ResetGlyphs(int count)
    {
        // Marks ids 0 to count - 1 as used, writes a bitmap of count set bits and replaces the
        // stored entry the same way SyncGlyphTable does, without going through BuildGlyphTable.
        byte[] data = PdfUtility.BitsToBytes(new BitArray(count, true));
        glyphs = new SortedList<int, int>(count);
        for (int index = 0; index < count; index++)
        {
            glyphs.Add(index, 0);
        }

        PdfStream stream = PdfObjectFactory.CreateStreamFromBytes((DocumentContext)font, ObjectKind3.Default, data);
        PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)font, font.GetObjectTable().GetNextObjectNumber(), 0, (IStreamObject)stream);
        INamedValueMap dictionary = ((AnnotationWrapper2)font.GetOwner()).GetDictionary();
        if (dictionary.ContainsKey(StringDecoder2.GetString(1581146954)))
        {
            font.GetObjectTable().RemoveObject(dictionary.GetChild(StringDecoder2.GetString(1581146954)).GetWav());
        }

        dictionary.SetChild(StringDecoder2.GetString(1581146954), (IStreamObject)stream.GetPdfValue());
    }
}
