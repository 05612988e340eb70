/// <summary>
/// Every OpenStream call returns the same SinkStream built from the channel, and Result wraps that
/// sink's target in a new ByteSourceAdapter2 each call.
/// </summary>
internal sealed class ByteStreamAdapter : IStreamProvider2<IByteReader>
{
    private readonly SinkStream sink;

    public ByteStreamAdapter(IBinaryChannel channel)
    {
        sink = new SinkStream(channel);
    }

    public System.IO.Stream OpenStream()
    {
        return sink;
    }

    public IByteReader Result()
    {
        return new ByteSourceAdapter2(sink.GetTarget());
    }
}
