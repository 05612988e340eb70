/// <summary>
/// A plain holder for a row span from FirstRow to LastRow and its item descriptors.
/// </summary>
internal sealed class RangeBlock
{
	internal int FirstRow;
	internal int LastRow;

	internal ItemDescriptor[] Items;

	public RangeBlock()
	{
	}
}
