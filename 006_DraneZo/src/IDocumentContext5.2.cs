/// <summary>
/// Large drawing-context contract. It exposes a timer, resources and five rectangles (bounds,
/// margin, padding, fill and stroke). It also has many attribute-map, numeric, item-list and
/// container accessors. Three of them are settable: matrix, target and boundary. Draw takes a
/// content node with or without an int index, and Move takes either x and y doubles or an
/// IOffsetPoint. Flush and Close take no arguments.
/// </summary>
internal interface IDocumentContext5
{
    ITimer GetTimer();

	IPropertyBag GetResources();
	IRectangle GetBounds();
	IRectangle GetMargin();
	IRectangle GetPadding();
	IRectangle GetFill();
	IRectangle GetStroke();
	IAttributeMap4 GetHeader();
	PdfObject GetOwner();
	INumericValue GetGroup();
	IAttributeMap4 GetAttributes();
	IContainerNode GetLabel();
	IItemList GetSource();
	INumericValue GetScope();
	IMutableAttributeMap GetMatrix();
	void SetMatrix(IMutableAttributeMap matrix);
	IItemList GetTarget();
	void SetTarget(IItemList target);
	IAttributeMap4 GetSection();
	IContainerNode GetName();
	IAttributeMap4 GetCursor();
	INumericValue GetIndex();
	IMutableText GetBody();
	INumericValue GetTargetNode();
	IAttributeMap4 GetAnchor();

	INamedItem GetClip();
	void SetBoundary(INamedItem boundary);
	INamedItem GetBoundary();
	IAttributeMap4 GetLayer();
	INumericValue GetOwnerNode();
	
	IItemList GetHost();
	
	void Draw(IContentNode node);
	void Draw(int index, IContentNode node);

	void Move(double x, double y);
	void Move(IOffsetPoint offset);

	void Flush();
	void Close();
}
