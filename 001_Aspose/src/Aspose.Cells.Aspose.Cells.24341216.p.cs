/// <summary>
/// Builds fixed 12-byte payloads for a tagged block whose tag is set in the constructor. Both
/// builders allocate a fresh zeroed array, write the same two leading bytes, then set a few more
/// bytes depending on kind. Any kind other than 1 or 2 leaves the rest zero.
/// </summary>
internal sealed class FormatRecordWriter : TaggedBlock
{
    internal FormatRecordWriter()
    {
        SetTag(2130);
    }

    internal void BuildFormatRecord(int kind)
    {
        SetSize(12);
        Data = new byte[GetSize()];
        Data[0] = 82;
        Data[1] = 8;
        switch (kind)
        {
            case 1:
                Data[4] = 13;
                break;
            case 2:
                Data[4] = 2;
                Data[6] = 5;
                Data[8] = byte.MaxValue;
                Data[9] = byte.MaxValue;
                break;
        }
    }

    internal void BuildAlignRecord(int kind)
    {
        SetSize(12);
        Data = new byte[GetSize()];
        Data[0] = 82;
        Data[1] = 8;
        switch (kind)
        {
            case 1:
                Data[4] = 13;
                break;
            case 2:
                Data[4] = 4;
                Data[8] = 1;
                break;
        }
    }
}
