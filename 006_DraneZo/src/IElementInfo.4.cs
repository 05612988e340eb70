/// <summary>
/// Keyed contract giving an element's HTML element, tag-name list, style map, width, layout, owner
/// and parent context, with settable node, visible and hidden flags and read-only dirty and locked
/// flags.
/// </summary>
internal interface IElementInfo : IKeyedSource
{
	IHtmlElement GetElement();

	IListNode GetNode();

	void SetNode(IListNode node);

	INodeList3 GetTagName();

	IAttributeMap3 GetStyleMap();

	double GetWidth();

	ISegmentCollection GetLayout();

	IPdfAnnotationNode GetState();

	IDoubleValue GetParentContext();

	IListNode GetOwner();

	bool IsVisible();

	void SetVisible(bool visible);

	bool IsDirty();

	bool IsLocked();

	bool IsHidden();

	void SetHidden(bool hidden);
}
