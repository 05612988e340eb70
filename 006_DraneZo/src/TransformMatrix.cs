/*
 * Wraps a GDI+ affine matrix behind IPathBuilder4, mapping the interface's names onto matrix
 * operations. The getter and setter pairs read and replace single elements, LineTo scales, CurveTo
 * translates, Scale rotates about a point, Close resets to identity and AppendPath multiplies by
 * another builder's matrix. Overloads taking a MatrixOrderKind convert it through
 * DrawingConverter; the others use the library's default order. Setters swap in a new Matrix
 * instance, while the other mutators change the current one in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TransformMatrix : IPathBuilder4
{
	/// <summary>
	/// Every element setter replaces this instance, so a reference taken from GetMatrix before a
	/// set no longer follows this object.
	/// </summary>
	private System.Drawing.Drawing2D.Matrix matrix;

	public TransformMatrix()
	{
		matrix = new System.Drawing.Drawing2D.Matrix();
	}

	public TransformMatrix(System.Drawing.Drawing2D.Matrix source)
	{
		// Keeps the caller's instance without copying it, so later changes through either
		// reference show up in both.
		matrix = source;
	}

	public TransformMatrix(float m11, float m12, float m21, float m22, float dx, float dy)
	{
		matrix = new System.Drawing.Drawing2D.Matrix(m11, m12, m21, m22, dx, dy);
	}

	internal System.Drawing.Drawing2D.Matrix GetMatrix()
	{
		return matrix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsOpen()
	{
		// True only for the identity matrix; TransformBounds uses this to skip the corner work.
		return matrix.IsIdentity;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsInvertible()
	{
		return matrix.IsInvertible;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetX()
	{
		// Elements are ordered m11, m12, m21, m22, dx, dy, so the six getters read indexes 0 to 5
		// in that order and GetRadius and GetAngle return the translation parts.
		return matrix.Elements[0];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetX(float value)
	{
		// Elements hands back a fresh array, so writing into it would change nothing; the matrix
		// is rebuilt with one element swapped.
		float[] elements = matrix.Elements;
		matrix = new System.Drawing.Drawing2D.Matrix(value, elements[1], elements[2], elements[3], elements[4], elements[5]);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetY()
	{
		return matrix.Elements[1];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetY(float value)
	{
		float[] elements = matrix.Elements;
		matrix = new System.Drawing.Drawing2D.Matrix(elements[0], value, elements[2], elements[3], elements[4], elements[5]);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetWidth()
	{
		return matrix.Elements[2];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWidth(float value)
	{
		float[] elements = matrix.Elements;
		matrix = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], value, elements[3], elements[4], elements[5]);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetHeight()
	{
		return matrix.Elements[3];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetHeight(float value)
	{
		float[] elements = matrix.Elements;
		matrix = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], value, elements[4], elements[5]);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetRadius()
	{
		return matrix.Elements[4];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetRadius(float value)
	{
		float[] elements = matrix.Elements;
		matrix = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], value, elements[5]);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetAngle()
	{
		return matrix.Elements[5];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetAngle(float value)
	{
		float[] elements = matrix.Elements;
		matrix = new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], value);
	}

	public void Invert()
	{
		matrix.Invert();
	}

	public float[] GetDashes()
	{
		// Returns all six elements in the same order the getters use.
		return matrix.Elements;
	}

	public PointF TransformPoint(PointF point)
	{
		// TransformPoints only works on arrays, so the single point is wrapped and read back out
		// after the in-place transform.
		PointF[] points = new PointF[1] { point };
		matrix.TransformPoints(points);
		return points[0];
	}

	public void AddPoints(PointF[] points)
	{
		// Transforms the array in place, overwriting the caller's points.
		matrix.TransformPoints(points);
	}

	public RectangleF TransformBounds(RectangleF bounds)
	{
		// The identity maps the rectangle to itself, so it is returned unchanged.
		if (IsOpen())
		{
			return bounds;
		}
		// All four corners are needed because rotation or shear can move any corner to an extreme.
		// For example, rotating (0,0,2,1) by 90 degrees maps the corners to
		// (0,0),(0,2),(-1,2),(-1,0), giving bounds x -1, y 0, width 1, height 2.
		PointF[] corners = new PointF[4]
		{
			new PointF(bounds.Left, bounds.Top),
			new PointF(bounds.Right, bounds.Top),
			new PointF(bounds.Right, bounds.Bottom),
			new PointF(bounds.Left, bounds.Bottom)
		};
		AddPoints(corners);
		// The min and max are seeded from the first corner, so the loop only scans the remaining
		// three.
		double minX = corners[0].X;
		double maxX = corners[0].X;
		double minY = corners[0].Y;
		double maxY = corners[0].Y;
		for (int i = 1; i < 4; i++)
		{
			double x = corners[i].X;
			double y = corners[i].Y;
			if (x < minX)
			{
				minX = x;
			}
			if (x > maxX)
			{
				maxX = x;
			}
			if (y < minY)
			{
				minY = y;
			}
			if (y > maxY)
			{
				maxY = y;
			}
		}
		float width = (float)(maxX - minX);
		float height = (float)(maxY - minY);
		if (width < 0f)
		{
			width = 0f;
		}
		if (height < 0f)
		{
			height = 0f;
		}
		return new RectangleF((float)minX, (float)minY, width, height);
	}

	public void LineTo(float scaleX, float scaleY, MatrixOrderKind order)
	{
		matrix.Scale(scaleX, scaleY, DrawingConverter.ToMatrixOrder(order));
	}

	public void LineTo(float scaleX, float scaleY)
	{
		// Uses the library default order, which is Prepend.
		matrix.Scale(scaleX, scaleY);
	}

	public void CurveTo(float offsetX, float offsetY, MatrixOrderKind order)
	{
		matrix.Translate(offsetX, offsetY, DrawingConverter.ToMatrixOrder(order));
	}

	public void CurveTo(float offsetX, float offsetY)
	{
		matrix.Translate(offsetX, offsetY);
	}

	public void AppendPath(IPathBuilder4 other, MatrixOrderKind order)
	{
		matrix.Multiply(DrawingConverter.ToMatrix(other), DrawingConverter.ToMatrixOrder(order));
	}

	public void AppendPath(IPathBuilder4 other)
	{
		matrix.Multiply(DrawingConverter.ToMatrix(other));
	}

	public void Shear(float angleX, float angleY)
	{
		// Converts the degree angles to shear factors; 45 degrees gives a factor of about 1.
		float num = (float)Math.Tan((double)angleX * Math.PI / 180.0);
		float num2 = (float)Math.Tan((double)angleY * Math.PI / 180.0);
		System.Drawing.Drawing2D.Matrix rotation = new System.Drawing.Drawing2D.Matrix();
		// Rotates by angleY about the origin, applies the x shear and then the y shear, and
		// finally rotates back by the same angle.
		rotation.RotateAt(angleY, new PointF(0f, 0f));
		matrix.Multiply(rotation);
		matrix.Shear(num, 0f);
		matrix.Shear(0f, num2);
		// The rotation matrix is reset first, so the second multiply rotates back by -angleY.
		rotation.Reset();
		rotation.RotateAt(0f - angleY, new PointF(0f, 0f));
		matrix.Multiply(rotation);
		rotation.Dispose();
	}

	public void Rotate(float angle, MatrixOrderKind order)
	{
		matrix.Rotate(angle, DrawingConverter.ToMatrixOrder(order));
	}

	public void Rotate(float angle)
	{
		matrix.Rotate(angle);
	}

	public void Scale(float angle, PointF center, MatrixOrderKind order)
	{
		matrix.RotateAt(angle, center, DrawingConverter.ToMatrixOrder(order));
	}

	public void Scale(float angle, PointF center)
	{
		matrix.RotateAt(angle, center);
	}

	public void Close()
	{
		matrix.Reset();
	}

	public IPathBuilder4 Clone()
	{
		// Builds a new Matrix from the six element values, so the clone shares no instance with
		// this object.
		return new TransformMatrix(GetX(), GetY(), GetWidth(), GetHeight(), GetRadius(), GetAngle());
	}

	public override int GetHashCode()
	{
		// Equals compares matrix elements, so the hash is built from the same six elements.
		float[] elements = matrix.Elements;
		int hash = 17;
		foreach (float element in elements)
		{
			hash = unchecked(hash * 31 + element.GetHashCode());
		}
		return hash;
	}

	public override bool Equals(object value)
	{
		if (!(value is TransformMatrix other))
		{
			return false;
		}
		return AreEqual(this, other);
	}

	public static bool AreEqual(TransformMatrix left, TransformMatrix right)
	{
		// Casting to object compares references and keeps the overloaded == from calling itself
		// recursively.
		if ((object)left == (object)right)
		{
			return true;
		}
		if ((object)left == null)
		{
			return false;
		}
		if ((object)right == null)
		{
			return false;
		}
		// Matrix.Equals compares the element values, so two distinct instances with equal elements
		// count as equal.
		return left.matrix.Equals(right.matrix);
	}

	public override string ToString()
	{
		float[] elements = matrix.Elements;
		// The six elements fill the format's placeholders in getter order.
		return string.Format(StringDecoder2.GetString(1580495327), elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
	}

	public object ToMatrix()
	{
		return DrawingConverter.ToMatrix((IPathBuilder4)this);
	}

	public static bool operator ==(TransformMatrix left, TransformMatrix right)
	{
		return AreEqual(left, right);
	}

	public static bool operator !=(TransformMatrix left, TransformMatrix right)
	{
		return !AreEqual(left, right);
	}
}
