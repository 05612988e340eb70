using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Gives indexed access to glyph paths, bounds, points, transforms and flags, has setters for
/// points, transforms and flags, and exposes whole-glyph defaults.
/// </summary>
internal interface IGlyphGeometry
{
	GraphicsPath GetOutlineAt(int A_0);

	GraphicsPath GetFillPath(int A_0);

	RectangleF GetBoundsAt(int A_0);

	IMeasureProvider GetMeasureProvider();

	int GetIndexAt(int A_0);

	/// <summary>
	/// GetIndices and GetValues both take two ints and an array, and return an array of the same
	/// element type.
	/// </summary>
	int[] GetIndices(int A_0, int A_1, int[] A_2);

	PointF GetPointAt(int A_0);

	float[] GetValues(int A_0, int A_1, float[] A_2);

	Matrix GetTransformAt(int A_0);

	GraphicsPath GetPathAt(int A_0);

	RectangleF GetBounds();

	void SetPointAt(int A_0, PointF A_1);

	void SetTransformAt(int A_0, Matrix A_1);

	void SetFlag(int A_0, bool A_1);

	bool IsFlagSet(int A_0);

	int GetTotal();

	GraphicsPath GetDefaultPath();

	GraphicsPath GetPathFromPoint(float A_0, float A_1);

	RectangleF GetDefaultBounds();

	RectangleF GetBoundsFor(BoundsOptions A_0);
}
