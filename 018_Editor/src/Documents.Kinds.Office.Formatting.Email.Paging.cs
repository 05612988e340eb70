/// <summary>
/// Adds no members: it passes context and node to StyledNodeBase and declares itself an
/// IGroupContainer.
/// </summary>
internal sealed class StyleSheetEntry : StyledNodeBase, IGroupContainer
{
	public StyleSheetEntry(ShapeContext context, NodeBase node)
		: base(context, node)
	{
	}
}
