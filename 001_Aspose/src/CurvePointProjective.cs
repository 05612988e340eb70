/*
 * Point arithmetic for a binary-field curve whose points hold X, an L coordinate in the Y slot,
 * and one Z coordinate. Add, Negate6 and Subtract compute on the raw coordinates, using
 * BinaryField239Element limbs through ModOps for speed in Add. Each has special branches for
 * infinity and for points whose raw X is zero, where the general formulas would divide by zero.
 * Subtract falls back to Negate6 followed by Add whenever its one-pass formula needs the other
 * point's Z to be one.
 */
using Org.BouncyCastle.Math;

internal sealed class CurvePointProjective : EcPointBase2
{
	internal CurvePointProjective(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal CurvePointProjective(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	/// <summary>
	/// The detached copy has no curve and carries only the affine X and Y.
	/// </summary>
	protected override IPoint CreateDetached()
	{
		return new CurvePointProjective(null, GetAffineX(), GetAffineY());
	}

	/// <summary>
	/// Returns (L + X)·X, divided by Z when Z is not one. At infinity, or when X is zero, it
	/// returns the raw L unchanged.
	/// </summary>
	public override FieldElement2 Twice()
	{
		FieldElement2 x = GetRawX();
		FieldElement2 l = GetRawY();
		if (IsInfinity() || x.IsZero())
		{
			return l;
		}
		FieldElement2 y = l.Add(x).Multiply(x);
		FieldElement2 z = GetRawZCoords()[0];
		if (!z.IsOne())
		{
			y = y.Divide(z);
		}
		return y;
	}

	/// <summary>
	/// Compares the IsOdd bits of L and X. Points with a zero X always report false.
	/// </summary>
	protected internal override bool IsCoordinateSystemMismatch()
	{
		FieldElement2 x = GetRawX();
		if (x.IsZero())
		{
			return false;
		}
		FieldElement2 l = GetRawY();
		return l.IsOdd() != x.IsOdd();
	}

	public override IPoint Add(IPoint other)
	{
		if (IsInfinity())
		{
			return other;
		}
		if (other.IsInfinity())
		{
			return this;
		}
		Curve curve = GetCurve();
		BinaryField239Element x1 = (BinaryField239Element)GetRawX();
		BinaryField239Element x2 = (BinaryField239Element)other.GetRawX();
		// A zero X on this side is handled by swapping the operands. Two zero-X points sum to
		// infinity.
		if (x1.IsZero())
		{
			if (x2.IsZero())
			{
				return curve.GetInfinity();
			}
			return other.Add(this);
		}
		BinaryField239Element l1 = (BinaryField239Element)GetRawY();
		BinaryField239Element z1 = (BinaryField239Element)GetRawZCoords()[0];
		BinaryField239Element l2 = (BinaryField239Element)other.GetRawY();
		BinaryField239Element z2 = (BinaryField239Element)other.GetRawZCoords()[0];
		ulong[] ext = ArrayUtil2.CreateExt64();
		ulong[] t1 = ArrayUtil2.Create64();
		ulong[] t2 = ArrayUtil2.Create64();
		ulong[] t3 = ArrayUtil2.Create64();
		bool z1IsOne = z1.IsOne();
		if (z1IsOne)
		{
			ArrayUtil2.Copy64(x2.Limbs, t1);
			ArrayUtil2.Copy64(l2.Limbs, t2);
		}
		else
		{
			ModOps.Multiply(x2.Limbs, z1.Limbs, t1);
			ModOps.Multiply(l2.Limbs, z1.Limbs, t2);
		}
		bool z2IsOne = z2.IsOne();
		if (z2IsOne)
		{
			ArrayUtil2.Copy64(x1.Limbs, t3);
			ArrayUtil2.Copy64(l1.Limbs, ext);
		}
		else
		{
			ModOps.Multiply(x1.Limbs, z2.Limbs, t3);
			ModOps.Multiply(l1.Limbs, z2.Limbs, ext);
		}
		// t2 becomes L1·Z2 + L2·Z1 and ext becomes X1·Z2 + X2·Z1. Both are zero for the same
		// point, so Negate6 handles it. Only ext being zero means the opposite point, so the
		// result is infinity.
		ModOps.AddTo(ext, t2);
		ModOps.Add(t3, t1, ext);
		if (ArrayUtil2.IsZero64(ext))
		{
			if (ArrayUtil2.IsZero64(t2))
			{
				return Negate6();
			}
			return curve.GetInfinity();
		}
		else
		{
			// With a zero X2, the general formula fails, so this point is normalized and the
			// result is built from field divisions, returning Z = 1.
			if (x2.IsZero())
			{
				IPoint normalized = NormalizePoint();
				BinaryField239Element normalizedX = (BinaryField239Element)normalized.GetX();
				FieldElement2 normalizedY = normalized.Twice();
				FieldElement2 y = l2;
				FieldElement2 lambda = normalizedY.Add(y).Divide(normalizedX);
				FieldElement2 x3 = lambda.Square().Add(lambda).Add(normalizedX);
				// A zero X3 is returned with the curve's infinity-point element as its L.
				if (x3.IsZero())
				{
					return new CurvePointProjective(curve, x3, curve.GetInfinityPoint());
				}
				FieldElement2 l3 = lambda.Multiply(normalizedX.Add(x3)).Add(x3).Add(normalizedY)
					.Divide(x3)
					.Add(x3);
				FieldElement2 z3 = curve.CreatePoint(BigInteger.One);
				return new CurvePointProjective(curve, x3, l3, new FieldElement2[1] { z3 });
			}
			// Here ext is B squared, X3 is A²·(X1·Z2)·(X2·Z1), and Z3 starts as A·B²·Z2. The
			// buffers t1, t2 and t3 are reused as the X3, Z3 and L3 outputs, so the order of these
			// calls matters.
			ModOps.Square(ext, ext);
			ModOps.Multiply(t3, t2, t3);
			ModOps.Multiply(t1, t2, t1);
			ulong[] x3Limbs = t3;
			ModOps.Multiply(x3Limbs, t1, x3Limbs);
			if (ArrayUtil2.IsZero64(x3Limbs))
			{
				return new CurvePointProjective(curve, new BinaryField239Element(x3Limbs), curve.GetInfinityPoint());
			}
			ulong[] z3Limbs = t2;
			ModOps.Multiply(z3Limbs, ext, z3Limbs);
			if (!z2IsOne)
			{
				ModOps.Multiply(z3Limbs, z2.Limbs, z3Limbs);
			}
			ulong[] l3Limbs = t1;
			ModOps.AddTo(ext, l3Limbs);
			ModOps.SquareAddToExt(l3Limbs, ext);
			ModOps.Add(l1.Limbs, z1.Limbs, l3Limbs);
			ModOps.MultiplyAddToExt(z3Limbs, l3Limbs, ext);
			ModOps.Reduce(ext, l3Limbs);
			if (!z1IsOne)
			{
				ModOps.Multiply(z3Limbs, z1.Limbs, z3Limbs);
			}
			return new CurvePointProjective(curve, new BinaryField239Element(x3Limbs), new BinaryField239Element(l3Limbs), new FieldElement2[1] { new BinaryField239Element(z3Limbs) });
		}
	}

	public override IPoint Negate6()
	{
		if (IsInfinity())
		{
			return this;
		}
		FieldElement2 x1 = GetRawX();
		if (x1.IsZero())
		{
			return GetCurve().GetInfinity();
		}
		FieldElement2 l1 = GetRawY();
		FieldElement2 z1 = GetRawZCoords()[0];
		bool z1IsOne = z1.IsOne();
		// When Z is one, the powers of Z collapse to Z itself and T to L² + L, which saves
		// multiplications.
		FieldElement2 z1Sq = (z1IsOne ? z1 : z1.Square());
		FieldElement2 t = (z1IsOne ? l1.Square().Add(l1) : l1.Add(z1).Multiply(l1));
		// A zero T gives X3 = 0, returned with the infinity-point element as L, the same special
		// form Add produces.
		if (t.IsZero())
		{
			return new CurvePointProjective(GetCurve(), t, GetCurve().GetInfinityPoint());
		}
		FieldElement2 x3 = t.Square();
		FieldElement2 z3 = (z1IsOne ? t : t.Multiply(z1Sq));
		FieldElement2 t2 = l1.Add(x1).Square();
		FieldElement2 z1Pow4 = (z1IsOne ? z1 : z1Sq.Square());
		FieldElement2 l3 = t2.Add(t).Add(z1Sq).Multiply(t2)
			.Add(z1Pow4)
			.Add(x3)
			.Add(z3);
		return new CurvePointProjective(GetCurve(), x3, l3, new FieldElement2[1] { z3 });
	}

	public override IPoint Subtract(IPoint other)
	{
		if (IsInfinity())
		{
			return other;
		}
		if (other.IsInfinity())
		{
			return Negate6();
		}
		FieldElement2 x1 = GetRawX();
		// When this point's X is zero, other is returned as is.
		if (x1.IsZero())
		{
			return other;
		}
		FieldElement2 x2 = other.GetRawX();
		FieldElement2 z2 = other.GetRawZCoords()[0];
		if (x2.IsZero() || !z2.IsOne())
		{
			return Negate6().Add(other);
		}
		FieldElement2 l1 = GetRawY();
		FieldElement2 z1 = GetRawZCoords()[0];
		FieldElement2 l2 = other.GetRawY();
		FieldElement2 x1Sq = x1.Square();
		FieldElement2 l1Sq = l1.Square();
		FieldElement2 z1Sq = z1.Square();
		FieldElement2 l1z1 = l1.Multiply(z1);
		FieldElement2 t = l1Sq.Add(l1z1);
		FieldElement2 l2Negated = l2.Negate();
		// This one-pass path needs Z2 = 1. A and B play the roles they have in Add: both zero
		// hands off to the negation of other, and B alone zero gives infinity.
		FieldElement2 a = l2Negated.Multiply(z1Sq).Add(l1Sq).MultiplyPlusProduct(t, x1Sq, z1Sq);
		FieldElement2 x2z1Sq = x2.Multiply(z1Sq);
		FieldElement2 b = x2z1Sq.Add(t).Square();
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return other.Negate6();
			}
			return GetCurve().GetInfinity();
		}
		if (a.IsZero())
		{
			return new CurvePointProjective(GetCurve(), a, GetCurve().GetInfinityPoint());
		}
		FieldElement2 x3 = a.Square().Multiply(x2z1Sq);
		FieldElement2 z3 = a.Multiply(b).Multiply(z1Sq);
		FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2Negated, z3);
		return new CurvePointProjective(GetCurve(), x3, l3, new FieldElement2[1] { z3 });
	}

	public override IPoint Normalize()
	{
		if (IsInfinity())
		{
			return this;
		}
		FieldElement2 x = GetRawX();
		if (x.IsZero())
		{
			return this;
		}
		FieldElement2 l = GetRawY();
		FieldElement2 z = GetRawZCoords()[0];
		// Keeps X and Z and replaces L with L + Z.
		return new CurvePointProjective(GetCurve(), x, l.Add(z), new FieldElement2[1] { z });
	}
}
