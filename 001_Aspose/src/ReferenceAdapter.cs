/// <summary>
/// Adapts a ChunkSource: GetInnerReference reads an object from it, and Open builds a PointSeries
/// from its constructed octets.
/// </summary>
internal sealed class ReferenceAdapter : ReferenceBase2, IStreamBase
{
    private readonly ChunkSource source;

    internal ReferenceAdapter(ChunkSource source) => this.source = source;

    public IStreamBase GetInnerReference() => source.ReadObject();

    public BinaryObject Open() => PointSeries.Create(source.ReadConstructedOctets());
}
