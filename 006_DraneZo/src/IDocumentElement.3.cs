/// <summary>
/// List-node PDF element holding box geometry as INumericValue: left, right, top, bottom, width,
/// height and depth, plus a border list; every one except left also has a setter.
/// </summary>
internal interface IDocumentElement : IListNode, IPdfObject, INodeInfo
{
	INumericValue GetLeft();

	INumericValue GetRight();

	void SetRight(INumericValue value);

	IObjectList GetBorder();

	void SetBorder(IObjectList border);

	INumericValue GetTop();

	void SetTop(INumericValue value);

	INumericValue GetBottom();

	void SetBottom(INumericValue value);

	INumericValue GetWidth();

	void SetWidth(INumericValue value);

	INumericValue GetHeight();

	void SetHeight(INumericValue value);

	INumericValue GetDepth();

	void SetDepth(INumericValue value);
}
