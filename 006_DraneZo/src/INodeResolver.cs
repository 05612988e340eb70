/// <summary>
/// Contract that resolves a layout item to a resolved node.
/// </summary>
internal interface INodeResolver
{
	ResolvedNode Resolve(LayoutItem item);
}
