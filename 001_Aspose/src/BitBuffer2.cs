/// <summary>
/// Wraps a byte range in ByteBuffer9 and records a capacity that defaults to eight per byte up to
/// 128 bytes, and to 1024 beyond that: 16 bytes give 128, 200 bytes give 1024.
/// </summary>
internal sealed class BitBuffer2 : ByteBuffer9
{
    private readonly int capacity;

    public BitBuffer2(byte[] data)
        : this(data, data.Length > 128 ? 1024 : data.Length * 8)
    {
    }

    public BitBuffer2(byte[] data, int offset, int length)
        : this(data, offset, length, length > 128 ? 1024 : length * 8)
    {
    }

    public BitBuffer2(byte[] data, int capacity)
        : base(data)
    {
        this.capacity = capacity;
    }

    public BitBuffer2(byte[] data, int offset, int length, int capacity)
        : base(data, offset, length)
    {
        this.capacity = capacity;
    }

    public int GetCapacity()
    {
        return capacity;
    }
}
