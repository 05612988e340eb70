/// <summary>
/// Peeks at the next record header to pick a record filter, and maps tags to child records: 61443
/// selects BinaryFormat and 61444 selects FileRecord. Any other value gives the default filter in
/// ReadRecord but a FormatException in ApplyTag.
/// </summary>
internal sealed class RecordParser : ChildContainer2
{
    public static RecordFilter ReadRecord(System.IO.BinaryReader reader)
    {
        // At the end of the stream the default filter is returned without reading anything.
        if (reader.BaseStream.Position == reader.BaseStream.Length)
            return RecordFilter.CreateDefault();

        var header = new PackedHeader3();
        header.ReadFrom(reader);
        // The header is only peeked: the position steps back 8 bytes after reading it.
        reader.BaseStream.Position -= 8L;
        int recordType = header.GetHigh();
        if (recordType == 61443)
            return BinaryFormat.CreateHeader2();

        if (recordType == 61444)
            return FileRecord.CreateDefaultHeader();

        return RecordFilter.CreateDefault();
    }

    protected override void ApplyTag(int tag)
    {
        if (tag == 61443)
        {
            SetChild(new BinaryFormat());
            return;
        }

        if (tag == 61444)
        {
            SetChild(new FileRecord());
            return;
        }

        throw new global::System.FormatException(StringDecoder2.GetString(1579472532));
    }
}
