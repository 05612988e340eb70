/// <summary>
/// Pair6 built with 2 and 2, also keeping a ColorRole owner.
/// </summary>
internal sealed class NodeWrapper6 : Pair6
{
	private ColorRole owner;

	public NodeWrapper6(ColorRole role)
		: base(2, 2)
	{
		owner = role;
	}

	public ColorRole GetOwner()
	{
		return owner;
	}
}
