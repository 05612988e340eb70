/*
 * Writes a font record into the snapshot stream. It reserves a length placeholder, then writes the
 * font id, eight flags, a zero byte, a length-prefixed header and the glyph subset, and finally
 * patches the length under ContentType2.Font. WriteSubset reserves an offset table and a size
 * slot, emits layout for each sorted char, seeks back to fill both, and then appends char codes,
 * metrics, advance widths, empty rectangles and a trailing zero. Every back-patch is followed by a
 * seek to the end, so later writes append.
 */
using System.Text;
using System.IO;

internal sealed class FontWriter : SessionHolder
{
    public void WriteFont(ItemSettings i)
    {
        SizeFieldWriter writeState = new SizeFieldWriter(GetInner());
        writeState.WritePlaceholder();
        GetSnapshot().WriteShort(GetInner().GetFontId(i));
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(true, false);
        GetSnapshot().WriteFlag(false, false);
        GetSnapshot().WriteFlag(false, true);
        GetSnapshot().WriteByte(0);
        string header = i.GetAuthor() + StringDecoder2.GetString(1580885944);
        // The length is cast to byte, so a header longer than 255 chars wraps; for example, 300
        // becomes 44.
        GetSnapshot().WriteByte((byte)header.Length);
        for (int j = 0; j < header.Length; j++)
        {
            // Only the low 8 bits of each char are written, so chars above 255 lose their high
            // byte.
            GetSnapshot().WriteByte((byte)header[j]);
        }
        WriteSubset(i);
        // PatchLength measures the record from the current position, so the position must be at
        // the end of the written data.
        GetSnapshot().GetWriter().BaseStream.Seek(0, SeekOrigin.End);
        writeState.PatchLength(ContentType2.Font);
    }

    private void WriteSubset(ItemSettings i)
    {
        GlyphMapper ttf = GetInner().GetGlyphMapper(i);
        GetSnapshot().WriteShort((short)ttf.GetSortedChars().Length);
        long beginIndexTable = GetSnapshot().GetWriter().BaseStream.Position;

        // One offset slot per sorted char is written as zero now and filled after the glyphs are
        // emitted.
        short[] beginlocaTable = new short[ttf.GetSortedChars().Length];
        int j;
        for (j = 0; j < beginlocaTable.Length; j++)
        {
            GetSnapshot().WriteShort(0);
        }

        long hmtxPosition_Index = GetSnapshot().GetWriter().BaseStream.Position;
        GetSnapshot().WriteShort(0);
        PageLayoutOperator hmtxTable = new PageLayoutOperator(GetInner());
        for (int num = 0; num < ttf.GetSortedChars().Length; num++)
        {
            // Offsets count from the start of the offset table. With 3 chars, the table (6 bytes)
            // and size slot (2 bytes) put the first glyph at offset 8.
            beginlocaTable[num] = (short)(GetSnapshot().GetWriter().BaseStream.Position - beginIndexTable);
            char glyphChar = ttf.GetSortedChars()[num];
            // Space gets no glyph lookup; ResetLayout is used for it instead.
            if (glyphChar != ' ')
            {
                PathBuilder4 glyph = ttf.GetGlyph(glyphChar);
                hmtxTable.ApplyLayout(glyph);
            }
            else
            {
                hmtxTable.ResetLayout();
            }
        }

        // The stored size spans from the offset table start and includes the table and the size
        // slot; the cast to short wraps past 32767.
        short hmtxSize = (short)(GetSnapshot().GetWriter().BaseStream.Position - beginIndexTable);
        GetSnapshot().GetWriter().BaseStream.Position = hmtxPosition_Index;
        GetSnapshot().WriteShort(hmtxSize);
        // This rewrites the zeroed offsets in place, which must happen before seeking back to the
        // end.
        GetSnapshot().GetWriter().BaseStream.Position = beginIndexTable;
        for (int j1 = 0; j1 < beginlocaTable.Length; j1++)
        {
            GetSnapshot().WriteShort(beginlocaTable[j1]);
        }
        GetSnapshot().GetWriter().BaseStream.Seek(0, SeekOrigin.End);
        
        for (int glen = 0; glen < ttf.GetSortedChars().Length; glen++)
        {
            GetSnapshot().WriteShort((short)ttf.GetSortedChars()[glen]);
        }
        GetSnapshot().WriteShort(ttf.GetAscentSize());
        GetSnapshot().WriteShort(ttf.GetDescentSize());
        GetSnapshot().WriteShort(ttf.GetDescentSizeDefault());
        for (int k = 0; k < ttf.GetSortedChars().Length; k++)
        {
            short advance = ttf.GetAdvanceWidth(ttf.GetSortedChars()[k]);
            GetSnapshot().WriteShort(advance);
        }
        for (int l = 0; l < ttf.GetSortedChars().Length; l++)
        {
            GetSnapshot().WriteRect(0, 0, 0, 0);
        }
        GetSnapshot().WriteShort(0);
    }
}
