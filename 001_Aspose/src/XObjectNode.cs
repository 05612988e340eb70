/// <summary>
/// Canvas node over a BlockStore whose object kind is always XObject.
/// </summary>
internal class XObjectNode : Canvas2
{
	internal XObjectNode(BlockStore store)
		: base(store)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override GraphicsUnitKind GetObjectKind()
	{
		return GraphicsUnitKind.XObject;
	}
}
