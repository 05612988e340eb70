/*
 * Wraps a GDI+ Matrix and exposes its six elements as separate getters and setters. Each setter,
 * Clone and Assign go through SetElements, which rewrites the wrapped instance in place and never
 * replaces it. Produce hands out that same instance, so changes made through either side are seen
 * by the other. Dispose releases it. Multiply works only with other AffineMatrix2 objects.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class AffineMatrix2 : IAffineMatrix, IProducer<Matrix>, IDisposable
{
	/// <summary>
	/// The wrapped matrix. Produce returns it directly and Dispose releases it, so no caller should
	/// keep using it after this object is disposed.
	/// </summary>
	private Matrix matrix;

	public AffineMatrix2()
	{
		matrix = new Matrix();
	}

	/// <summary>
	/// Adopts the given matrix without copying it, so disposing this wrapper also disposes the
	/// caller's matrix.
	/// </summary>
	internal AffineMatrix2(Matrix matrix)
	{
		this.matrix = matrix;
	}

	public AffineMatrix2(float m11, float m12, float m21, float m22, float offsetX, float offsetY)
	{
		matrix = new Matrix(m11, m12, m21, m22, offsetX, offsetY);
	}

	public Matrix Produce()
	{
		return matrix;
	}

	public void set_NativeMatrix(Matrix value)
	{
		matrix = value;
	}

	public float M11()
	{
		return matrix.Elements[0];
	}

	public void set_M11(float value)
	{
		SetElement(0, value);
	}

	public float M12()
	{
		return matrix.Elements[1];
	}

	public void set_M12(float value)
	{
		SetElement(1, value);
	}

	public float M21()
	{
		return matrix.Elements[2];
	}

	public void set_M21(float value)
	{
		SetElement(2, value);
	}

	public float M22()
	{
		return matrix.Elements[3];
	}

	public void set_M22(float value)
	{
		SetElement(3, value);
	}

	public float OffsetX()
	{
		return matrix.Elements[4];
	}

	public void set_OffsetX(float value)
	{
		SetElement(4, value);
	}

	public float OffsetY()
	{
		return matrix.Elements[5];
	}

	public void set_OffsetY(float value)
	{
		SetElement(5, value);
	}

	/// <summary>
	/// Matrix.Elements returns a new array, so writing into it alone leaves the matrix unchanged.
	/// The edited array is written back through SetElements.
	/// </summary>
	private void SetElement(int index, float value)
	{
		float[] elements = matrix.Elements;
		elements[index] = value;
		SetElements(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
	}

	public float[] Elements()
	{
		return matrix.Elements;
	}

	public IAffineMatrix Clone()
	{
		float[] elements = matrix.Elements;
		AffineMatrix2 clone = new AffineMatrix2();
		clone.SetElements(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
		return clone;
	}

	public void Invert()
	{
		matrix.Invert();
	}

	public void InvertInPlace()
	{
		matrix.Invert();
	}

	public void Multiply(IAffineMatrix other)
	{
		// The other matrix must be an AffineMatrix2, because the cast gives null for anything
		// else. GDI+ uses prepend order when no order is given.
		matrix.Multiply((other as AffineMatrix2).Produce());
	}

	public void Multiply(IAffineMatrix other, MatrixOrder order)
	{
		matrix.Multiply((other as AffineMatrix2).Produce(), order);
	}

	public void Translate(float offsetX, float offsetY)
	{
		matrix.Translate(offsetX, offsetY);
	}

	public void Assign(IAffineMatrix source)
	{
		SetElements(source.M11(), source.M12(), source.M21(), source.M22(), source.OffsetX(), source.OffsetY());
	}

	public void SetElements(float m11, float m12, float m21, float m22, float offsetX, float offsetY)
	{
		// Reset makes the matrix the identity, and identity times the values gives exactly those
		// values. The wrapped instance stays the same object, and the temporary matrix is
		// disposed.
		using (Matrix values = new Matrix(m11, m12, m21, m22, offsetX, offsetY))
		{
			matrix.Reset();
			matrix.Multiply(values);
		}
	}

	/// <summary>
	/// Applies only the 2x2 linear part and ignores the offsets. For example, with M11=2 and M22=3
	/// and the other elements zero, (1,1) maps to (2,3).
	/// </summary>
	public void ToPoint(float x, float y, out float resultX, out float resultY)
	{
		float[] elements = matrix.Elements;
		resultX = elements[0] * x + elements[2] * y;
		resultY = elements[1] * x + elements[3] * y;
	}

	/// <summary>
	/// Applies the inverse of the linear part using the determinant. For example, with M11=2, M22=4
	/// and M12=M21=0 the determinant is 8, and (2,4) maps to (1,1). A zero determinant gives
	/// infinity or NaN, not an exception.
	/// </summary>
	public void ToVector(float x, float y, out float resultX, out float resultY)
	{
		resultX = (M22() * x - M21() * y) / (M11() * M22() - M21() * M12());
		resultY = (M11() * y - M12() * x) / (M11() * M22() - M21() * M12());
	}

	/// <summary>
	/// Full affine transform: the linear part plus OffsetX and OffsetY. With offsets 5 and 6 on an
	/// identity matrix, (2,3) maps to (7,9).
	/// </summary>
	public void ToOffset(float x, float y, out float resultX, out float resultY)
	{
		float[] elements = matrix.Elements;
		resultX = elements[0] * x + elements[2] * y + elements[4];
		resultY = elements[1] * x + elements[3] * y + elements[5];
	}

	public void Dispose()
	{
		if (matrix != null)
		{
			matrix.Dispose();
		}
	}

	public override string ToString()
	{
		return string.Format(StringTable2.GetString(937318115), M11(), M12(), M21(), M22(), OffsetX(), OffsetY());
	}
}
