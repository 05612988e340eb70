/*
 * Exposes one WrappedStream2 built from the given spec. OpenStream returns that same stream on
 * every call, and Result wraps its current GetResult in a new ByteSourceAdapter.
 */
using System.IO;

internal sealed class StreamSource : IStreamProvider2<IByteReader>
{
    private readonly WrappedStream2 stream;

    public StreamSource(AlgorithmSpec c)
    {
        stream = new WrappedStream2(c);
    }

    public Stream OpenStream()
    {
        return stream;
    }

    public IByteReader Result()
    {
        return new ByteSourceAdapter(stream.GetResult());
    }
}
