//Reader for encoding data
internal sealed class FontMapReader
{
    private SegmentReader reader;
    private ScriptSession session;

    public FontMapReader(ScriptSession session, SegmentReader reader)
    {
        //Source buffer
        this.reader = reader;
        //Font data
        this.session = session;
    }

    /// <summary>
    /// Fills tables.lowBytes with a glyph index per byte code and tables.avur with that glyph's
    /// bkko() entry. A giam() value above 1 is used as the position of an encoding stored in the
    /// data. The values 0 and 1 select one of two built-in tables.
    /// </summary>
    public void LoadGlyphMap(ProbabilityTables tables)
    {
        //number of glyphs in file
        int glyphCount = this.session.GetCurrentCell().awma().eora();

        if (this.session.GetCurrentCell().gbac().giam() > 1L)
        {
            this.reader.SeekAbsolute(this.session.GetCurrentCell().gbac().giam());
            byte format = this.reader.ReadByte();
            // Bit 7 flags supplementary entries after the main data and the low 7 bits give the
            // format, so 0x81 is format 1 with supplements.
            byte baseFormat = (byte)(format & 127);

            if (baseFormat == 0)
            {
                byte codeCount = this.reader.ReadByte();
                // Codes map to glyphs 1, 2, 3 in order, so glyph 0 is never assigned here. Codes
                // for glyphs at or past glyphCount are still read, which keeps the reader aligned.
                for (int code = 1; code <= codeCount; code++)
                {
                    byte value = this.reader.ReadByte();
                    if (code < glyphCount)
                    {
                        tables.lowBytes[value] = (ushort)code;
                        tables.avur[value] = this.session.GetCurrentCell().awme().bkko()[code];
                    }
                }
            }
            else if (baseFormat == 1)
            {
                //number sub ranges
                byte rangeCount = this.reader.ReadByte();
                //index to glyph
                ushort glyph = 1;
                //read subranges
                for (int i = 0; i < rangeCount; i++)
                {
                    byte first = this.reader.ReadByte();
                    byte nLeft = this.reader.ReadByte();

                    // Each range covers nLeft + 1 codes starting at first, so first 65 with nLeft
                    // 2 assigns codes 65, 66 and 67 to the next three glyphs. glyph advances even
                    // for skipped entries, which keeps later ranges on their own glyphs.
                    for (int k = 0; k < nLeft + 1; k++)
                    {
                        if (glyph < glyphCount && first + k <= 255)
                        {
                            tables.lowBytes[first + k] = glyph;
                            tables.avur[first + k] = this.session.GetCurrentCell().awme().bkko()[glyph];
                        }
                        glyph++;
                    }
                }
            }

            //read supplemented data
            if ((format & 128) != 0)
            {
                byte supplementCount = this.reader.ReadByte();

                for (int i = 0; i < supplementCount; i++)
                {
                    byte code = this.reader.ReadByte();
                    ushort sid = this.reader.ReadUShortBigEndian();
                    tables.avur[code] = sid;

                    // The first glyph, counting from 0, whose bkko() entry equals sid wins. If
                    // none matches, lowBytes for that code keeps its earlier value.
                    for (ushort glyph = 0; glyph < glyphCount; glyph++)
                    {
                        if (this.session.GetCurrentCell().awme().bkko()[glyph] == sid)
                        {
                            tables.lowBytes[code] = glyph;
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Any other value at or below 1 matches neither case and leaves avur as it was before
            // the lookup loop below.
            switch ((int)this.session.GetCurrentCell().gbac().giam())
            {
                //standard encoding
                case 0:
                    for (int i = 0; i <= 255; i++)
                    {
                        tables.avur[i] = ServiceLocator5.Instance().GetZbu().enmm((byte)i);
                    }

                    break;
                //expert encoding
                case 1:
                    for (int i = 0; i <= 255; i++)
                    {
                        tables.avur[i] = ServiceLocator5.Instance().GetLai().enmm((byte)i);
                    }

                    break;
            }

            //define uses letters
            for (int i = 0; i <= 255; i++)
            {
                if (tables.avur[i] != 0)
                {
                    bool found = false;
                    // Searches from glyph 1, so glyph 0 never resolves here. A value with no match
                    // clears both entries for that code.
                    for (ushort j = 1; j < glyphCount; j++)
                    {
                        //find letter index
                        if (this.session.GetCurrentCell().awme().bkko()[j] == tables.avur[i])
                        {
                            tables.lowBytes[i] = j;
                            found = true;
                            break;
                        }
                    }

                    //if not found clear data
                    if (!found)
                    {
                        tables.lowBytes[i] = 0;
                        tables.avur[i] = 0;
                    }
                }
            }
        }
    }
}
