/*
 * Wraps a binary stream and reads, in order, a header of three short values and one padded byte,
 * then two sub-readers, the second being a code table. That table's data is parsed as a
 * dictionary, and HasXfaPacket reports whether that dictionary yields a primary series.
 */
using System;
using DraneZo;

// ReSharper disable once CheckNamespace
internal sealed class FormContext : RecordWriter2
{
    private readonly BinaryValueReader reader;
    private readonly CodeTable7 codeTable;
    private readonly SeriesAccessor series;

    internal FormContext(BinaryStreamReader stream)
    {
        reader = new BinaryValueReader(stream);
        ReadHeader();
        // The result of the first sub-reader is discarded; the code table comes from the second
        // one created.
        reader.CreateSubReader();
        codeTable = reader.CreateSubReader();
        var dictionaryReader = new DictionaryReader(codeTable.GetData());
        series = new SeriesAccessor(dictionaryReader.Parse());
    }

    internal bool HasXfaPacket()
    {
        return (series.GetPrimarySeries() != null);
    }

    private void ReadHeader()
    {
        reader.ReadByteAsShort();
        reader.ReadByteAsShort();
        reader.ReadByteAsShort();
        reader.ReadPaddedByte();
    }

    internal override void Write(BinaryPrimitiveWriter writer)
    {
        throw new NotImplementedException(StringDecoder2.DecodeString(1580362404));
    }
}
