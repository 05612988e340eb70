/*
 * Point arithmetic on X, L and Z coordinates, where the affine y is (L + X)·X, divided by Z unless
 * Z is one, as Normalize shows. Add, Twice and Subtract build new points and branch early for
 * infinity (acdi) and for X-zero points, which skip the general formulas. In the branches where
 * the new X comes out zero, the result takes GetInfinityPoint().Twice() as its L.
 */
using System;

internal sealed class FpPoint : EcPointBase2
{
	internal FpPoint(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
	{
	}

	internal FpPoint(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
	{
	}

	protected override IPoint CreateDetached()
	{
		// Copies the values of accy() and accz() into a point with a null curve.
		return new FpPoint((Curve)null, accy(), accz());
	}

	public override FieldElement2 Normalize()
	{
		FieldElement2 x = acdc();
		FieldElement2 l = acdd();
		// For infinity or a zero X, L is returned as y unchanged.
		if (acdi() || x.IsZero())
		{
			return l;
		}
		// With Z equal to one no division happens, and y is just (L + X)·X.
		FieldElement2 y = l.Add(x).Multiply(x);
		FieldElement2 z = acde()[0];
		if (!z.IsOne())
		{
			y = y.Divide(z);
		}
		return y;
	}

	protected internal override bool HasOddY()
	{
		// Returns false when X is zero, and otherwise whether the parities of L and X differ.
		FieldElement2 x = acdc();
		if (x.IsZero())
		{
			return false;
		}
		FieldElement2 y = acdd();
		return y.IsOdd() != x.IsOdd();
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
		FieldElement2 x2 = other.acdc();
		// Swapping operands keeps x1 nonzero below; two X-zero points sum to infinity.
		if (acdc().IsZero())
		{
			if (x2.IsZero())
			{
				return accw().GetInfinity();
			}
			return other.Add((IPoint)this);
		}
		Curve curve = accw();
		FieldElement2 x1 = acdc();
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();
		FieldElement2 z2 = other.acde()[0];
		bool z1IsOne = z1.IsOne();
		FieldElement2 u2 = x2;
		FieldElement2 s2 = l2;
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
		// Equal scaled X with equal scaled L means the same point, so the point is doubled; equal
		// X with different L gives infinity.
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return Twice();
			}
			return curve.GetInfinity();
		}
		// A zero x2 is handled in affine form: this point is normalized, and the result gets Z
		// equal to one.
		if (x2.IsZero())
		{
			IPoint normalized = acdh();
			x1 = normalized.acda();
			FieldElement2 y1 = normalized.Normalize();
			FieldElement2 y2 = l2;
			FieldElement2 lambda = y1.Add(y2).Divide(x1);
			FieldElement2 affineX3 = lambda.Square().Add(lambda).Add(x1).Add(curve.GetGenerator());
			if (affineX3.IsZero())
			{
				return new FpPoint(curve, affineX3, curve.GetInfinityPoint().Twice());
			}
			FieldElement2 affineL3 = lambda.Multiply(x1.Add(affineX3)).Add(affineX3).Add(y1).Divide(affineX3).Add(affineX3);
			FieldElement2 affineZ3 = curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.cjkc);
			return new FpPoint(curve, affineX3, affineL3, new FieldElement2[1] { affineZ3 });
		}
		b = b.Square();
		FieldElement2 au1 = a.Multiply(u1);
		FieldElement2 au2 = a.Multiply(u2);
		FieldElement2 x3 = au1.Multiply(au2);
		if (x3.IsZero())
		{
			return new FpPoint(curve, x3, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 abz2 = a.Multiply(b);
		if (!z2IsOne)
		{
			abz2 = abz2.Multiply(z2);
		}
		FieldElement2 l3 = au2.Add(b).SquarePlusProduct(abz2, l1.Add(z1));
		FieldElement2 z3 = abz2;
		if (!z1IsOne)
		{
			z3 = z3.Multiply(z1);
		}
		return new FpPoint(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	public override IPoint Twice()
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
		FieldElement2 l1z1 = ((!z1IsOne) ? l1.Multiply(z1) : l1);
		FieldElement2 z1Sq = (z1IsOne ? z1 : z1.Square());
		FieldElement2 a = curve.GetGenerator();
		FieldElement2 aZ1Sq = ((!z1IsOne) ? a.Multiply(z1Sq) : a);
		// A zero t gives a double whose X is zero, so it is returned as the special point.
		FieldElement2 t = l1.Square().Add(l1z1).Add(aZ1Sq);
		if (t.IsZero())
		{
			return new FpPoint(curve, t, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = t.Square();
		FieldElement2 z3 = ((!z1IsOne) ? t.Multiply(z1Sq) : t);
		return new FpPoint(curve, x3, ((z1IsOne ? x1 : x1.Multiply(z1))).SquarePlusProduct(t, l1z1).Add(x3).Add(z3), new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// Computes twice this point plus other. Infinity for this returns other, and infinity for
	/// other returns Twice(). A zero X returns other, and an X-zero or non-unit-Z other falls back
	/// to Twice().Add(other).
	/// </summary>
	public override IPoint Subtract(IPoint other)
	{
		if (acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return Twice();
		}
		Curve curve = accw();
		if (acdc().IsZero())
		{
			return other;
		}
		FieldElement2 x2 = other.acdc();
		FieldElement2 z2 = other.acde()[0];
		if (x2.IsZero() || !z2.IsOne())
		{
			return Twice().Add(other);
		}
		FieldElement2 x1 = acdc();
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();
		FieldElement2 x1Sq = x1.Square();
		FieldElement2 l1Sq = l1.Square();
		FieldElement2 z1Sq = z1.Square();
		FieldElement2 l1z1 = l1.Multiply(z1);
		FieldElement2 t = curve.GetGenerator().Multiply(z1Sq).Add(l1Sq).Add(l1z1);
		FieldElement2 l2Plus1 = l2.Negate();
		FieldElement2 a = curve.GetGenerator().Add(l2Plus1).Multiply(z1Sq).Add(l1Sq).MultiplyPlusProduct(t, x1Sq, z1Sq);
		FieldElement2 x2z1Sq = x2.Multiply(z1Sq);
		FieldElement2 b = x2z1Sq.Add(t).Square();
		// A zero b with a zero a makes the result other doubled, and a zero b alone gives
		// infinity.
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return other.Twice();
			}
			return curve.GetInfinity();
		}
		if (a.IsZero())
		{
			return new FpPoint(curve, a, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = a.Square().Multiply(x2z1Sq);
		FieldElement2 z3 = a.Multiply(b).Multiply(z1Sq);
		FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2Plus1, z3);
		return new FpPoint(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// Negation keeps X and Z and adds Z to L; infinity and X-zero points are returned as they are.
	/// </summary>
	public override IPoint Negate11()
	{
		if (acdi())
		{
			return this;
		}
		FieldElement2 x = acdc();
		if (x.IsZero())
		{
			return this;
		}
		FieldElement2 l = acdd();
		FieldElement2 z = acde()[0];
		return new FpPoint(accw(), x, l.Add(z), new FieldElement2[1] { z });
	}
}
