/*
 * Maps characters to glyph indices through a two-level byte lookup. Load reads 256 key entries,
 * then one subheader per distinct key, then a single block of glyph ids that spans every
 * subheader's range, and finally passes the reader to the base class. MeasureChar turns a char
 * into one or two bytes, picks a subheader from the first byte's key, checks the second byte
 * against that subheader's range, and reads and adjusts a glyph id. BuildSymbolMap calls
 * MeasureChar for every char value, so Load must have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed class CmapFormat2Subtable : CharEncoder
{
    public CmapFormat2Subtable(ushort aOffset, ushort aLength, SerializerBase aStrings) : base(aOffset, aLength, aStrings) { }

    private struct SubHeader
    {
        public ushort FirstCode;
        public ushort EntryCount;
        public short IdDelta;
        public ushort IdRangeOffset;
        public long GlyphIndexOffset;
    }

    /// <summary>
    /// Holds one subheader per distinct key value, in file order; MeasureChar reaches them by
    /// dividing a key by 8.
    /// </summary>
    private SubHeader[] subHeaders;
    private ushort[] glyphIdArray;
    /// <summary>
    /// Stream position of glyphIdArray's first element; glyph slots are computed relative to it.
    /// </summary>
    private long glyphIdArrayBegin;
    private int[] subHeaderKeys = new int[256];
    
    [SkipPortAttribute(true)]
    internal override void Load(ReaderAdapter a)
    {
        int n;
        // Both values are discarded; reading them only moves the reader to the key table.
        a.ReadBigEndianUInt16();
        a.ReadBigEndianUInt16();
        Dictionary<int, object> subHeaderKeyDictionary = new Dictionary<int, object>();
        for ( n = 0; n < 256; ++n)
        {
            this.subHeaderKeys[n] = a.ReadBigEndianUInt16();
            subHeaderKeyDictionary[subHeaderKeys[n]] = null;
        }
        // The subheader count is the number of distinct keys; e.g. keys that are all 0 except 31
        // bytes with 31 different nonzero keys give 32 subheaders.
        subHeaders = new SubHeader[subHeaderKeyDictionary.Count];
        // Begin starts past any real position and end starts at 0, so the first subheader sets
        // both bounds.
        glyphIdArrayBegin = a.GetBaseStream().Length - 1;
        long glyphIdArrayEnd = 0;

        for (int i = 0; i < subHeaders.Length; i++)
        {
            subHeaders[i] = new SubHeader();
            subHeaders[i].FirstCode = a.ReadBigEndianUInt16();
            subHeaders[i].EntryCount = a.ReadBigEndianUInt16();
            subHeaders[i].IdDelta = a.ReadBigEndianInt16();
            subHeaders[i].IdRangeOffset = a.ReadBigEndianUInt16();
            // Recorded after IdRangeOffset is read, because IdRangeOffset counts from this
            // position.
            subHeaders[i].GlyphIndexOffset = a.GetBaseStream().Position;

            // Each subheader covers EntryCount two-byte ids starting IdRangeOffset bytes past its
            // own position; the lowest start and highest end bound one block that holds them all.
            long keyGlyphIdArrayBegin = a.GetBaseStream().Position + subHeaders[i].IdRangeOffset;
            long keyGlyphIdArrayEnd = a.GetBaseStream().Position + subHeaders[i].IdRangeOffset + subHeaders[i].EntryCount * 2;

            if (keyGlyphIdArrayBegin < glyphIdArrayBegin)
            {
                glyphIdArrayBegin = keyGlyphIdArrayBegin;
            }
            if (keyGlyphIdArrayEnd > glyphIdArrayEnd)
            {
                glyphIdArrayEnd = keyGlyphIdArrayEnd;
            }
        }

        // Length in ids; e.g. begin 530 and end 590 give 30 entries.
        glyphIdArray = new ushort[(glyphIdArrayEnd - glyphIdArrayBegin) / 2];
        
        a.GetBaseStream().Seek(glyphIdArrayBegin, SeekOrigin.Begin);
       
        for (long i = 0; i < glyphIdArray.Length; i++)
        {
            glyphIdArray[i] = a.ReadBigEndianUInt16();
        }
        // The base loads with the reader left just past the glyph block.
        base.Load(a);
    }

    public override int MeasureChar(char c)
    {
        int key;
        bool bIsflipEndian = RequiresFallbackEncoding();
        byte[] charCodes = bIsflipEndian
                               ? BitConverter.GetBytes((short) c)
                               : EncodeChar(c);
        byte c1 = charCodes[0];
        byte c2;
        int index;
        if (charCodes.Length > 1)
        {
            // Keys store a subheader index times 8; index 0 marks a one-byte code, so the first
            // byte itself is looked up.
            index = this.subHeaderKeys[c1] / 8;
            if (index == 0)
            {
                c2 = c1;
            }
            else
            {
                c2 = charCodes[1];
            }
        }
        else
        {
            index = 0;
            c2 = c1;
        }
        // Keys that name no loaded subheader map to glyph 0.
        if (index < 0 || index >= this.subHeaders.Length)
        {
            return 0;
        }
        SubHeader subHeader = this.subHeaders[index];
        if (subHeader.FirstCode <= c2 && c2 < subHeader.FirstCode + subHeader.EntryCount)
        {
            // Turns the subheader's absolute start into a slot in glyphIdArray and adds the code's
            // distance from FirstCode; e.g. position 530, IdRangeOffset 10, begin 540 and a code
            // of FirstCode + 3 give slot 3.
            long glyphIndex = (this.subHeaders[index].GlyphIndexOffset + subHeader.IdRangeOffset - this.glyphIdArrayBegin) / 2 + (c2 - subHeader.FirstCode);
            if (glyphIndex < 0 || glyphIndex >= glyphIdArray.Length)
            {
                return 0;
            }
            key = glyphIdArray[glyphIndex];
            // Id 0 stays 0; other ids get IdDelta added modulo 65536, e.g. 3 with a delta of -5
            // becomes 65534.
            if (key != 0)
            {
                key += subHeader.IdDelta;
                key &= 65535;
            }
            return key;
        }
        else
        {
            return 0;
        }
    }

    internal override SymbolMap BuildSymbolMap(PackedTable missingGlyphs)
    {
        SymbolMap cmap = new SymbolMap(((LookupSet)GetTarget()).HasVerticalSubtables());

        for (char ch = (char) 0x0000; ch <= 0xFFFF; ch++)
        {
            int index = MeasureChar(ch);
            if (index > 0)
            {
                CodeRange cmapItem;
                WordPair glyphWithWidth = missingGlyphs.GetEntry(index);
                cmapItem = new CodeRange(ch, index, glyphWithWidth.Index, glyphWithWidth.Width);
                cmap.AddEntry(cmapItem);
                // The entry that starts at code 0 also becomes the map's fallback.
                if (cmapItem.GetStart() == 0)
                {
                    cmap.SetFallback(cmapItem);
                }
            }

            // A char is never above 0xFFFF, so the loop condition is always true and this break is
            // the only exit; without it ch would wrap to 0.
            if (ch >= 0xFFFF)
                break;
        }

        return cmap;
    }
}
