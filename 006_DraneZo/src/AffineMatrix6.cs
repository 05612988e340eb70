/*
 * Represents a 2D affine transform as six coefficients a–f that map a point as x' = a·x + c·y + e
 * and y' = b·x + d·y + f. All construction and arithmetic go through the Get/Set pairs. Indexes
 * 0–5 keep the same a-to-f order in the array constructor, ToArray and the indexer. The inverse
 * methods solve the mapping through the determinant a·d − c·b, and Multiply builds a new instance
 * without changing either operand.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class AffineMatrix6 : ICloneable
{
	private double m11;

	private double m12;

	private double m21;

	private double m22;

	private double offsetX;

	private double offsetY;

	/// <summary>
	/// Starts as the identity, so Transform returns its input unchanged.
	/// </summary>
	public AffineMatrix6()
	{
		this.SetA(1.0);
		this.SetB(0.0);
		this.SetC(0.0);
		this.SetD(1.0);
		this.SetE(0.0);
		this.SetF(0.0);
	}

	public AffineMatrix6(double[] values)
	{
		// Any length other than six throws ArgumentException; a null array fails earlier on
		// Length.
		if (values.Length != 6)
		{
			throw new ArgumentException();
		}
		this.SetA(values[0]);
		this.SetB(values[1]);
		this.SetC(values[2]);
		this.SetD(values[3]);
		this.SetE(values[4]);
		this.SetF(values[5]);
	}

	public AffineMatrix6(double a, double b, double c, double d, double e, double f)
	{
		this.SetA(a);
		this.SetB(b);
		this.SetC(c);
		this.SetD(d);
		this.SetE(e);
		this.SetF(f);
	}

	public double GetA()
	{
		return this.m11;
	}

	public void SetA(double value)
	{
		this.m11 = value;
	}

	public double GetB()
	{
		return this.m12;
	}

	public void SetB(double value)
	{
		this.m12 = value;
	}

	public double GetC()
	{
		return this.m21;
	}

	public void SetC(double value)
	{
		this.m21 = value;
	}

	public double GetD()
	{
		return this.m22;
	}

	public void SetD(double value)
	{
		this.m22 = value;
	}

	public double GetE()
	{
		return this.offsetX;
	}

	public void SetE(double value)
	{
		this.offsetX = value;
	}

	public double GetF()
	{
		return this.offsetY;
	}

	public void SetF(double value)
	{
		this.offsetY = value;
	}

	public void Transform(double x, double y, out double resultX, out double resultY)
	{
		// Example: a=2, d=2, e=10, the rest 0, maps (1, 1) to (12, 2).
		resultX = this.GetA() * x + this.GetC() * y + this.GetE();
		resultY = this.GetB() * x + this.GetD() * y + this.GetF();
	}

	/// <summary>
	/// Undoes Transform without building an inverse matrix: with the example above, (12, 2) gives
	/// ((24 − 20) / 4, (4 − 0) / 4) = (1, 1). A zero determinant divides by zero and yields
	/// infinity or NaN, because double division does not throw.
	/// </summary>
	public void InverseTransform(double x, double y, out double resultX, out double resultY)
	{
		resultX = (this.GetD() * x - this.GetC() * y + this.GetC() * this.GetF() - this.GetD() * this.GetE()) / (this.GetA() * this.GetD() - this.GetC() * this.GetB());
		resultY = (this.GetA() * y - this.GetB() * x + this.GetB() * this.GetE() - this.GetA() * this.GetF()) / (this.GetA() * this.GetD() - this.GetC() * this.GetB());
	}

	public void InverseTransformVector(double x, double y, out double resultX, out double resultY)
	{
		resultX = (this.GetD() * x - this.GetC() * y) / (this.GetA() * this.GetD() - this.GetC() * this.GetB());
		resultY = (this.GetA() * y - this.GetB() * x) / (this.GetA() * this.GetD() - this.GetC() * this.GetB());
	}

	/// <summary>
	/// Leaves out e and f, so a direction is scaled and rotated but never translated.
	/// </summary>
	public void TransformVector(double x, double y, out double resultX, out double resultY)
	{
		resultX = this.GetA() * x + this.GetC() * y;
		resultY = this.GetB() * x + this.GetD() * y;
	}

	/// <summary>
	/// The result applies this transform first and other second: translating by e=10 and then
	/// scaling by 2 gives e = 10·2 = 20. Swapping the operands generally gives a different result.
	/// </summary>
	public AffineMatrix6 Multiply(AffineMatrix6 other)
	{
		AffineMatrix6 result = new AffineMatrix6();
		result.SetA(this.GetA() * other.GetA() + this.GetB() * other.GetC());
		result.SetB(this.GetA() * other.GetB() + this.GetB() * other.GetD());
		result.SetC(this.GetC() * other.GetA() + this.GetD() * other.GetC());
		result.SetD(this.GetC() * other.GetB() + this.GetD() * other.GetD());
		result.SetE(this.GetE() * other.GetA() + this.GetF() * other.GetC() + other.GetE());
		result.SetF(this.GetE() * other.GetB() + this.GetF() * other.GetD() + other.GetF());
		return result;
	}

	public double[] ToArray()
	{
		double[] array = new double[6];
		array[0] = this.GetA();
		array[1] = this.GetB();
		array[2] = this.GetC();
		array[3] = this.GetD();
		array[4] = this.GetE();
		array[5] = this.GetF();
		return array;
	}

	/// <summary>
	/// Read-only; any index outside 0–5 throws IndexOutOfRangeException.
	/// </summary>
	[IndexerName("Element")]
	public double this[int index]
	{
		get
		{
			switch (index)
			{
				case 0:
					return this.GetA();
				case 1:
					return this.GetB();
				case 2:
					return this.GetC();
				case 3:
					return this.GetD();
				case 4:
					return this.GetE();
				case 5:
					return this.GetF();
				default:
					throw new IndexOutOfRangeException();
			}
		}
	}

	object ICloneable.Clone()
	{
		return new AffineMatrix6(this.GetA(), this.GetB(), this.GetC(), this.GetD(), this.GetE(), this.GetF());
	}

	/// <summary>
	/// Exact comparison with no tolerance: values that differ only by rounding are unequal, and a
	/// NaN coefficient makes the result false.
	/// </summary>
	internal bool IsEqualTo(AffineMatrix6 other)
	{
		return this.GetA() == other.GetA() && this.GetB() == other.GetB() && this.GetC() == other.GetC() && this.GetD() == other.GetD() && this.GetE() == other.GetE() && this.GetF() == other.GetF();
	}
}
