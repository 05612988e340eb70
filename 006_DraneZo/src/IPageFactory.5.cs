/// <summary>
/// Creates a page instance from a page template.
/// </summary>
internal interface IPageFactory
{
	PageInstance CreatePage(PageTemplate template);
}
