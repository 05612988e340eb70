/*
 * Builds two 256-entry tables for a CFF font, indexed by byte code: LowerTable holds a glyph index
 * and UpperTable holds that glyph's SID from the charset. An encoding offset above 1 is a stream
 * position, and the custom encoding there is read in format 0 (one code per glyph) or format 1
 * (ranges of codes), followed by optional supplements. Offsets 0 and 1 instead pick a predefined
 * SID table from the shared services. Each SID in that table is then searched in the charset to
 * find its glyph. The reader must cover the same font data that cffFont describes, because every
 * offset is used directly in Seek.
 */
using Aspose.Font.Cff;

internal sealed class CffEncodingBuilder
{
    private OffsetStreamReader reader;
    private CffFont cffFont;

    public CffEncodingBuilder(CffFont cffFont, OffsetStreamReader dataRetriever)
    {
        this.reader = dataRetriever;
        this.cffFont = cffFont;
    }

    public void FillGlyphMapping(ByteMappingTables tables)
    {
        int glyphCount = this.cffFont.GetData().GetCharStrings().GetCount();
        // Offsets 0 and 1 select predefined encodings and are never positions in the stream; only
        // larger values are seeked to.
        if (this.cffFont.GetData().GetEncoding().GetOffset() > 1L)
        {
            this.reader.Seek(this.cffFont.GetData().GetEncoding().GetOffset());
            byte format = this.reader.ReadUInt8();
            // The low seven bits give the format, and bit 0x80 marks a supplement list after the
            // main data; e.g. a format byte of 0x81 means base format 1 with supplements.
            byte baseFormat = (byte)(format & 0x7F);
            switch (baseFormat)
            {
                case 0:
                {
                    byte codeCount = this.reader.ReadUInt8();
                    // Glyph 0 is never encoded, so the n-th code read belongs to glyph n. Codes
                    // for glyph ids at or past glyphCount are still read, which keeps the stream
                    // in step, but they are not stored.
                    for (int glyphId = 1; glyphId <= codeCount; glyphId++)
                    {
                        byte code = this.reader.ReadUInt8();
                        if (glyphId < glyphCount)
                        {
                            tables.LowerTable[code] = (ushort)glyphId;
                            tables.UpperTable[code] = this.cffFont.GetData().GetCharset().GetSids()[glyphId];
                        }
                    }
                    break;
                }
                case 1:
                {
                    byte rangeCount = this.reader.ReadUInt8();
                    ushort glyphId = 1;
                    for (int range = 0; range < rangeCount; range++)
                    {
                        byte firstCode = this.reader.ReadUInt8();
                        byte codesLeft = this.reader.ReadUInt8();
                        // Each range covers codesLeft + 1 consecutive codes; e.g. firstCode 65
                        // with codesLeft 2 fills codes 65, 66 and 67. glyphId keeps counting
                        // across ranges and also advances for skipped codes above 255.
                        for (int offset = 0; offset < codesLeft + 1; offset++)
                        {
                            int code = firstCode + offset;
                            if (code <= 255 && glyphId < glyphCount)
                            {
                                tables.LowerTable[code] = glyphId;
                                tables.UpperTable[code] = this.cffFont.GetData().GetCharset().GetSids()[glyphId];
                            }
                            glyphId++;
                        }
                    }
                    break;
                }
                // Other base formats add no entries.
                default:
                    break;
            }
            if ((format & 0x80) != 0)
            {
                // Each supplement writes its SID straight into UpperTable, and LowerTable takes
                // the first glyph, searched from 0, whose charset SID matches. If no glyph
                // matches, LowerTable keeps whatever value it held for that code.
                byte supplementCount = this.reader.ReadUInt8();
                for (int i = 0; i < supplementCount; i++)
                {
                    byte code = this.reader.ReadUInt8();
                    ushort sid = this.reader.ReadUInt16();
                    tables.UpperTable[code] = sid;
                    for (ushort glyphId = 0; glyphId < glyphCount; glyphId++)
                    {
                        if (this.cffFont.GetData().GetCharset().GetSids()[glyphId] == sid)
                        {
                            tables.LowerTable[code] = glyphId;
                            break;
                        }
                    }
                }
                return;
            }
        }
        else
        {
            // Offset 0 takes SIDs from the ResourceLoader table and offset 1 takes them from the
            // MetricsProvider table.
            switch ((int)this.cffFont.GetData().GetEncoding().GetOffset())
            {
                case 0:
                {
                    for (int i = 0; i <= 255; i++)
                    {
                        tables.UpperTable[i] = SharedServices.GetShared().ResourceLoader().GetSid((byte)i);
                    }
                    break;
                }
                case 1:
                {
                    for (int i = 0; i <= 255; i++)
                    {
                        tables.UpperTable[i] = SharedServices.GetShared().MetricsProvider().GetSid((byte)i);
                    }
                    break;
                }
                default:
                    break;
            }
            // For each code with a nonzero SID, the first glyph from 1 whose charset SID is equal
            // becomes its glyph. When no glyph matches, both entries are zeroed, so the font
            // cannot produce that code.
            for (int i = 0; i <= 255; i++)
            {
                if (tables.UpperTable[i] != 0)
                {
                    bool flag = false;
                    for (ushort glyphId = 1; glyphId < glyphCount; glyphId++)
                    {
                        if (this.cffFont.GetData().GetCharset().GetSids()[glyphId] == tables.UpperTable[i])
                        {
                            tables.LowerTable[i] = glyphId;
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        tables.LowerTable[i] = 0;
                        tables.UpperTable[i] = 0;
                    }
                }
            }
        }
    }
}
