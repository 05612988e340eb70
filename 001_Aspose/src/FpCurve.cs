/*
 * Represents a curve over the prime q; its field elements are bdi values that carry q and a value
 * r derived from q. The public constructors compute r with bdi.CalculateSqrt and turn a and b into
 * field elements via CreatePoint, storing them in Generator and Infinity. CloneCurve instead
 * passes the stored r and elements to the internal constructor. Points are GateCircuit instances;
 * one shared instance with null coordinates is returned by GetInfinity.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class FpCurve
    : PrimeFieldBase
{
	/// <summary>
	/// q is the modulus returned by GetPrime; r is passed with it into every bdi element.
	/// </summary>
	protected readonly BigInteger q;
	protected readonly BigInteger r;
	protected readonly GateCircuit InfinityPoint;

	[Obsolete("Use constructor taking order/cofactor")]
	public FpCurve(BigInteger q, BigInteger a, BigInteger b)
		: this(q, a, b, null, null)
	{
	}

	public FpCurve(BigInteger q, BigInteger a, BigInteger b,
		BigInteger order, BigInteger cofactor)
		: this(q, a, b, order, cofactor, false)
	{
	}

	internal FpCurve(BigInteger q, BigInteger a, BigInteger b,
		BigInteger order, BigInteger cofactor, bool isQTrusted)
		: base(q, isQTrusted)
	{
		this.q = q;
		this.r = bdi.CalculateSqrt(q);
		this.InfinityPoint = new GateCircuit(this, null, null);
		this.Generator = CreatePoint(a);
		this.Infinity = CreatePoint(b);
		this.sim = order;
		this.sin = cofactor;
		this.CoordinateSystem = 4;
	}

	/// <summary>
	/// Takes r and the field elements ready-made and passes true as the trust flag, so cloning
	/// skips the square-root step and the range checks of CreatePoint.
	/// </summary>
	internal FpCurve(BigInteger q, BigInteger r, FieldElement2 a, FieldElement2 b,
		BigInteger order, BigInteger cofactor)
		: base(q, true)
	{
		this.q = q;
		this.r = r;
		this.InfinityPoint = new GateCircuit(this, null, null);
		this.Generator = a;
		this.Infinity = b;
		this.sim = order;
		this.sin = cofactor;
		this.CoordinateSystem = 4;
	}

	protected override Curve CloneCurve()
	{
		return new FpCurve(q, r, Generator, Infinity, sim, sin);
	}

	/// <summary>
	/// Coordinate codes 0, 1, 2 and 4 give true; any other code, such as 3, gives false.
	/// </summary>
	public override bool IsZero(int coord)
	{
		switch (coord)
		{
			case 0:
			case 1:
			case 2:
			case 4:
				return true;
			default:
				return false;
		}
	}

	public BigInteger GetPrime()
	{
		return q;
	}

	public override IPoint GetInfinity()
	{
		return InfinityPoint;
	}

	public override int GetFieldSize()
	{
		return q.cjlc();
	}

	public override FieldElement2 CreatePoint(BigInteger x)
	{
		// Accepts only values from zero to q - 1: with q = 23, 22 passes while 23 throws, as do
		// null and any value whose cjlm() is negative.
		if (x == null || x.cjlm() < 0 || x.CompareTo(q) >= 0)
		{
			throw new ArgumentException(StringTable.xjd(-301830468), StringTable.xjd(-301830517));
		}

		return new bdi(q, r, x);
	}

	protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
	{
		return new GateCircuit(this, x, y);
	}

	protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new GateCircuit(this, x, y, zs);
	}

	public override IPoint ImportPoint(IPoint p)
	{
		// A point is rebuilt here only when it comes from another curve instance, this curve uses
		// system 2, p.acdi() is false and the source curve uses system 2, 3 or 4. The rebuild uses
		// the point's BigInteger coordinates and a single z element; every other case goes to the
		// base class.
		if (!ReferenceEquals(this, p.accw()) && GetCoordinateSystem() == 2 && !p.acdi())
		{
			switch (p.accw().GetCoordinateSystem())
			{
				case 2:
				case 3:
				case 4:
					return new GateCircuit(this,
						CreatePoint(p.acdc().ToBigInteger()),
						CreatePoint(p.acdd().ToBigInteger()),
						new FieldElement2[] { CreatePoint(p.accu(0).ToBigInteger()) });
			}
		}

		return base.ImportPoint(p);
	}
}
