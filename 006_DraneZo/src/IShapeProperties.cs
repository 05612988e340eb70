/// <summary>
/// Shape properties over fcb and aabl: long position, width and rotation, geometry, stroke,
/// outline, per-cell IFillStyle, and Refresh.
/// </summary>
internal interface IShapeProperties : fcb, aabl
{
	long GetX();

	long GetWidth();

	long GetY();

	long GetRotation();

	xxo GetGeometry();

	bool IsHidden();

	sjm GetStroke();

	IFillStyle GetFillStyle(int row, int column);

	sjm GetOutline();

	void SetX(long x);

	void SetY(long y);

	void SetOutline(sjm outline);

	void Refresh();
}
