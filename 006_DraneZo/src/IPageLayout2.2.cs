/// <summary>
/// Layout node that exposes its items, box metrics, columns, rows and position; MoveBy shifts it by
/// dx and dy, relatively or not, and Layout lays it out.
/// </summary>
internal interface IPageLayout2 {
	ItemList<QueryFilter> GetItems();
	BorderInfo GetBorder();
	OffsetInfo GetOffset();
	SizeInfo GetSize();
	AlignmentInfo GetAlignment();
	PaddingInfo GetPadding();
	MarginInfo GetMargin();
	ColumnCollection GetColumns();
	RowCollection GetRows();
	System.Drawing.PointF GetPosition();
	void MoveBy(float dx, float dy, bool relative);
	void Layout();
}
