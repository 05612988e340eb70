/// <summary>
/// Abstract element base that subclasses complete by returning a DraneZo resources object.
/// </summary>
internal abstract class PageResourceBase : ElementBase, IPageResources, IContainerNode2, IPageContext2
{
	public abstract DraneZo.Resources GetResources();
}
