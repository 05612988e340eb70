/// <summary>
/// Exposes an IBinaryChannel as an IByteReader: ReadInto copies the channel's whole buffer to the
/// caller's offset and returns its length, and Available returns the channel position.
/// </summary>
internal sealed class ByteSourceAdapter2 : IByteReader
{
    private readonly IBinaryChannel channel;

    public ByteSourceAdapter2(IBinaryChannel cacheRecord)
    {
        channel = cacheRecord;
    }

    //数据
    public byte[] Read()
    {
        return channel.Buffer();
    }

    //数据
    public int ReadInto(byte[] bytes, int offset)
    {
        byte[] result = Read();
        result.CopyTo(bytes, offset);
        return result.Length;
    }

    public int Available()
    {
        return channel.Position();
    }
}
