/*
 * Indexed collection of GraphicsPath items. Per index it offers bounds, outlines, segments,
 * points, matrices, weights, visibility and closure; across the whole set it offers a combined
 * path, an offset copy, total and clip bounds, and a shared IMatrix2.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal interface IGraphicsPathList
{
	GraphicsPath GetPath(int index);

	GraphicsPath GetOutline(int index);

	RectangleF GetBounds(int index);

	IMatrix2 GetTransform();

	int GetLength(int index);

	/// <summary>
	/// GetIndices and GetWeights both take a start index, a count and a caller buffer, and return
	/// an array of the buffer's element type.
	/// </summary>
	int[] GetIndices(int index, int count, int[] buffer);

	PointF GetPoint(int index);

	float[] GetWeights(int index, int count, float[] buffer);

	Matrix GetMatrix(int index);

	GraphicsPath GetSegment(int index);

	RectangleF GetClipBounds();

	/// <summary>
	/// SetPoint, SetMatrix and SetVisible are the only per-index mutators; the rest only read.
	/// </summary>
	void SetPoint(int index, PointF point);

	void SetMatrix(int index, Matrix matrix);

	void SetVisible(int index, bool visible);

	bool IsClosed(int index);

	int Count();

	GraphicsPath GetCombined();

	GraphicsPath Offset(float dx, float dy);

	RectangleF GetTotalBounds();

	RectangleF GetBoundsFor(mbn item);
}
