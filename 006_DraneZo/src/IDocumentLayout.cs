/// <summary>
/// Layout node that is also an IFlowNode, PdfObject and INodeContainer. It exposes numeric values
/// for the top, bottom, left, right, diagonal, horizontal and vertical borders, plus a settable
/// IItemList3 of borders. Every border except the top one has a setter.
/// </summary>
internal interface IDocumentLayout : IFlowNode, PdfObject, INodeContainer {
INumericValue TopBorder();
INumericValue BottomBorder();
void SetBottomBorder(INumericValue p0);
IItemList3 GetBorders();
void SetBorders(IItemList3 p0);
INumericValue LeftBorder();
void SetLeftBorder(INumericValue p0);
INumericValue RightBorder();
void SetRightBorder(INumericValue p0);
INumericValue DiagonalBorder();
void SetDiagonalBorder(INumericValue p0);
INumericValue HorizontalBorder();
void SetHorizontalBorder(INumericValue p0);
INumericValue VerticalBorder();
void SetVerticalBorder(INumericValue p0);
}
