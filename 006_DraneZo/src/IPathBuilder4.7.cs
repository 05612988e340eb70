/*
 * Builds a path from moves, lines, Bezier curves, rectangles, ellipses and arcs, and supports
 * appending another builder, closing, cloning, brush and clip access, and point hit tests.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IPathBuilder4
{
	void SetFlags(int flags);
	void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3);
	void AddRect(float x, float y, float width, float height);
	void AddEllipse(float x, float y, float width, float height);
	void AddArc(float x, float y, float width, float height);
	void Append(IPathBuilder4 path);
	void MoveTo(float x, float y);
	void LineTo(float x, float y);
	/// <summary>
	/// AddPath takes an ITransformMatrix, not a path.
	/// </summary>
	void AddPath(ITransformMatrix matrix);
	void ClosePath();
	IPathBuilder4 Clone();
	float GetX();
	float GetY();
	Brush3 GetBrush();
	void SetBrush(Brush3 brush);
	IBoundingBox GetClip();
	bool IsVisibleAt(float x, float y);
	bool IsEmpty();
	bool IsClosed();
}

#pragma warning restore 1591
