/// <summary>
/// Fills the 256-entry gwic and gwid tables of a LookupTables, keyed by code byte: gwic gets a
/// glyph index and gwid that glyph's dlrh() value. When bnqz().arns() exceeds 1, it goes to
/// reader.dhml and a format byte is read. The low seven bits of that byte choose a per-glyph code
/// list (0) or code ranges (1), with glyphs numbered from 1. For example, a range with firstCode 65
/// and codesLeft 2 gives codes 65 to 67 glyphs 1 to 3. Glyphs at or past fagg() are skipped. Bit
/// 128 adds code/value pairs, each tied to the first glyph with that value. Otherwise, arns() 0 or
/// 1 picks an xag value table, and codes whose value matches no glyph are cleared to zero.
/// </summary>
internal sealed class EncodingTableReader
{
    private ChunkReader reader;

    private DataBlock block;

    public EncodingTableReader(DataBlock block, ChunkReader reader)
    {
        this.reader = reader;
        this.block = block;
    }

    public void ReadEncoding(LookupTables tables)
    {
        int glyphCount = block.dfmc().fhmp().fagg();
        if (block.dfmc().bnqz().arns() > 1L)
        {
            reader.dhml(block.dfmc().bnqz().arns());
            byte format = reader.dhmm();
            byte baseFormat = (byte)(format & 127);
            if (baseFormat == 0)
            {
                byte codeCount = reader.dhmm();
                for (ushort glyph = 1; glyph <= codeCount; glyph++)
                {
                    byte code = reader.dhmm();
                    if (glyph < glyphCount)
                    {
                        tables.gwic[code] = glyph;
                        tables.gwid[code] = block.dfmc().fhmt().dlrh()[glyph];
                    }
                }
            }
            else if (baseFormat == 1)
            {
                byte rangeCount = reader.dhmm();
                ushort glyph = 1;
                for (int range = 0; range < rangeCount; range++)
                {
                    byte firstCode = reader.dhmm();
                    byte codesLeft = reader.dhmm();
                    for (int offset = 0; offset < codesLeft + 1; offset++)
                    {
                        int code = firstCode + offset;
                        if (code <= 255 && glyph < glyphCount)
                        {
                            tables.gwic[code] = glyph;
                            tables.gwid[code] = block.dfmc().fhmt().dlrh()[glyph];
                        }

                        glyph++;
                    }
                }
            }

            if ((format & 128) != 0)
            {
                byte supplementCount = reader.dhmm();
                for (int index = 0; index < supplementCount; index++)
                {
                    byte code = reader.dhmm();
                    ushort sid = reader.dhmn();
                    tables.gwid[code] = sid;
                    for (ushort glyph = 0; glyph < glyphCount; glyph++)
                    {
                        if (block.dfmc().fhmt().dlrh()[glyph] == sid)
                        {
                            tables.gwic[code] = glyph;
                            break;
                        }
                    }
                }

                return;
            }
        }
        else
        {
            switch ((int)block.dfmc().bnqz().arns())
            {
                case 0:
                    for (int code = 0; code <= 255; code++)
                    {
                        tables.gwid[code] = xag.fwcn().fwcs().bjff((byte)code);
                    }

                    break;
                case 1:
                    for (int code = 0; code <= 255; code++)
                    {
                        tables.gwid[code] = xag.fwcn().fwcr().bjff((byte)code);
                    }

                    break;
            }
            for (int code = 0; code <= 255; code++)
            {
                if (tables.gwid[code] != 0)
                {
                    bool found = false;
                    for (ushort glyph = 1; glyph < glyphCount; glyph++)
                    {
                        if (block.dfmc().fhmt().dlrh()[glyph] == tables.gwid[code])
                        {
                            tables.gwic[code] = glyph;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        tables.gwic[code] = 0;
                        tables.gwid[code] = 0;
                    }
                }
            }
        }
    }
}
