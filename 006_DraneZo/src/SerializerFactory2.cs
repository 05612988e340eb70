/// <summary>
/// Picks a writer for a stream and table layout: any WriteMode other than zero yields a
/// HeaderWriter, and zero yields a ChunkOffsetWriter; the second overload also passes a context and
/// index.
/// </summary>
internal sealed class SerializerFactory2
{
    public IRefreshable4 CreateRun(StreamWrapper stream, TableLayoutState layout, WriteMode mode)
    {
        if (mode != 0)
        {
            return new HeaderWriter(stream, layout);
        }

        return new ChunkOffsetWriter(stream, layout);
    }

    public IRefreshable4 CreateRun(StreamWrapper stream, TableLayoutState layout, ContextBase3 context, int index, WriteMode mode)
    {
        if (mode != 0)
        {
            return new HeaderWriter(stream, layout, context, index);
        }

        return new ChunkOffsetWriter(stream, layout, context, index);
    }
}
