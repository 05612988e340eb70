using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Represents matrix.
/// </summary>
internal sealed class MatrixWrapper2 : MarshalByRefObject, IDisposable
{
    /// <summary>
    /// Owned wrapped matrix; it is released by Dispose, and clones get their own copy.
    /// </summary>
    private Matrix inner;

    /// <summary>
    /// Initializes a new instance of the <see cref="MatrixWrapper2"/> class.
    /// </summary>
    internal MatrixWrapper2(Matrix matrix)
    {
        // Takes ownership of the given matrix, so the caller must not dispose it separately.
        inner = matrix;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MatrixWrapper2"/> class.
    /// </summary>
    public MatrixWrapper2()
    {
        inner = new Matrix();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MatrixWrapper2"/> class.
    /// </summary>
    public MatrixWrapper2(float m11, float m12, float m21, float m22, float dx, float dy)
    {
        inner = new Matrix(m11, m12, m21, m22, dx, dy);
    }

    /// <summary>
    /// Access to the matrix.
    /// </summary>
    internal Matrix GetMatrix()
    {
        return inner;
    }

    /// <summary>
    /// Dispose resources.
    /// </summary>
	public void Dispose()
	{
        // Any later call on this wrapper fails because the wrapped matrix is released.
        inner.Dispose();
	}

    /// <summary>
    /// Clones the matrix.
    /// </summary>
	public MatrixWrapper2 Clone()
	{
		// The clone wraps a separate matrix, so disposing one leaves the other usable.
		return new MatrixWrapper2(inner.Clone());
	}

    /// <summary>
    /// Returns array of elements.
    /// </summary>
	public float[] GetElements()
	{
		// Elements come in the order m11, m12, m21, m22, dx, dy; reading the property returns a
		// new array, so changing it leaves the matrix unchanged.
		return inner.Elements;
	}

    /// <summary>
    /// Returns current value of X coordinate translation factor.
    /// </summary>
	public float GetOffsetX()
	{
		// Index 4 is dx; for a translation of (10, 20) on an identity matrix this returns 10.
		return inner.Elements[4];
	}

    /// <summary>
    /// Returns current value of Y coordinate translation factor.
    /// </summary>
	public float GetOffsetY()
	{
		// Index 5 is dy; for a translation of (10, 20) on an identity matrix this returns 20.
		return inner.Elements[5];
	}

    /// <summary>
    /// Resets the matrix to identity.
    /// </summary>
	public void Reset()
	{
        inner.Reset();
	}

    /// <summary>
    /// Multiplies the current instance by the specified object.
    /// </summary>
	public void Multiply(MatrixWrapper2 matrix)
	{
        // The overloads without an order prepend, so the new transform is applied before the
        // existing one.
        inner.Multiply(matrix.inner, MatrixOrder.Prepend);
	}

    /// <summary>
    /// Multiplies the current instance by the specified object using the specified order of multiplication.
    /// </summary>
	public void MultiplyOrdered(MatrixWrapper2 matrix, MatrixOrder2 order)
	{
		inner.Multiply(matrix.inner, MatrixOrderConverter.gskd(order));
	}

    /// <summary>
    /// Applies the specified translation.
    /// </summary>
	public void Translate(float offsetX, float offsetY)
	{
        inner.Translate(offsetX, offsetY, MatrixOrder.Prepend);
	}

    /// <summary>
    /// Applies the specified translation using the specified order.
    /// </summary>
	public void TranslateOrdered(float offsetX, float offsetY, MatrixOrder2 order)
	{
		inner.Translate(offsetX, offsetY, MatrixOrderConverter.gskd(order));
	}

    /// <summary>
    /// Applies the specified scale.
    /// </summary>
	public void Scale(float scaleX, float scaleY)
	{
        inner.Scale(scaleX, scaleY, MatrixOrder.Prepend);
	}

    /// <summary>
    /// Applies the specified scale using the specified order.
    /// </summary>
	public void  ScaleOrdered(float scaleX, float scaleY, MatrixOrder2 order)
	{
		inner.Scale(scaleX, scaleY, MatrixOrderConverter.gskd(order));
	}

    /// <summary>
    /// Applies the specified rotation.
    /// </summary>
	public void Rotate(float angle)
	{
        inner.Rotate(angle, MatrixOrder.Prepend);
	}

    /// <summary>
    /// Applies the specified rotation using the specified order.
    /// </summary>
	public void  RotateOrdered(float angle, MatrixOrder2 order)
	{
		inner.Rotate(angle, MatrixOrderConverter.gskd(order));
	}

    /// <summary>
    /// Applies the specified rotation about the specified point.
    /// </summary>
	public void RotateAt(float angle, PointValue4 point)
	{
        inner.RotateAt(angle, point.cepb(), MatrixOrder.Prepend);
	}

    /// <summary>
    /// Applies the specified rotation about the specified point using the specified order.
    /// </summary>
	public void RotateAtOrdered(float angle, PointValue4 point, MatrixOrder2 order)
	{
		inner.RotateAt(angle, point.cepb(), MatrixOrderConverter.gskd(order));
	}

    /// <summary>
    /// Applies the specified shear.
    /// </summary>
	public void Shear(float shearX, float shearY)
	{
		// Uses the library's default order, which is also prepend.
		inner.Shear(shearX, shearY);
	}

    /// <summary>
    /// Applies the specified shear using the specified order.
    /// </summary>
	public void  ShearOrdered(float shearX, float shearY, MatrixOrder2 order)
	{
		inner.Shear(shearX, shearY, MatrixOrderConverter.gskd(order));
	}

    /// <summary>
    /// Inverts the instance.
    /// </summary>
	public void Invert()
	{
		// Throws when the matrix is singular; check CanInvert first.
		inner.Invert();
	}

    /// <summary>
    /// Applies the geometric transformation represented by this instance to the specified array of points.
    /// </summary>
	public void TransformPoints(PointValue4[] points)
	{
		// The transform is applied to a converted array, so the caller's points array is not
		// updated.
		PointF[] pf = GdiConversions.ToPointFArray(points);
		inner.TransformPoints(pf);
	}

    /// <summary>
    /// Applies the geometric transformation represented by this instance to the specified array of vectors.
    /// </summary>
	public void TransformVectors(PointValue4[] vectors)
	{
		// Vectors ignore the translation part; only the linear part is applied.
		PointF[] pf = GdiConversions.ToPointFArray(vectors);
		inner.TransformVectors(pf);
	}

    /// <summary>
    /// Returns value of "IsInvertible" of the wrapped instance.
    /// </summary>
    public bool CanInvert()
	{
		return inner.IsInvertible;
	}

    /// <summary>
    /// Returns value of "IsIdentity" of the wrapped instance.
    /// </summary>
	public bool IsIdentity()
	{
		return inner.IsIdentity;
	}

    /// <summary>
    /// Returns value of Equals method of matrix field.
    /// </summary>
	public override bool Equals(object obj)
	{
		// Compares the wrapped matrix with the matrix wrapped by the argument, so another wrapper
		// with identical elements is equal.
		MatrixWrapper2 other = obj as MatrixWrapper2;
		return other != null && inner.Equals(other.inner);
	}

    /// <summary>
    /// Returns value of GetHashCode method of matrix field.
    /// </summary>
	public override int GetHashCode()
	{
		return inner.GetHashCode();
	}

}
