/// <summary>
/// Read-only view of page info, document and render options, an item list, first or last page
/// position, hidden and read-only flags, and a viewport.
/// </summary>
internal interface IDocumentContext2
{
	PageInfo2 GetPageInfo();

	DocumentOptions GetDocumentOptions();

	ItemCollection<ItemType> GetItemList();

	RenderOptions GetRenderOptions();

	bool IsFirstPage();

	bool IsLastPage();

	bool IsHidden();

	bool IsReadOnly();

	ResolveArguments GetViewport();
}
