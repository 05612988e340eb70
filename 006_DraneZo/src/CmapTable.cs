/*
 * Parses, rewrites and queries a high-byte mapping table, the format 2 cmap subtable of TrueType
 * and OpenType fonts. Parsing reads 256 subheader keys, the subheaders and the trailing glyph
 * index array. It also records reader positions so that relative offsets can later become array
 * indices. Translate picks a subheader from the high byte and indexes it with the low byte.
 * GetOffsets enumerates codes through Translate, and GetBytes writes the parsed arrays back out.
 * subHeader and glyphIndexArray stay null until parsing runs.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class CmapTable : ComponentRecord2
{
    private GlyphRange[] subHeader;
    private ushort[] glyphIndexArray;
    private long glyphIndexArrayOffset;
    private ushort language;
    /// <summary>
    /// Each entry is a byte offset into the subheader array; dividing it by 8, the size of one
    /// subheader record, gives the subheader index.
    /// </summary>
    private int[] subHeaderKeysArray = new int[256];

    internal CmapTable(ushort platformId, ushort encodingId, LookupTable4 parent)
        : base(platformId, encodingId, parent) { }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader tableReader)
    {
        long offset = tableReader.GetPosition();
        ushort length = tableReader.ReadUInt16();
        language = tableReader.ReadUInt16();

        // Used as a set, so its count of distinct key values fixes how many subheaders are read;
        // keys holding only the values 0 and 8 give two subheaders.
        Dictionary<int, int> subheaderByOffset = new Dictionary<int, int>();

        for (int i = 0; i < 256; i++)
        {
            subHeaderKeysArray[i] = tableReader.ReadUInt16();
            subheaderByOffset[subHeaderKeysArray[i]] = 0;
        }

        subHeader = new GlyphRange[subheaderByOffset.Count];

        for (int i = 0; i < subHeader.Length; i++)
        {
            subHeader[i] = new GlyphRange();
            subHeader[i].firstCode = tableReader.ReadUInt16();
            subHeader[i].codeCount = tableReader.ReadUInt16();
            subHeader[i].idDelta = tableReader.ReadInt16();
            // Position of the idRangeOffset field itself, kept because that offset counts from the
            // field's own position.
            subHeader[i].offsetPosition = tableReader.GetPosition();
            subHeader[i].idRangeOffset = tableReader.ReadUInt16();
        }

        glyphIndexArrayOffset = tableReader.GetPosition();
        long end = offset + length;

        // Number of glyphs (2 bytes per glyph).
        long glyphCount = (end - (glyphIndexArrayOffset + 1L)) / 2L;
        glyphIndexArray = new ushort[glyphCount > 0L ? (int)glyphCount : 0];
        tableReader.Seek(glyphIndexArrayOffset);
        for (long i = 0; i < glyphIndexArray.Length; i++)
        {
            glyphIndexArray[i] = tableReader.ReadUInt16();
        }

        base.__n4deed728285d7e8fddd012cd(tableReader);
    }

    internal override void GetBytes(out byte[] data, out uint size)
    {
        MemoryStream bodyStream = new MemoryStream();
        using (FontWriter3 writer = new FontWriter3(bodyStream, true))
        {
            for (int i = 0; i < subHeaderKeysArray.Length; i++)
            {
                writer.WriteUInt16((ushort)subHeaderKeysArray[i]);
            }

            for (int i = 0; i < subHeader.Length; i++)
            {
                writer.WriteUInt16(subHeader[i].firstCode);
                writer.WriteUInt16(subHeader[i].codeCount);
                writer.WriteInt16(subHeader[i].idDelta);
                writer.WriteUInt16(subHeader[i].idRangeOffset);
            }

            for (int i = 0; i < glyphIndexArray.Length; i++)
            {
                writer.WriteUInt16(glyphIndexArray[i]);
            }
        }

        byte[] body = bodyStream.ToArray();
        MemoryStream tableStream = new MemoryStream();
        using (FontWriter3 writer = new FontWriter3(tableStream, true))
        {
            // Header of three uint16 values: format 2, a total length that includes these 6 header
            // bytes, then language.
            writer.WriteUInt16(2);
            writer.WriteUInt16((ushort)(body.Length + 6));
            writer.WriteUInt16(language);
            writer.WriteBytes(body);
        }

        data = tableStream.ToArray();
        size = (uint)data.Length;
    }

    public override uint Translate(uint ch)
    {
        //no char mapping
        if (ch > 65535u)
            return 0u;

        byte b1 = (byte)(ch >> 8);
        byte b2 = (byte)ch;

        // Unless a code page is pending, the char is re-encoded first. A two-byte result supplies
        // the high and low bytes, and a one-byte result is used as both. Any other result keeps
        // the raw bytes of ch.
        if (!IsCodePagePending())
        {
            byte[] tmpArray = EncodeChar((char)ch);

            if (tmpArray != null && tmpArray.Length == 2)
            {
                b1 = tmpArray[0];
                b2 = tmpArray[1];
            }
            else if (tmpArray != null && tmpArray.Length == 1)
            {
                b1 = tmpArray[0];
                b2 = tmpArray[0];
            }
        }

        int sK = this.subHeaderKeysArray[b1] / 8;
        if (sK < 0 || sK >= subHeader.Length)
            return 0u;

        //code to glyph
        GlyphRange tsH = subHeader[sK];
        byte ch1 = b2;

        if (ch1 < tsH.firstCode)
            return 0u;

        int chSH = ch1 - tsH.firstCode;
        if (chSH >= tsH.codeCount)
            return 0u;

        // Turns the absolute position that idRangeOffset points at into an array index. With
        // offsetPosition 600, idRangeOffset 10 and glyphIndexArrayOffset 604, (600 + 10 - 604) / 2
        // = 3, and the low byte's distance from firstCode is then added.
        long glyphIndex = (tsH.offsetPosition + (long)tsH.idRangeOffset - glyphIndexArrayOffset) / 2L + chSH;
        if (glyphIndex < 0L || glyphIndex >= glyphIndexArray.Length)
            return 0u;

        int gI = glyphIndexArray[(int)glyphIndex];
        // Glyph 0 stays 0; any other glyph gets idDelta added modulo 65536, so 65535 with idDelta
        // 2 becomes 1.
        if (gI != 0)
        {
            gI = (gI + tsH.idDelta) & 0xffff;
        }
        return (uint)gI;
    }

    /// <summary>
    /// Lists every code that Translate maps to a non-zero glyph. High bytes using subheader 0 add
    /// the single byte itself. Other high bytes add (high &lt;&lt; 8) | low for each low byte in
    /// the subheader's range, so high 0x81 with low 0x40 gives 0x8140.
    /// </summary>
    public override List<uint> GetOffsets()
    {
        List<uint> tList = new List<uint>();

        for (int i = 0; i < 256; i++)
        {
            //secondary tables selector
            int sK = this.subHeaderKeysArray[i] / 8;
            if (sK >= 0)
            {
                //check table number
                if (sK < subHeader.Length)
                {
                    GlyphRange tSH = subHeader[sK];
                    if (sK == 0)
                    {
                        ushort fCh = (ushort)i;
                        if (Translate(fCh) != 0u)
                        {
                            tList.Add(fCh);
                        }
                    }
                    else
                    {
                        int endCh = tSH.firstCode + tSH.codeCount;

                        for (int j = tSH.firstCode; j < endCh; j++)
                        {
                            if (j >= 0 && j <= 255)
                            {
                                ushort fCh = (ushort)((i << 8) | j);
                                if (Translate(fCh) != 0u)
                                {
                                    tList.Add(fCh);
                                }
                            }
                        }
                    }
                }
            }
        }
        return tList;
    }

    private struct GlyphRange
    {
        public ushort firstCode;
        public ushort codeCount;
        public short idDelta;
        public ushort idRangeOffset;
        public long offsetPosition;
    }
}
