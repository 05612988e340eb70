/// <summary>
/// Backs the base buffer's byte reads and writes with one in-memory array, whose length is passed
/// to the base as the buffer size, and copies ranges with Array.Copy. Flush drops the array, so no
/// store, fetch or write can use it afterwards.
/// </summary>
internal sealed class ByteArrayStore : ByteBuffer7
{
    private byte[] data;

    public ByteArrayStore(byte[] data, int position)
        : base(position, data.Length)
    {
        this.data = data;
    }

    protected override void StoreByte(int index, byte value)
    {
        data[index] = value;
    }

    protected override int StoreBytes(int index, byte[] source, int offset, int count)
    {
        // Array.Copy either copies the whole count or throws on a bad range, so the full count is
        // returned as written.
        global::System.Array.Copy(source, offset, data, index, count);
        return count;
    }

    protected override int FetchByte(int index)
    {
        return data[index];
    }

    protected override int FetchBytes(int index, byte[] destination, int offset, int count)
    {
        global::System.Array.Copy(data, index, destination, offset, count);
        return count;
    }

    public override void Flush()
    {
        data = null;
    }

    public override int WriteTo2(global::System.IO.StreamWriter writer, int offset, int count)
    {
        // The StreamWriter is flushed first, so text it still holds lands before these bytes.
        writer.Flush();
        writer.BaseStream.Write(data, offset, count);
        return count;
    }
}
