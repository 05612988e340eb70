/// <summary>
/// Fills both directions of a glyph-to-code table. The forward array holds one 16-bit code per
/// glyph, read from the chunk reader or taken from one of three built-in tables. The reverse array
/// is indexed by code and gives back the glyph.
/// </summary>
internal sealed class SymbolTableBuilder
{
    public SymbolTableBuilder(DataBlock block, ChunkReader reader)
    {
        this.reader = reader;
        this.block = block;
    }

    public void BuildTable(nwa table)
    {
        int glyphCount = this.block.dfmc().fhmp().fagg();
        table.dlri(new ushort[glyphCount]);
        // Values above 2 are passed to reader.dhml before the format byte is read. Values 0, 1 and
        // 2 each pick one built-in table instead, and any other value leaves every code 0.
        if (this.block.dfmc().bnqz().arnq() > 2L)
        {
            this.reader.dhml(this.block.dfmc().bnqz().arnq());
            byte format = this.reader.dhmm();
            if (format == 0)
            {
                // Entry 0 is never read and keeps the 0 of the fresh array. Format 0 lists one
                // code for each remaining glyph.
                for (int i = 1; i < glyphCount; i++)
                {
                    table.dlrh()[i] = this.reader.dhmn();
                }
            }
            else if (format == 1 || format == 2)
            {
                int index = 1;
                while (index < glyphCount)
                {
                    ushort code = this.reader.dhmo();
                    int run;
                    int runLength;
                    if ((int)format == 1)
                    {
                        runLength = (int)this.reader.dhmm();
                    }
                    else
                    {
                        runLength = (int)this.reader.dhmo();
                    }
                    run = 0;
                    // A run covers runLength + 1 glyphs with consecutive codes: with code 10 and
                    // runLength 2, glyphs 1, 2 and 3 get codes 10, 11 and 12. The loop also stops
                    // at glyphCount, so a run that is too long is cut short.
                    while (index < glyphCount && run <= runLength)
                    {
                        table.dlrh()[index] = code;
                        run++;
                        index++;
                        code += 1;
                    }
                }
            }
        }
        else
        {
            switch ((int)this.block.dfmc().bnqz().arnq())
            {
                case 0:
                    for (int j = 0; j < glyphCount; j++)
                    {
                        table.dlrh()[j] = xag.fwcn().fwcq().bjff((byte)j);
                    }
                    break;
                case 1:
                    for (int k = 0; k < glyphCount; k++)
                    {
                        table.dlrh()[k] = xag.fwcn().fwco().bjff((byte)k);
                    }
                    break;
                case 2:
                    for (int l = 0; l < glyphCount; l++)
                    {
                        table.dlrh()[l] = xag.fwcn().fwcp().bjff((byte)l);
                    }
                    break;
            }
        }
        ushort maxCode = 0;
        for (int m = 0; m < glyphCount; m++)
        {
            if (table.dlrh()[m] > maxCode)
            {
                maxCode = table.dlrh()[m];
            }
        }
        // The reverse array is sized to the largest code plus one, so every code is a valid index.
        // If two glyphs share a code, the later glyph wins.
        maxCode += 1;
        table.dlrk(new ushort[(int)maxCode]);
        for (int n = 0; n < (int)maxCode; n++)
        {
            table.dlrj()[n] = 0;
        }
        for (int glyph = 0; glyph < glyphCount; glyph++)
        {
            table.dlrj()[(int)table.dlrh()[glyph]] = (ushort)glyph;
        }
    }

    private ChunkReader reader;

    private DataBlock block;
}
