/// <summary>
/// Wraps a ParentNode, passing 3 and 6 to the Pair6 constructor.
/// </summary>
internal sealed class ParentHolder : Pair6
{
	private ParentNode parent;

	public ParentHolder(ParentNode node)
		: base(3, 6)
	{
		parent = node;
	}

	public ParentNode GetParent()
	{
		return parent;
	}
}
