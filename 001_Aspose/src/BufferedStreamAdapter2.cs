internal sealed class BufferedStreamAdapter2 : IByteReader
{
    private readonly IByteStream stream;

    public BufferedStreamAdapter2(IByteStream source)
    {
        this.stream = source;
    }

    public byte[] Read()
    {
        return BinaryHelper.ReadAll(this.stream);
    }

    public int ReadInto(byte[] byteList, int index)
    {
        // Returns the count that the stream reports as read.
        return this.stream.ReadBytes(byteList, index);
    }

    public int Available()
    {
        return this.stream.Position();
    }
}
