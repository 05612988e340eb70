/// <summary>
/// Holds a curve point as x, a second coordinate l and one z value, and does point arithmetic on
/// FieldElement2 values. Add, Double and AddAndDouble first handle the point at infinity and points
/// with zero x, then do field work and return new points with a one-element z array. Add puts both
/// points over a shared denominator by multiplying each side's x and l by the other side's z. It
/// then sends equal points to Double and opposite points to the curve's infinity. Twice derives a y
/// value from x, l and z, and Add uses it on the point from acdh() when the other point's x is
/// zero.
/// </summary>
internal sealed class CurvePoint7 : EcPointBase2
{
	internal CurvePoint7(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal CurvePoint7(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	protected override IPoint CreateNew()
	{
		return new CurvePoint7(null, accy(), accz());
	}

	public override FieldElement2 Twice()
	{
		FieldElement2 x = acdc();
		FieldElement2 l = acdd();
		// At infinity or with zero x, l is returned unchanged; otherwise y is (l + x)·x, and the
		// division by z is skipped when z is one.
		if (acdi() || x.IsZero())
		{
			return l;
		}
		FieldElement2 y = l.Add(x).Multiply(x);
		FieldElement2 z = acde()[0];
		if (!z.IsOne())
		{
			y = y.Divide(z);
		}
		return y;
	}

	protected internal override bool HasDistinctY()
	{
		FieldElement2 x = acdc();
		if (x.IsZero())
		{
			return false;
		}
		// True when the parities of l and x differ; a point with zero x always gives false.
		return !(acdd().IsOdd() == x.IsOdd());
	}

	public override IPoint Add(IPoint other)
	{
		if (acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return this;
		}
		Curve curve = accw();
		FieldElement2 x1 = acdc();
		FieldElement2 x2 = other.acdc();
		// When this x is zero, the operands are swapped so the zero x arrives as x2 and takes the
		// x2-zero branch below; two zero-x points sum to infinity.
		if (x1.IsZero())
		{
			if (x2.IsZero())
			{
				return curve.GetInfinity();
			}
			return other.Add(this);
		}
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();
		FieldElement2 z2 = other.acde()[0];
		bool z1IsOne = z1.IsOne();
		FieldElement2 u2 = x2;
		FieldElement2 s2 = l2;
		// Multiplying by the opposite z lets u1 with u2 and s1 with s2 be compared directly; a z
		// of one skips the multiply.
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
		// Equal x with equal l means the same point, so Double is used; equal x with different l
		// means inverse points, which sum to infinity.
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
		// With the other x zero, the sum is worked in affine form from acdh()'s x and its Twice
		// value, and z3 comes from curve.CreatePoint.
		if (x2.IsZero())
		{
			IPoint normalized = acdh();
			x1 = normalized.acda();
			FieldElement2 y1 = normalized.Twice();
			FieldElement2 lambda = y1.Add(l2).Divide(x1);
			x3 = lambda.Square().Add(lambda).Add(x1).Negate();
			// A zero x3 is returned with the infinity point's Twice value, the same pattern used
			// in Double and AddAndDouble.
			if (x3.IsZero())
			{
				return new CurvePoint7(curve, x3, curve.GetInfinityPoint().Twice());
			}
			l3 = lambda.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
			z3 = curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.cjkc);
		}
		else
		{
			// General case: the new z is a·b² times each input z that is not one.
			b = b.Square();
			FieldElement2 au1 = a.Multiply(u1);
			FieldElement2 au2 = a.Multiply(u2);
			x3 = au1.Multiply(au2);
			if (x3.IsZero())
			{
				return new CurvePoint7(curve, x3, curve.GetInfinityPoint().Twice());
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
		return new CurvePoint7(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	public override IPoint Double()
	{
		if (acdi())
		{
			return this;
		}
		Curve curve = accw();
		FieldElement2 x1 = acdc();
		if (x1.IsZero())
		{
			return curve.GetInfinity();
		}
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		bool z1IsOne = z1.IsOne();
		FieldElement2 l1z1 = z1IsOne ? l1 : l1.Multiply(z1);
		FieldElement2 z1Squared = z1IsOne ? z1 : z1.Square();
		// t is l² + l·z + z², with the z factors dropped when z is one; the new z is t·z², or just
		// t.
		FieldElement2 t = l1.Square().Add(l1z1).Add(z1Squared);
		if (t.IsZero())
		{
			return new CurvePoint7(curve, t, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = t.Square();
		FieldElement2 z3 = z1IsOne ? t : t.Multiply(z1Squared);
		FieldElement2 x1z1 = (z1IsOne ? x1 : x1.Multiply(z1));
		FieldElement2 l3 = x1z1.SquarePlusProduct(t, l1z1).Add(x3).Add(z3);
		return new CurvePoint7(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	public override IPoint AddAndDouble(IPoint other)
	{
		if (acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return Double();
		}
		Curve curve = accw();
		FieldElement2 x1 = acdc();
		if (x1.IsZero())
		{
			return other;
		}
		FieldElement2 x2 = other.acdc();
		FieldElement2 z2 = other.acde()[0];
		// The fast path needs other to have nonzero x and z one; otherwise the code doubles and
		// then adds, so the result is always this point doubled plus other.
		if (x2.IsZero() || !z2.IsOne())
		{
			return Double().Add(other);
		}
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();
		FieldElement2 x1Squared = x1.Square();
		FieldElement2 l1Squared = l1.Square();
		FieldElement2 z1Squared = z1.Square();
		FieldElement2 l1z1 = l1.Multiply(z1);
		FieldElement2 t = z1Squared.Add(l1Squared).Add(l1z1);
		FieldElement2 a = l2.Multiply(z1Squared).Add(l1Squared).MultiplyPlusProduct(t, x1Squared, z1Squared);
		FieldElement2 x2z1Squared = x2.Multiply(z1Squared);
		FieldElement2 b = x2z1Squared.Add(t).Square();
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
			return new CurvePoint7(curve, a, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = a.Square().Multiply(x2z1Squared);
		FieldElement2 z3 = a.Multiply(b).Multiply(z1Squared);
		FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2.Negate(), z3);
		return new CurvePoint7(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	public override IPoint Negate10()
	{
		if (acdi())
		{
			return this;
		}
		// Zero-x points are their own negation; otherwise x and z are kept and l becomes l + z.
		FieldElement2 x = acdc();
		if (x.IsZero())
		{
			return this;
		}
		FieldElement2 l = acdd();
		FieldElement2 z = acde()[0];
		return new CurvePoint7(accw(), x, l.Add(z), new FieldElement2[1] { z });
	}
}
