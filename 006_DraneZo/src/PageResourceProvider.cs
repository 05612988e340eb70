/// <summary>
/// Abstract page node provider whose subclasses must supply the page's Resources.
/// </summary>
internal abstract class PageResourceProvider : ResourceProviderBase, IResourceHolder, IPageTreeNode, IPageNode
{
	public abstract DraneZo.Resources GetResources();
}
