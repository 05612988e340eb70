/*
 * Implements point arithmetic on coordinates X, a second value L and one Z. Add, Twice and
 * Subtract work from the raw values and return new points that carry a Z, so results need not be
 * normalized between steps. Add normalizes through acdh() only when the other point's X is zero.
 * acdi() acts as the identity test, and an X of zero is a case of its own in each arithmetic
 * method.
 */
using Org.BouncyCastle.Math;

internal sealed class F2mPoint : EcPointBase2
{
	internal F2mPoint(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal F2mPoint(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	protected override IPoint Detach()
	{
		return new F2mPoint(null, accy(), accz());
	}

	/// <summary>
	/// Returns (L + X)·X, divided by Z unless Z is one. When acdi() holds or X is zero, it returns
	/// L unchanged.
	/// </summary>
	public override FieldElement2 AffineXCoord()
	{
		FieldElement2 x = acdc();
		FieldElement2 l = acdd();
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

	/// <summary>
	/// False when X is zero; otherwise true when the odd flags of L and X differ.
	/// </summary>
	protected internal override bool IsYTildeSet()
	{
		FieldElement2 x = acdc();
		if (x.IsZero())
		{
			return false;
		}
		FieldElement2 l = acdd();
		return l.IsOdd() != x.IsOdd();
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
		// When this point's X is zero, two zero Xs give the identity. Otherwise the operands swap,
		// so the zero-X branch below handles the case.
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
		// Cross-multiplying by the other point's Z puts both points over the same denominator
		// before a and b are formed.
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
		// When b and a are both zero the point is doubled; when b alone is zero the result is the
		// identity.
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return Twice();
			}
			return curve.GetInfinity();
		}
		// Here only the other point has a zero X. This point is normalized through acdh(), the sum
		// is formed with division, and the result gets a Z built from BigInteger.cjkc.
		if (x2.IsZero())
		{
			IPoint normalized = acdh();
			FieldElement2 normalizedX = normalized.acda();
			FieldElement2 normalizedY = normalized.AffineXCoord();
			FieldElement2 slope = normalizedY.Add(l2).Divide(normalizedX);
			FieldElement2 sumX = slope.Square().Add(slope).Add(normalizedX).Add(curve.GetGenerator());
			if (sumX.IsZero())
			{
				return new F2mPoint(curve, sumX, curve.GetInfinityPoint().Twice());
			}
			FieldElement2 sumL = slope.Multiply(normalizedX.Add(sumX)).Add(sumX)
				.Add(normalizedY)
				.Divide(sumX)
				.Add(sumX);
			FieldElement2 sumZ = curve.CreatePoint(BigInteger.cjkc);
			return new F2mPoint(curve, sumX, sumL, new FieldElement2[1] { sumZ });
		}
		b = b.Square();
		FieldElement2 au1 = a.Multiply(u1);
		FieldElement2 au2 = a.Multiply(u2);
		FieldElement2 x3 = au1.Multiply(au2);
		if (x3.IsZero())
		{
			return new F2mPoint(curve, x3, curve.GetInfinityPoint().Twice());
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
		return new F2mPoint(curve, x3, l3, new FieldElement2[1] { z3 });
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
		// Z squared is computed only when Z isn't one, which saves field operations on normalized
		// input.
		FieldElement2 z1Sq = (z1IsOne ? z1 : z1.Square());
		FieldElement2 a = curve.GetGenerator();
		FieldElement2 aZ1Sq = (z1IsOne ? a : a.Multiply(z1Sq));
		// t is L² + L·Z + g·Z², with g the value from curve.GetGenerator(). The new X is t² and
		// the new Z is t·Z².
		FieldElement2 t = l1.Square().Add(l1z1).Add(aZ1Sq);
		if (t.IsZero())
		{
			return new F2mPoint(curve, t, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = t.Square();
		FieldElement2 z3 = (z1IsOne ? t : t.Multiply(z1Sq));
		FieldElement2 l3 = (z1IsOne ? x1 : x1.Multiply(z1)).SquarePlusProduct(t, l1z1).Add(x3).Add(z3);
		return new F2mPoint(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// Each early return matches what Twice().Add(other) gives in that case. The combined formula
	/// below runs only when other has a nonzero X and a Z of one; otherwise the method falls back
	/// to that pair of calls.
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
		FieldElement2 x1 = acdc();
		if (x1.IsZero())
		{
			return other;
		}
		FieldElement2 x2 = other.acdc();
		FieldElement2 z2 = other.acde()[0];
		if (x2.IsZero() || !z2.IsOne())
		{
			return Twice().Add(other);
		}
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();
		FieldElement2 x1Sq = x1.Square();
		FieldElement2 l1Sq = l1.Square();
		FieldElement2 z1Sq = z1.Square();
		FieldElement2 l1z1 = l1.Multiply(z1);
		FieldElement2 t = curve.GetGenerator().Multiply(z1Sq).Add(l1Sq).Add(l1z1);
		FieldElement2 l2Negated = l2.Negate();
		FieldElement2 a = curve.GetGenerator().Add(l2Negated).Multiply(z1Sq)
			.Add(l1Sq)
			.MultiplyPlusProduct(t, x1Sq, z1Sq);
		FieldElement2 x2z1Sq = x2.Multiply(z1Sq);
		FieldElement2 b = x2z1Sq.Add(t).Square();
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
			return new F2mPoint(curve, a, curve.GetInfinityPoint().Twice());
		}
		FieldElement2 x3 = a.Square().Multiply(x2z1Sq);
		FieldElement2 z3 = a.Multiply(b).Multiply(z1Sq);
		FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2Negated, z3);
		return new F2mPoint(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// Keeps X and Z and replaces L with L + Z; identity and zero-X points are returned as they
	/// are.
	/// </summary>
	public override IPoint Negate15()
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
		return new F2mPoint(accw(), x, l.Add(z), new FieldElement2[1] { z });
	}
}
