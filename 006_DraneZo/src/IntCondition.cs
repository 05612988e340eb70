/// <summary>
/// Stores an int as a hahy value node with its ToString text; cloning rebuilds it from that int.
/// </summary>
internal sealed class IntCondition : XmlValueNode
{
	private int value;

	public IntCondition(int ind) : base(ContentKind.hahy, ind.ToString())
	{
		value = ind;
	}

	internal override CloneResult __nacba94ad74e147fdddc62b38()
	{
		return new IntCondition(value);
	}
}
