/*
 * Reads a big-endian font table. It skips four small header fields, parses the second cursor's
 * data as CFF dictionary entries into a SampleTable2, and HasEntry tests that table for a series.
 * Serialize always throws.
 */
#nullable disable
using System;

internal sealed class FontEntryLoader : SerializerBase
{
    private BigEndianReader4 reader;
    private readonly TableCursor cursor;
    private readonly SampleTable2 table;
    internal FontEntryLoader(ReaderAdapter source)
    {
        reader = new BigEndianReader4(source);
        SkipHeader();
        // The result of this first call is discarded; only the second cursor is parsed.
        reader.CreateCursor();
        cursor = reader.CreateCursor();
        CffDictReader dictReader = new CffDictReader(cursor.GetData());
        table = new SampleTable2(dictReader.ReadEntries());
    }

    internal bool HasEntry()
    {
        return table.GetSeries() != null;
    }

    private void SkipHeader()
    {
        reader.ReadInt8AsShort();
        reader.ReadInt8AsShort();
        reader.ReadInt8AsShort();
        reader.ReadUInt8AsShort();
    }

    internal override void Serialize(BinaryPacker packer)
    {
        throw new NotImplementedException(StringDecoder2.DecodeString(1580362404));
    }
}
