/// <summary>
/// Begin, AddItem and End calls for building a page from uli items.
/// </summary>
internal interface IPageBuilder
{
	void Begin();

	void AddItem(uli item);

	void End();
}
