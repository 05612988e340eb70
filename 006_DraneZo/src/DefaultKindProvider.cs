/// <summary>
/// Reports NodeKind6.Default as the stream kind for every instance.
/// </summary>
internal sealed class DefaultKindProvider : IItemHolder
{
	public NodeKind6 StreamKind
	{
		get
		{
			return NodeKind6.Default;
		}
	}
}
