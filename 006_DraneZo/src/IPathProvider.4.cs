/*
 * Index-addressed source of System.Drawing path geometry, giving paths, outlines, bounds, points,
 * matrices and visibility for each index, plus paths, bounds and counts for the whole set.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathProvider
{
	GraphicsPath GetPath(int index);

	GraphicsPath GetOutline(int index);

	RectangleF GetBounds(int index);

	pwi GetMetrics();

	int GetPointCount(int index);

	/// <summary>
	/// Takes the same start, count and buffer arguments as GetValues, but returns int indices
	/// rather than float values.
	/// </summary>
	int[] GetIndices(int start, int count, int[] buffer);

	PointF GetPoint(int index);

	float[] GetValues(int start, int count, float[] buffer);

	Matrix GetMatrix(int index);

	GraphicsPath GetGlyphPath(int index);

	RectangleF GetTotalBounds();

	void SetPoint(int index, PointF point);

	void SetMatrix(int index, Matrix matrix);

	void SetVisible(int index, bool visible);

	bool IsVisible(int index);

	int GetTotalCount();

	GraphicsPath GetFullPath();

	/// <summary>
	/// Unlike GetFullPath, this takes separate horizontal and vertical scale factors.
	/// </summary>
	GraphicsPath GetScaledPath(float scaleX, float scaleY);

	RectangleF GetExtent();

	RectangleF GetBoundsFor(myb item);
}
