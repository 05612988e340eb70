/// <summary>
/// Contract that registers a document listener and receives click, mouse, key and focus events for
/// element links or contexts.
/// </summary>
internal interface IEventHandlerRegistry : IElementLinks
{
	void AddListener(DocumentRef document);

	void OnClick(ElementLink link);

	void OnMouseDown(ElementLink link);

	void OnMouseUp(ElementLink link);

	void OnMouseMove(ElementLink link);

	void OnKeyDown(ElementLink link);

	void OnFocus(ContextRef context);

	void OnBlur(ContextRef context);
}
