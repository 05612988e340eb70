using System.Runtime.InteropServices;
using DraneZo.Tagged;
using DraneZo;
using System.Drawing;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IPathBuilder4
{
	/// <summary>
	/// Reports whether the builder is still open; Close ends it.
	/// </summary>
	bool IsOpen();
	void Reset();
	float GetX();
	void SetX(float x);
	float GetY();
	void SetY(float y);
	float GetWidth();
	void SetWidth(float m11);
	float GetHeight();
	void SetHeight(float m12);
	float GetRadius();
	void SetRadius(float m21);
	float GetAngle();
	void SetAngle(float m22);
	float[] GetDashes();
	/// <summary>
	/// Applies the current transform to a single point and returns the result; the input value is a
	/// struct, so the caller's copy is unchanged.
	/// </summary>
	System.Drawing.PointF TransformPoint(System.Drawing.PointF p);
	void AddPoints(System.Drawing.PointF[] pts);
	/// <summary>
	/// Transforms a rectangle as a whole, so rotation or shear can enlarge the returned bounds.
	/// </summary>
	System.Drawing.RectangleF TransformBounds(System.Drawing.RectangleF rect);
	/// <summary>
	/// Overloads without an order argument leave the default order to the implementation.
	/// </summary>
	void LineTo(float offsetX, float offsetY, MatrixOrderKind order);
	void LineTo(float offsetX, float offsetY);
	void CurveTo(float scaleX, float scaleY, MatrixOrderKind order);
	void CurveTo(float scaleX, float scaleY);
	/// <summary>
	/// Combines another builder into this one; the order argument decides whether it is applied
	/// before or after.
	/// </summary>
	void AppendPath(IPathBuilder4 matrix, MatrixOrderKind order);
	void AppendPath(IPathBuilder4 matrix);
	/// <summary>
	/// Shear takes separate x and y factors.
	/// </summary>
	void Shear(float x, float y);
	/// <summary>Rotates the coordinate system in this <see cref="T:System.Drawing.Drawing2D.Matrix" /> about the origin by the specified angle in the specified order.</summary>
	/// <param name="angle">The angle of the rotation, in degrees.</param>
	/// <param name="order">A <see cref="T:System.Drawing.Drawing2D.MatrixOrder" /> enumeration that specifies whether the rotation is appended or prepended to the matrix transformation.</param>
	void Rotate(float angle, MatrixOrderKind order);
	/// <summary>Rotates the coordinate system in this System.Drawing.Drawing2D.Matrix about the origin by the specified angle. This method prepends the rotation to the transformation.</summary>
	/// <param name="angle">The angle of the rotation, in degrees.</param>
	void Rotate(float angle);
	/// <summary>Rotates the coordinate system in this System.Drawing.Drawing2D.Matrix around the specified point by the specified angle, in the specified order.</summary>
	/// <param name="angle">The angle of the rotation, in degrees.</param>
	/// <param name="p">A <see cref="T:System.Drawing.PointF" /> structure that represents the center of the rotation.</param>
	/// <param name="order">A <see cref="T:System.Drawing.Drawing2D.MatrixOrder" /> enumeration that specifies whether the rotation is appended or prepended to the matrix transformation.</param>
	void Scale(float angle, System.Drawing.PointF p, MatrixOrderKind order);
	/// <summary>Rotates the coordinate system in this System.Drawing.Drawing2D.Matrix around the specified point by the specified angle. This method prepends the rotation to the transformation.</summary>
	/// <param name="angle">The angle of the rotation, in degrees.</param>
	/// <param name="p">A <see cref="T:System.Drawing.PointF" /> structure that represents the center of the rotation.</param>
	void Scale(float angle, System.Drawing.PointF p);
	/// <summary>
	/// Finishes the current path; IsOpen reflects this state.
	/// </summary>
	void Close();
	/// <summary>Return clone of this matrix.</summary>
	IPathBuilder4 Clone();
	/// <summary>Determines whether the matrix is invertible.</summary>
	/// <returns>This method returns true if the matrix is invertible; otherwise, false.</returns>
	bool IsInvertible();
}
