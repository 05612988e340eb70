/*
 * Loads one font's tables for a TtfFont. ReadTables opens a BinaryFontReader over
 * fontReader.dek(), reads the header and then the table directory, and passes each record to the
 * font through mug. It then loads a fixed set of tables into the repository from ern(). The
 * glyf-based set is loaded when the definition's GetFontData returns false, and the CFF-based set
 * when it returns true. The font's mtr(true) is called after the reader is disposed.
 */
using Aspose.Font.TtfTables;
using Aspose.Font.Ttf;

internal sealed class TtfFontWriter
    : FontWriterBase
{
    public TtfFontWriter(Aspose.Font.Sources.FontDefinition fontSource, TtfFont font, TableRecord3 towExtractResult)
    {
        this.definition = fontSource;
        this.font = font;
        this.fontReader = towExtractResult;
        this.tableRepository = towExtractResult.ern();
    }

    protected override void ReadTables()
    {
        using (var ttfStream = new BinaryFontReader(this.fontReader.dek()))
        {
            ttfStream.SeekTo(this.fontReader.dek().Offset);
            this.tableRepository.nkz(ttfStream.ReadTableHeader());
            // Each record is 16 bytes: a four-character ASCII tag followed by three unsigned
            // 32-bit values. The loop runs nky().cza() times, so every record reaches mug before
            // any table is loaded.
            for (int i = 0; i < this.tableRepository.nky().cza(); i++)
            {
                var tag = ttfStream.ReadAscii(4);
                var offset = ttfStream.ReadUInt32();
                var length = ttfStream.ReadUInt32();
                var rlength = ttfStream.ReadUInt32();
                this.font.mug(tag, this.fontReader, offset, length, rlength);
            }

            // definition must be a TrueTypeFontDefinition2. For any other type the as-cast yields
            // null and this call throws NullReferenceException.
            if (!(this.definition as TrueTypeFontDefinition2).GetFontData())
            {
                this.WriteTrueTypeTables(ttfStream);
            }
            else
            {
                this.WriteCffTables(ttfStream);
            }
        }

        this.font.mtr(true);
    }

    protected void WriteTrueTypeTables(BinaryFontReader stream)
    {
        // These six tables are passed true, and cvt, fpgm and prep below are passed false.
        ReadTable(TtfHeadTable.Tag, this.tableRepository.HeadTable, stream, true);
        ReadTable(TtfMaxpTable.Tag, this.tableRepository.MaxpTable, stream, true);
        ReadTable(TtfLocaTable.Tag, this.tableRepository.LocaTable, stream, true);
        ReadTable(TtfHheaTable.Tag, this.tableRepository.HheaTable, stream, true);
        ReadTable(TtfHmtxTable.Tag, this.tableRepository.HmtxTable, stream, true);
        ReadTable(TtfGlyfTable.Tag, this.tableRepository.GlyfTable, stream, true);

        ReadTable(TtfCvtTable.Tag, this.tableRepository.CvtTable, stream, false);
        ReadTable(TtfFpgmTable.Tag, this.tableRepository.FpgmTable, stream, false);
        ReadTable(TtfPrepTable.Tag, this.tableRepository.PrepTable, stream, false);
    }

    protected void WriteCffTables(BinaryFontReader stream)
    {
        ReadTable(StringDecoder.GetString(1905221597), this.tableRepository.CffTable, stream, true);
        ReadTable(TtfCMapTable.Tag, this.tableRepository.CMapTable, stream, true);

        ReadTable(TtfHeadTable.Tag, this.tableRepository.HeadTable, stream, false);
        ReadTable(TtfMaxpTable.Tag, this.tableRepository.MaxpTable, stream, false);
        ReadTable(TtfHheaTable.Tag, this.tableRepository.HheaTable, stream, false);
        ReadTable(TtfHmtxTable.Tag, this.tableRepository.HmtxTable, stream, false);

        ReadTable(TtfOs2Table.Tag, this.tableRepository.Os2Table, stream, false);
        ReadTable(TtfNameTable.Tag, this.tableRepository.NameTable, stream, false);
        ReadTable(TtfPostTable.Tag, this.tableRepository.PostTable, stream, false);
    }
}
