/// <summary>
/// Holds five values set once in the constructor: a uint and four ushorts, which nothing changes
/// afterwards. Each getter returns one of them in constructor order: GetMajorVersion the first,
/// GetMinorVersion the second, GetBuildNumber the third, GetRevision the fourth and GetFlags the
/// fifth.
/// </summary>
internal sealed class RecordHeader8
{
    private uint pdfNumber;
    private ushort pdfGeneration;
    private ushort streamDataStart;
    private ushort typeColumnWidth;
    private ushort field2ColumnWidth;

    internal RecordHeader8(uint number, ushort generation, ushort streamDataStart, ushort typeColumnWidth, ushort field2ColumnWidth)
    {
        this.pdfNumber = number;
        this.pdfGeneration = generation;
        this.streamDataStart = streamDataStart;
        this.typeColumnWidth = typeColumnWidth;
        this.field2ColumnWidth = field2ColumnWidth;
    }

    internal uint GetMajorVersion()
    {
        return pdfNumber;
    }

    internal ushort GetMinorVersion()
    {
        return pdfGeneration;
    }

    internal ushort GetBuildNumber()
    {
        return streamDataStart;
    }

    internal ushort GetRevision()
    {
        return typeColumnWidth;
    }

    internal ushort GetFlags()
    {
        return field2ColumnWidth;
    }
}
