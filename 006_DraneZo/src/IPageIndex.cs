/// <summary>
/// Exposes a page tree node and a page number that can be read and written.
/// </summary>
internal interface IPageIndex
{
	PageTreeNode GetPageNode();
	int GetPageNumber();
	void SetPageNumber(int pageNumber);
}
