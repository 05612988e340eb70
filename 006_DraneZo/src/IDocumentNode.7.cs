/// <summary>
/// Node contract that combines IListNode, IPdfObject and INodeInfo. First and last child, siblings,
/// parent node and owner document come back as INumericValue, while owner, parent, root and
/// container come back as INamedValue. Only parent, settings and collection have setters, and
/// IsDirty2 reports a bool flag.
/// </summary>
internal interface IDocumentNode : IListNode, IPdfObject, INodeInfo
{
	INamedValue GetOwner();

	INamedValue GetParent2();

	void SetParent(INamedValue p0);

	string GetLabel();

	IBookmarkItem GetKind2();

	INamedValue GetRoot();

	INumericValue GetFirstChild();

	lqk GetNamespace();

	ICurveSet GetPrefix();

	INumericValue GetLastChild();

	INumericValue GetNextSibling();

	INumericValue GetPreviousSibling();

	INumericValue GetParentNode();

	INumericValue GetOwnerDocument();

	INumericValue GetLocalName();

	INumericValue GetPrefixName();

	INumericValue GetBaseUri();

	INumericValue GetTextContent();

	INumericValue GetNodeValue();

	INumericValue GetNodeName();

	ICompositeList GetMarks();

	ICompositeList GetFlags();

	ICompositeList GetEvents();

	pns GetSettings();

	void SetSettings(pns p0);

	IDictionaryNode GetAttributes();

	INamedValue GetContainer();

	IDictionaryNode GetProperties();

	wvm GetCollection();

	void SetCollection(wvm p0);

	bool IsDirty2();
}
