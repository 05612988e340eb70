/// <summary>
/// Supplies an attribute-item array through GetSlots and a child-item array through GetBlocks.
/// </summary>
internal interface IBlockSource
{
	AttributeItem[] GetSlots();

	ChildItem[] GetBlocks();
}
