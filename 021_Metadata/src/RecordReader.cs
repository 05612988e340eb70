/*
 * Reads a binary stream as a version block followed by records until the data runs out.
 * ValueCodecRegistry.Read creates each item and the item then reads its own body.
 */
using System.Collections.Generic;
using System.IO;

sealed class RecordReader
{
    private readonly BinaryStreamReader _reader;

    public RecordReader(Stream stream)
    {
        _reader = new BinaryStreamReader(stream);
    }

    public List<SizedBinaryRecord> ReadRecords()
    {
        FormatVersionBlock versionBlock = ReadTag();
        // Null, unlike an empty list, means the stream does not start with a FormatVersionBlock.
        if (versionBlock == null)
            return null;
        return ParseRecords();
    }

    public FormatVersionBlock ReadTag()
    {
        FormatVersionBlock versionBlock = ValueCodecRegistry.Read(_reader) as FormatVersionBlock;
        if (versionBlock == null)
            return null;
        versionBlock.ReadFrom(_reader);
        return versionBlock;
    }

    public List<SizedBinaryRecord> ParseRecords()
    {
        List<SizedBinaryRecord> records = new List<SizedBinaryRecord>();
        while (_reader.HasMoreData())
        {
            SizedBinaryRecord record = ValueCodecRegistry.Read(_reader);
            record.Read(_reader);
            // Records whose SetInitialLength returns NullIdentifier.EmptyId are read fully, so the
            // stream advances, but they are not returned.
            if (record.SetInitialLength() != NullIdentifier.EmptyId)
                records.Add(record);
        }
        return records;
    }
}
