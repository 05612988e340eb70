/*
 * Indexed source of GDI+ shapes. For each index it yields a path, outline, clip, bounds, points
 * and matrix, and it can toggle visibility. Across all shapes it gives a combined path, the path
 * at a point, the overall extent and the view bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathSource
{
	GraphicsPath GetPath(int index);

	GraphicsPath GetOutline(int index);

	RectangleF GetBounds(int index);

	IMeasurable2 GetFill();

	int GetPointCount(int index);

	/// <summary>
	/// Fills a caller-supplied buffer beginning at start, and returns an int array.
	/// </summary>
	int[] GetPointIndices(int index, int start, int[] buffer);

	PointF GetPoint(int index);

	float[] GetPointValues(int index, int start, float[] buffer);

	Matrix GetMatrix(int index);

	GraphicsPath GetClip(int index);

	RectangleF GetViewBounds();

	void SetPoint(int index, PointF point);

	void SetMatrix(int index, Matrix matrix);

	void SetVisible(int index, bool visible);

	bool IsVisible(int index);

	int GetCount();

	GraphicsPath GetCombinedPath();

	GraphicsPath GetPathAt(float x, float y);

	RectangleF GetExtent();

	RectangleF MeasureBounds(wsf shape);
}
