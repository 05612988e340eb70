/// <summary>
/// Builds record type 167 with a buffer of two bytes per character plus four, filled by the codec.
/// </summary>
internal sealed class Utf16Record : RecordBase
{
    internal Utf16Record(string value)
    {
        this.recordType = 167;
        this.data = new byte[value.Length * 2 + 4];
        int offset = 0;
        offset = BinaryRecordCodec.WriteEmptyableString(this.data, offset, value);
    }
}
