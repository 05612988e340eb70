/*
 * Reads a CFF font from an OffsetStreamReader into a CffFont through one fixed sequence of steps
 * in Load. The constructor gives the same stream to RecordWriter, CffCharStringsLoader,
 * CffCharsetBuilder, CffEncodingBuilder and CffCharsetWriter, so each step starts wherever the
 * previous step left or seeked the stream. Load reads the header bytes and four consecutive
 * segment buffers, then picks a font name. It passes the eyr segment at the same index to gok, and
 * then reads further tables at positions taken from gny(). CID-keyed fonts get one CffFont2 for
 * each GetEncodingTable() segment, each parsed by gok in the same way, while other fonts get
 * FillGlyphMapping instead.
 */
using Aspose.Font.Cff;
using Aspose.Font.CffExceptions;

#region private classes decoding stuff from the file.

internal sealed class CffFontReader
{
    private OffsetStreamReader m_byte_stream;
    private CffFont m_font;
    private RecordWriter m_array_reader;
    private CffCharsetBuilder m_decoder;
    private CffEncodingBuilder m_char_string_decoder;
    private CffCharsetWriter m_fd_reader;
    private CffCharStringsLoader m_data_parser;

    /// <summary>
    /// Every helper is built on the same p_byte_stream, and CffCharStringsLoader also receives this
    /// reader, so a Seek made by any of them moves the position for all of them.
    /// </summary>
    public CffFontReader(OffsetStreamReader p_byte_stream, CffFont p_cff_font)
    {
        m_byte_stream = p_byte_stream;
        m_font = p_cff_font;

        m_array_reader = new RecordWriter(p_byte_stream);
        m_data_parser = new CffCharStringsLoader(this, p_byte_stream);
        m_decoder = new CffCharsetBuilder(p_cff_font, p_byte_stream);
        m_char_string_decoder = new CffEncodingBuilder(p_cff_font, p_byte_stream);
        m_fd_reader = new CffCharsetWriter(p_cff_font, p_byte_stream);
    }

    /// <summary>
    /// Parse the whole font.
    /// </summary>
    public CffFont Load()
    {
        // These three bytes are read in stream order from the current position, which the
        // OffsetStreamReader constructor sets to its base offset, so the order of the calls
        // decides which setter gets which byte.
        m_font.mji().eyp().mhm().lza(m_byte_stream.ReadUInt8());
        m_font.mji().eyp().mhm().lzc(m_byte_stream.ReadUInt8());
        m_font.mji().eyp().mhm().lze(m_byte_stream.ReadUInt8());

        int i;
        // The value is stored through lzg first and checked afterwards, so any value above 4 ends
        // loading with CffParsingException.
        byte offSize = m_byte_stream.ReadOffSize();
        m_font.mji().eyp().mhm().lzg(offSize);

        if (offSize < 0
            || offSize > 4)
        {
            throw new CffParsingException(string.Format(StringDecoder.GetString(1905214378), offSize));
        }

        // The offset stored through lzd() is measured from the reader's base offset. No Seek
        // separates the four WriteTo calls, so each one starts where the previous call left the
        // stream.
        m_byte_stream.Seek(m_font.mji().eyp().mhm().lzd());
        m_array_reader.WriteTo(m_font.mji().eyq());
        m_array_reader.WriteTo(m_font.mji().eyr());
        m_array_reader.WriteTo(m_font.mji().eys());
        m_array_reader.WriteTo(m_font.mji().eyt());

        m_font.mjk(new CffFontFace(m_font, true));

        int segmentStart, segmentLength, fontNameIndex;
        string fontName;
        // When every name entry is skipped, index 0 and an empty name are used.
        GetFontName(out fontNameIndex, out fontName);
        m_font.mjj().SetFontName(fontName);
        m_font.mjj().SetGlyphCount(fontNameIndex);

        // The eyr entry at the same index as the chosen name is handed to gok as a start and
        // length within eyr's data.
        m_font.mji().eyr().GetSegmentRange(fontNameIndex, out segmentStart, out segmentLength);
        m_data_parser.gok(m_font.mjj(), m_font.mji().eyr().GetData(), segmentStart, segmentLength);

        // This Seek, and the one in the CID branch, jump to positions held by gny() instead of
        // continuing from the current stream position.
        m_byte_stream.Seek(m_font.mjj().gny().LastTouch());
        m_array_reader.WriteTo(m_font.mjj().GetGlyphCache());
        m_decoder.BuildCharset(m_font.mjj().GetStringIndex());

        if (!m_font.IsCidKeyedFont)
        {
            m_char_string_decoder.FillGlyphMapping(m_font.mjj().GetPrivateDict());
        }

        if (m_font.IsCidKeyedFont)
        {
            m_byte_stream.Seek(m_font.mjj().gny().Minimum());
            m_array_reader.WriteTo(m_font.mjj().GetEncodingTable());
            // The array is sized from the segment count, and each slot then gets a CffFont2 built
            // on the parent face and filled by gok from its own segment; with 3 segments, gok runs
            // for ranges 0, 1 and 2.
            m_font.mjj().SetSubFonts(new CffFont2[m_font.mjj().GetEncodingTable().GetSegmentCount()]);
            for (i = 0; i < m_font.mjj().GetEncodingTable().GetSegmentCount(); i++)
            {
                m_font.mjj().GetSubFonts()[i] = new CffFont2(m_font.mjj());
                m_font.mjj().GetEncodingTable().GetSegmentRange(i, out segmentStart, out segmentLength);
                m_data_parser.gok(m_font.mjj().GetSubFonts()[i], m_font.mjj().GetEncodingTable().GetData(), segmentStart, segmentLength);
            }

            m_fd_reader.WriteCharStrings(m_font.mjj().GetCharsetTable());
        }

        // The segment count is cast to ushort before the bias is computed, so a count of 65536
        // wraps to 0 and gets the smallest band.
        m_font.mji().eyp().mhl(GetCharsetOffset((ushort)m_font.mji().eyt().GetSegmentCount()));
        LoadFontStyle(m_font.mjj());
        m_font.mka();

        return m_font;
    }

    /// <summary>
    /// Returns the bias applied to indices of a table with the given number of entries.
    /// </summary>
    /// <param name="size"> The number of entries. </param>
    /// <returns> The bias. </returns>
    internal int GetCharsetOffset(ushort size)
    {
        // When Precision() is 1, no bias applies at any size. Otherwise the size picks a band: 500
        // gives 107, 2000 gives 1131 and 40000 gives 32768, and the limits 1240 and 33900 already
        // belong to the next band up.
        if (m_font.mjj().gny().Precision() == 1)
        {
            return 0;
        }

        if (size < 1240)
        {
            return 107;
        }

        if (size < 33900)
        {
            return 1131;
        }

        return 32768;
    }

    #region helper methods

    /// <summary>
    /// Gets the zero based index of the font name and its string.
    /// </summary>
    /// <param name="p_font_name_index_count"> Output. The index where the font name is </param>
    /// <param name="p_font_name"></param>
    private void GetFontName(out int p_font_name_index_count, out string p_font_name)
    {
        // Takes the first entry, in order, whose first byte is not zero and decodes it as ASCII,
        // so any byte above 0x7F becomes '?'; entries that start with zero are skipped.
        SegmentBuffer p_tmp_font_names = m_font.mji().eyq();
        
        p_font_name_index_count = 0;
        p_font_name = string.Empty;

        for (int p_curr_loc = 0; p_curr_loc < p_tmp_font_names.GetSegmentCount(); ++p_curr_loc)
        {
            int pos;
            int fontNameSize;
            
            p_tmp_font_names.GetSegmentRange(p_curr_loc, out pos, out fontNameSize);
            
            if (p_tmp_font_names.GetData()[pos] != (byte)0)
            {
                p_font_name = System.Text.Encoding.ASCII.GetString(p_tmp_font_names.GetData(), pos, fontNameSize);

                p_font_name_index_count = p_curr_loc;

                break;
            }
        }
    }


    private void LoadFontStyle(CffFontFace p_top_level_font)
    {
        
        p_top_level_font.LoadFontStyle();

    }

    #endregion
}

#endregion
