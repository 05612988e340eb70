/// <summary>
/// Node contract that holds number values for the normal, hover, active, focus, disabled, visited
/// and placeholder states, plus an item collection for bottom. Normal can only be read, because the
/// contract gives it no setter.
/// </summary>
internal interface IStyleContainer : IFontInfo2, INode2, IDocumentContext
{
	INumberValue GetNormal();

	INumberValue GetHover();

	void SetHover(INumberValue value);

	IItemCollection2 GetBottom();

	void SetBottom(IItemCollection2 value);

	INumberValue GetActive();

	void SetActive(INumberValue value);

	INumberValue GetFocus();

	void SetFocus(INumberValue value);

	INumberValue GetDisabled();

	void SetDisabled(INumberValue value);

	INumberValue GetVisited();

	void SetVisited(INumberValue value);

	INumberValue GetPlaceholder();

	void SetPlaceholder(INumberValue value);
}
