/// <summary>
/// Reports a page's content and resources, and whether it is modified or read-only.
/// </summary>
internal interface IPageState
{
	lja GetContent();

	kjb GetResources();

	bool IsModified();

	bool IsReadOnly();
}
