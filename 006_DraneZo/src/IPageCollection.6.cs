/// <summary>
/// Adds pages one by one and returns both the pages and a page tree.
/// </summary>
internal interface IPageCollection
{
	void AddPage(wzu page);

	wzu GetPages();

	oep GetPageTree();
}
