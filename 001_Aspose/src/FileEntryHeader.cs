/// <summary>
/// Mutable record of one entry's name, two tick timestamps, compression flag, two sizes and
/// checksum.
/// </summary>
internal sealed class FileEntryHeader
{
    internal string name;

    internal long createdTicks;

    internal long modifiedTicks;

    internal bool isCompressed;

    internal long compressedSize;

    internal long uncompressedSize;

    internal long checksum;

    public FileEntryHeader()
    {
    }
}
