/// <summary>
/// Bounds and transform contract built on GDI+ RectangleF and Matrix. It gives plain, clip and
/// local bounds, plain and clip bounds under a supplied matrix, an extent, and the current, inverse
/// and local matrices. Transform takes a matrix, and the rest covers visibility, a ShapeOutline
/// hit-test shape, point containment and rectangle intersection.
/// </summary>
internal interface ITransformBounds
{
	System.Drawing.RectangleF GetBounds();

	System.Drawing.RectangleF GetTransformedBounds(System.Drawing.Drawing2D.Matrix matrix);

	System.Drawing.RectangleF GetClipBounds();

	System.Drawing.RectangleF GetTransformedClipBounds(System.Drawing.Drawing2D.Matrix matrix);

	void Transform(System.Drawing.Drawing2D.Matrix matrix);

	System.Drawing.Drawing2D.Matrix GetMatrix();

	System.Drawing.Drawing2D.Matrix GetInverseMatrix();

	System.Drawing.Drawing2D.Matrix GetLocalMatrix();

	System.Drawing.RectangleF GetLocalBounds();

	System.Drawing.RectangleF GetExtent(System.Drawing.Drawing2D.Matrix matrix);

	void SetVisible(bool visible);

	bool IsVisible();

	void SetHitTest(ShapeOutline outline);

	ShapeOutline GetHitTest();

	bool ContainsPoint(System.Drawing.PointF point);

	bool IntersectsRect(System.Drawing.RectangleF rect);
}
