/// <summary>
/// Tree element contract: parent, container, index, depth and settable next sibling, plus enabled
/// and visible flags with setters and a selection flag that can only be read.
/// </summary>
internal interface IContentElement : IPdfObject, INodeInfo
{IPdfObject GetParent();
	bool IsEnabled();
	void SetEnabled(bool p0);
	igh GetContainer();
	int GetIndex();
	int GetDepth();
	IPdfObject GetNext();
	void SetNext(IPdfObject p0);
	bool IsVisible();
	void SetVisible(bool p0);
	bool IsSelected();
}
