/// <summary>
/// A record node over a header and byte data. It reports a fixed field size of 3 and builds its
/// text from the header's major version and format code.
/// </summary>
sealed class CoordinateRecord : RecordNode
{
    internal CoordinateRecord(BinaryFormatHeader header, byte[] data) : base(header, data)
    {
    }

    public override int GetFieldSize()
    {
        return 3;
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetString2(-231279365), GetHeader().GetMajorVersion(), GetHeader().GetFormatCode());
    }
}
