/// <summary>
/// Holds a record type byte, length and FileHeader3 reference, left at defaults.
/// </summary>
internal sealed class RecordHeader
{
    private byte recordType;
    private int recordLength;
    private FileHeader3 fileHeader;

    public RecordHeader() {
    }
}
