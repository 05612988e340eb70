/// <summary>
/// Wraps a ChunkSource: Open builds a CompositeComponent from the source's data through
/// BuildTransport, and GetContext hands back the source's own context rather than this object.
/// </summary>
internal sealed class HandleProvider : AlgorithmInfo, IStreamBase
{
    private readonly ChunkSource source;

    internal HandleProvider(ChunkSource source)
    {
        this.source = source;
    }

    public BinaryObject Open()
    {
        return BuildTransport(source);
    }

    public IStreamBase GetContext()
    {
        return source.GetContext();
    }

    internal static CompositeComponent BuildTransport(ChunkSource source)
    {
        return CompositeComponent.Create(source.GetData());
    }
}
