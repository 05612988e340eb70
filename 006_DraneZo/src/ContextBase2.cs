/// <summary>
/// Keeps the given page content and the annotation queue it returned at construction.
/// </summary>
internal abstract class ContextBase2
{
	internal BlockingQueue<IBinaryData> resources = null;
	internal IPageContent context = null;

	public ContextBase2(IPageContent facade)
	{
		this.context = facade;
		this.resources = facade.GetAnnotations();
	}
}
