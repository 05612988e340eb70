/// <summary>
/// Describes a JPEG marker segment found at a stream offset: the marker, then a 16-bit value kept
/// as flags that acts as the segment length, counting its own two bytes. With offset 100 and flags
/// 18, GetEndOffset gives 102, ResolveLength gives 104 and the payload is 16 bytes. With flags 0,
/// ResolveLength stays at 102.
/// </summary>
internal class PacketHeader
{
    private long _offset;
    private JpegMarker _source;
    private ushort _flags;

    public PacketHeader(long offset, JpegMarker source, ushort flags)
    {
        SetOffset(offset);
        SetSource(source);
        SetFlags(flags);
    }

    public long GetOffset()
    {
        return _offset;
    }

    public void SetOffset(long offset)
    {
        _offset = offset;
    }

    public JpegMarker GetSource()
    {
        return _source;
    }

    public void SetSource(JpegMarker source)
    {
        _source = source;
    }

    public ushort GetFlags()
    {
        return _flags;
    }

    public void SetFlags(ushort flags)
    {
        _flags = flags;
    }

    public long GetEndOffset()
    {
        return GetOffset() + 2L;
    }

    /// <summary>
    /// Despite its name, this returns an offset: the position just past the length field, or past
    /// the marker alone when flags is 0.
    /// </summary>
    public long ResolveLength()
    {
        if (GetFlags() > 0)
        {
            return GetEndOffset() + 2L;
        }

        return GetEndOffset();
    }

    public int GetPayloadLength()
    {
        return GetFlags() - 2;
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510293849), GetSource(), GetOffset(), GetFlags());
    }
}
