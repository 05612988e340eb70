/// <summary>
/// A ShapeEntryList with a field size of zero, whose ToString prints the header's major version and
/// format code separated by a comma.
/// </summary>
internal sealed class VersionedRecord : ShapeEntryList
{
    public override int GetFieldSize()
    {
        return default(int);
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}", GetHeader().GetMajorVersion(), GetHeader().GetFormatCode());
    }

    internal VersionedRecord(BinaryFormatHeader header, byte[] data, ReadContext context)
        : base(header, data, context)
    {
    }
}
