/*
 * Parses a record stream into a Lookup during construction. The constructor reads past four header
 * values, creates and discards one cursor, parses a dictionary from a second cursor's data and
 * wraps the result. HasResult reports whether that lookup got a root. WriteTo always throws.
 */
using System;

internal sealed class StreamRecordReader : PayloadWriter
{
    private BinaryFieldReader fieldReader;

    private readonly BinaryCursor cursor;

    private readonly Lookup lookup;

    internal bool HasResult()
    {
        return lookup.GetRoot() != null;
    }

    private void SkipHeader()
    {
        fieldReader.ReadShort();
        fieldReader.ReadShort();
        fieldReader.ReadShort();
        fieldReader.ReadShortValue();
    }

    internal StreamRecordReader(EndianReader reader)
    {
        fieldReader = new BinaryFieldReader(reader);
        SkipHeader();
        fieldReader.CreateCursor();
        cursor = fieldReader.CreateCursor();
        DictionaryParser parser = new DictionaryParser(cursor.GetData());
        lookup = new Lookup(parser.ParseDictionary());
    }

    internal override void WriteTo(BlockWriter2 writer)
    {
        throw new NotImplementedException("Should not invoke on Threaded Comment.");
    }
}
