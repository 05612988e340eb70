/// <summary>
/// Wraps a source node; the reference may be null because the constructor does not check it.
/// </summary>
internal sealed class SourceAdapter3 : OcspResponseItem
{
	private readonly NodeWrapper5 source;
	public SourceAdapter3(NodeWrapper5 source)
	{
		this.source = source;
	}

	/// <summary>
	/// Gets the wrapped source.
	/// </summary>
	public NodeWrapper5 Source()
	{
		return source;
	}
}
