/// <summary>
/// Each Transform call builds a new TypeReferenceResolver over the given session and canvas; Reset
/// does nothing.
/// </summary>
internal sealed class ChannelFactory2 : ITransformer
{
    public ChannelBase Transform(IResourceSession stream, Canvas compressor) =>
        new TypeReferenceResolver(stream, compressor);

    public void Reset()
    {
    }
}
