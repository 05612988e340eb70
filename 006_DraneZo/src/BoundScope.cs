/// <summary>
/// A nested node built with a null second base argument, carrying a page layout for GetBinding.
/// </summary>
internal sealed class BoundScope : NestedNode
{
	private PageLayoutBase binding;

	public BoundScope(ILayoutNode2 parser, PageLayoutBase elements)
		: base(parser, null)
	{
		binding = elements;
	}

	public PageLayoutBase GetBinding()
	{
		return binding;
	}
}
