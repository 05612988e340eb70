/// <summary>
/// Flush reads rowBytes from the stream, scaled by the context depth. ReadCount gives the depth in
/// bytes, so 16 bits gives 2.
/// </summary>
internal sealed class PackedRows : StreamReaderBase
{
    private int rowBytes;

    public override void Flush()
    {
        rowBytes = ReaderStream.ReadScaled(GetStream(), GetContext().GetDepth());
    }

    public override int ReadCount()
    {
        return GetContext().GetDepth() / 8;
    }

    public int GetRowBytes()
    {
        return rowBytes;
    }
}
