/*
 * Indexed set of GDI+ graphics paths: per-index path, its transformed and flattened forms, bounds,
 * points, path types, matrix and closed flag, plus count, outline, offset copy and overall bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


#pragma warning disable 1591

internal interface IPathSet
{
	GraphicsPath GetPath(int index);
	GraphicsPath GetTransformedPath(int index);
	RectangleF GetBounds(int index);
	IDimensionSpec GetInfo();
	int GetPointCount(int index);
	/// <summary>
	/// Takes a start offset and a caller-supplied buffer and returns an int array; GetPoints does
	/// the same with floats.
	/// </summary>
	int[] GetPathTypes(int index, int start, int[] buffer);
	PointF GetPoint(int index);
	float[] GetPoints(int index, int start, float[] buffer);
	Matrix GetMatrix(int index);
	GraphicsPath GetFlattenedPath(int index);
	RectangleF GetClipBounds();
	void SetPoint(int index, PointF point);
	void SetMatrix(int index, Matrix matrix);
	void SetClosed(int index, bool closed);
	bool IsClosed(int index);
	int GetCount();
	GraphicsPath GetOutline();
	GraphicsPath GetPathOffset(float dx, float dy);
	RectangleF GetTotalBounds();
	RectangleF GetBoundsFor(BoundsFilter filter);
}

#pragma warning restore 1591
