/*
 * Opens DeflateStream views over one ChunkSource for reading or writing, and can read the whole
 * source into a DecodedPayload. Length reports on the stream opened last, so OpenRead or OpenWrite
 * must run before it.
 */
using System.IO;

internal sealed class SourceStreamProvider : IStreamPair, IStreamBase
{
    private readonly ChunkSource source;
    private DeflateStream currentStream;
    internal SourceStreamProvider(ChunkSource source) { this.source = source; }
    public Stream OpenWrite()
    {
        return(Stream)(currentStream = new DeflateStream(source, true));
    }
    public Stream OpenRead()
    {
        return(Stream)(currentStream = new DeflateStream(source, false));
    }
    public int Length()
    {
        // currentStream stays null until OpenRead or OpenWrite has run; Open and ReadPayloadData
        // use their own stream and do not set it.
        return currentStream.aqwo();
    }
    public BinaryObject Open()
    {
        try
        {
            return ReadPayloadData(source);
        }
        catch(IOException ex)
        {
            // I/O failures are rethrown as DataStateException, with the caught exception kept as
            // the inner one.
            throw new DataStateException(StringTable.xjd(-301976049), ex);
        }
    }
    internal static DecodedPayload ReadPayloadData(ChunkSource source)
    {
        DeflateStream stream = new DeflateStream(source, false);
        byte[] data = StreamUtil.axgf((Stream)stream);
        // aqwo is queried only after axgf has consumed the whole stream.
        int length = stream.aqwo();
        DecodedPayload payload = new DecodedPayload(data, length);
        return payload;
    }
}
