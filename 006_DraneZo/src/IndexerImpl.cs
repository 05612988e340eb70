/// <summary>
/// Abstract class that re-abstracts two IndexerBase members, so subclasses must implement
/// name-to-index resolution and update application.
/// </summary>
internal abstract class IndexerImpl : IndexerBase
{
	public abstract override int ResolveIndex(string name);

	public abstract override void ApplyUpdate(IGraphicsStateWriter writer);
}
