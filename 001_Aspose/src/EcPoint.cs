/*
 * Implements point arithmetic on a curve over a binary field in lambda-projective form: the raw Y
 * slot holds lambda rather than y, alongside a single Z coordinate. Add, Double, Subtract and
 * Negate8 return new points with fresh X, lambda and Z, and they skip multiplications when a Z
 * equals one. AffineX and HasOddY read values back from the stored lambda. Points with zero X get
 * separate handling, because for them the raw Y slot holds y itself, as AffineX shows.
 */
using Org.BouncyCastle.Math;

internal sealed class EcPoint : EcPointBase2
{
	internal EcPoint(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
	{
	}

	internal EcPoint(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
	{
	}

	protected override IPoint NewInstance()
	{
		return new EcPoint(null, GetAffineXCoord(), GetAffineYCoord());
	}

	public override FieldElement2 AffineX
	{
		get
		{
			// Recovers y from lambda as (lambda + X) times X, divided by Z when Z is not one.
			FieldElement2 x = GetRawXCoord();
			FieldElement2 lambda = GetRawYCoord();
			if (IsInfinity() || x.IsZero())
			{
				return lambda;
			}
			FieldElement2 y = lambda.Add(x).Multiply(x);
			FieldElement2 z = GetRawZCoords()[0];
			if (!z.IsOne())
			{
				y = y.Divide(z);
			}
			return y;
		}
	}

	protected internal override bool HasOddY
	{
		get
		{
			FieldElement2 x = GetRawXCoord();
			// A zero X reports false; otherwise the result compares the oddness of raw Y and raw
			// X.
			if (x.IsZero())
			{
				return false;
			}
			return GetRawYCoord().IsOdd() != x.IsOdd();
		}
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
		FieldElement2 x1 = GetRawXCoord();
		FieldElement2 x2 = other.GetRawXCoord();
		// With only this X zero, the work passes to other.Add(this), so the x2-zero branch below
		// sees this side with a nonzero X.
		if (x1.IsZero())
		{
			if (x2.IsZero())
			{
				return curve.GetInfinity();
			}
			return other.Add(this);
		}
		FieldElement2 l1 = GetRawYCoord();
		FieldElement2 z1 = GetRawZCoords()[0];
		FieldElement2 l2 = other.GetRawYCoord();
		FieldElement2 z2 = other.GetRawZCoords()[0];
		bool z1IsOne = z1.IsOne();
		FieldElement2 u2 = x2;
		FieldElement2 s2 = l2;
		// Cross-multiplying by the other point's Z puts both on a common denominator; in
		// characteristic two Add also subtracts, so a or b is zero exactly when the lambdas or the
		// Xs agree.
		if (!z1IsOne)
		{
			u2 = u2.Multiply(z1);
			s2 = s2.Multiply(z1);
		}
		bool z2IsOne = z2.IsOne();
		FieldElement2 u1 = x1;
		FieldElement2 s1 = l1;
		if (!z2IsOne)
		{
			u1 = u1.Multiply(z2);
			s1 = s1.Multiply(z2);
		}
		FieldElement2 a = s1.Add(s2);
		FieldElement2 b = u1.Add(u2);
		// Equal X and equal lambda mean the same point, so the result is its double; equal X alone
		// means the points are negatives and sum to infinity.
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return Double();
			}
			return curve.GetInfinity();
		}
		FieldElement2 x3;
		FieldElement2 l3;
		FieldElement2 z3;
		if (x2.IsZero())
		{
			// With other's X zero, this point is normalized and affine formulas apply, then Z is
			// set to the element built from one.
			IPoint normalized = Normalize();
			x1 = normalized.GetXCoord();
			FieldElement2 y1 = normalized.AffineX;
			FieldElement2 lambda = y1.Add(l2).Divide(x1);
			x3 = lambda.Square().Add(lambda).Add(x1).Add(curve.GetGenerator());
			if (x3.IsZero())
			{
				return new EcPoint(curve, x3, curve.GetInfinityPoint().Twice());
			}
			l3 = lambda.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
			z3 = curve.CreatePoint(BigInteger.One);
		}
		else
		{
			b = b.Square();
			FieldElement2 au1 = a.Multiply(u1);
			FieldElement2 au2 = a.Multiply(u2);
			x3 = au1.Multiply(au2);
			if (x3.IsZero())
			{
				return new EcPoint(curve, x3, curve.GetInfinityPoint().Twice());
			}
			FieldElement2 abz2 = a.Multiply(b);
			if (!z2IsOne)
			{
				abz2 = abz2.Multiply(z2);
			}
			l3 = au2.Add(b).SquarePlusProduct(abz2, l1.Add(z1));
			z3 = abz2;
			if (!z1IsOne)
			{
				z3 = z3.Multiply(z1);
			}
		}
		return new EcPoint(curve, x3, l3, new FieldElement2[] { z3 });
	}

	public override IPoint Double()
	{
		if (IsInfinity())
		{
			return this;
		}
		Curve curve = GetCurve();
		FieldElement2 x1 = GetRawXCoord();
		if (x1.IsZero())
		{
			return curve.GetInfinity();
		}
		FieldElement2 l1 = GetRawYCoord();
		FieldElement2 z1 = GetRawZCoords()[0];
		bool z1IsOne = z1.IsOne();
		FieldElement2 l1z1 = z1IsOne ? l1 : l1.Multiply(z1);
		FieldElement2 z1Sq = z1IsOne ? z1 : z1.Square();
		FieldElement2 a = curve.GetGenerator();
		FieldElement2 aZ1Sq = z1IsOne ? a : a.Multiply(z1Sq);
		// T is lambda squared plus lambda times Z plus GetGenerator times Z squared; the new X is
		// T squared and the new Z is T times Z squared.
		FieldElement2 t = l1.Square().Add(l1z1).Add(aZ1Sq);
		if (t.IsZero())
		{
			return new EcPoint(curve, t, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = t.Square();
		FieldElement2 z3 = z1IsOne ? t : t.Multiply(z1Sq);
		FieldElement2 l3 = (z1IsOne ? x1 : x1.Multiply(z1)).SquarePlusProduct(t, l1z1).Add(x3).Add(z3);
		return new EcPoint(curve, x3, l3, new FieldElement2[] { z3 });
	}

	/// <summary>
	/// Every early exit matches Double().Add(other). The direct formula needs other's X nonzero and
	/// its Z equal to one; otherwise the method falls back to that call.
	/// </summary>
	public override IPoint Subtract(IPoint other)
	{
		if (IsInfinity())
		{
			return other;
		}
		if (other.IsInfinity())
		{
			return Double();
		}
		Curve curve = GetCurve();
		FieldElement2 x1 = GetRawXCoord();
		if (x1.IsZero())
		{
			return other;
		}
		FieldElement2 x2 = other.GetRawXCoord();
		FieldElement2 z2 = other.GetRawZCoords()[0];
		if (x2.IsZero() || !z2.IsOne())
		{
			return Double().Add(other);
		}
		FieldElement2 l1 = GetRawYCoord();
		FieldElement2 z1 = GetRawZCoords()[0];
		FieldElement2 l2 = other.GetRawYCoord();
		FieldElement2 x1Sq = x1.Square();
		FieldElement2 l1Sq = l1.Square();
		FieldElement2 z1Sq = z1.Square();
		FieldElement2 l1z1 = l1.Multiply(z1);
		FieldElement2 t = curve.GetGenerator().Multiply(z1Sq).Add(l1Sq).Add(l1z1);
		FieldElement2 l2Adjusted = l2.Negate();
		FieldElement2 a = curve.GetGenerator().Add(l2Adjusted).Multiply(z1Sq).Add(l1Sq).MultiplyPlusProduct(t, x1Sq, z1Sq);
		FieldElement2 x2z1Sq = x2.Multiply(z1Sq);
		FieldElement2 b = x2z1Sq.Add(t).Square();
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return other.Double();
			}
			return curve.GetInfinity();
		}
		if (a.IsZero())
		{
			return new EcPoint(curve, a, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = a.Square().Multiply(x2z1Sq);
		FieldElement2 z3 = a.Multiply(b).Multiply(z1Sq);
		FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2Adjusted, z3);
		return new EcPoint(curve, x3, l3, new FieldElement2[] { z3 });
	}

	public override IPoint Negate8()
	{
		if (IsInfinity())
		{
			return this;
		}
		FieldElement2 x = GetRawXCoord();
		if (x.IsZero())
		{
			return this;
		}
		FieldElement2 lambda = GetRawYCoord();
		FieldElement2 z = GetRawZCoords()[0];
		// Negation keeps X and Z and adds Z to lambda; a zero-X point is its own negative.
		return new EcPoint(GetCurve(), x, lambda.Add(z), new FieldElement2[] { z });
	}
}
