/// <summary>
/// Wraps a byte array and exposes its first ten bytes through fixed-index getters, ByteAt0 to
/// ByteAt9.
/// </summary>
internal sealed class ByteReader
{
    /// <summary>
    /// The constructor stores the caller's array by reference. A getter whose index lies past the
    /// array's end throws IndexOutOfRangeException.
    /// </summary>
    private byte[] data;

    internal ByteReader(byte[] data)
    {
        this.data = data;
    }

    public byte ByteAt0()
    {
        return data[0];
    }

    public byte ByteAt1()
    {
        return data[1];
    }

    public byte ByteAt2()
    {
        return data[2];
    }

    public byte ByteAt3()
    {
        return data[3];
    }

    public byte ByteAt4()
    {
        return data[4];
    }

    public byte ByteAt5()
    {
        return data[5];
    }

    public byte ByteAt6()
    {
        return data[6];
    }

    public byte ByteAt7()
    {
        return data[7];
    }

    public byte ByteAt8()
    {
        return data[8];
    }

    public byte ByteAt9()
    {
        return data[9];
    }
}
