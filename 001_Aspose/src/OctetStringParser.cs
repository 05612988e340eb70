/// <summary>
/// Presents a ChunkSource's chunks as one continuous ChainedStream. OpenRead returns that stream
/// unread, while Open reads it completely into a Bytes object and rethrows any IOException as a
/// DataStateException.
/// </summary>
internal sealed class OctetStringParser : IReadableSource, IStreamBase
{
    private readonly ChunkSource source;
    internal OctetStringParser(ChunkSource source)
    {
        this.source = source;
    }
    public System.IO.Stream OpenRead()
    {
        return new ChainedStream(this.source);
    }
    public BinaryObject Open()
    {
        try
        {
            return OctetStringParser.ParseCertificateStream(this.source);
        }
        catch (System.IO.IOException exception)
        {
            throw new DataStateException(StringTable.xjd(-301976049), exception);
        }
    }
    /// <summary>
    /// Each call wraps the source in a new ChainedStream before reading it out.
    /// </summary>
    internal static Bytes ParseCertificateStream(ChunkSource source)
    {
        return new Bytes(StreamUtil.axgf(new ChainedStream(source)));
    }
}
