/// <summary>
/// Performs elliptic-curve group operations on points stored as an x coordinate, a second
/// coordinate from acdd() and one z coordinate from acde()[0]. Add, Double, Subtract and Negate4
/// first handle the acdi() case and points whose x satisfies maw(). They then run the general
/// formulas and wrap the results in new ProjectivePoint2 instances. Whenever a z coordinate
/// satisfies max(), the multiplications by it are skipped. ComputeY derives a y value from the
/// stored coordinates.
/// </summary>
internal sealed class ProjectivePoint2 : EcPointBase2
{
	internal ProjectivePoint2(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
	{
	}

	internal ProjectivePoint2(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
	{
	}

	protected override IPoint CreateCopy()
	{
		// The copy gets a null curve and only the values from accy() and accz(), with no z array.
		return new ProjectivePoint2(null, accy(), accz());
	}

	public override FieldElement2 ComputeY()
	{
		FieldElement2 x = acdc();
		FieldElement2 lambda = acdd();
		if (acdi() || x.maw())
		{
			return lambda;
		}
		FieldElement2 y = lambda.maz(x).mbb(x);
		FieldElement2 z = acde()[0];
		if (!z.max())
		{
			y = y.mbe(z);
		}
		return y;
	}

	protected internal override bool IsNegated()
	{
		FieldElement2 x = acdc();
		if (x.maw())
		{
			return false;
		}
		return acdd().may() != x.may();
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
		// When this x satisfies maw(), the operands are swapped so the case lands in the x2.maw()
		// branch below; if both satisfy it, the curve's oqq() point is returned.
		if (x1.maw())
		{
			if (x2.maw())
			{
				return curve.oqq();
			}
			return other.Add(this);
		}

		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();
		FieldElement2 z2 = other.acde()[0];

		bool z1IsOne = z1.max();
		FieldElement2 u2 = x2;
		FieldElement2 s2 = l2;
		if (!z1IsOne)
		{
			u2 = u2.mbb(z1);
			s2 = s2.mbb(z1);
		}

		bool z2IsOne = z2.max();
		FieldElement2 u1 = x1;
		FieldElement2 s1 = l1;
		if (!z2IsOne)
		{
			u1 = u1.mbb(z2);
			s1 = s1.mbb(z2);
		}

		// a and b compare the operands after each is scaled by the other's z. b.maw() together
		// with a.maw() redirects to Double(); b.maw() alone yields oqq().
		FieldElement2 a = s1.maz(s2);
		FieldElement2 b = u1.maz(u2);
		if (b.maw())
		{
			if (a.maw())
			{
				return Double();
			}
			return curve.oqq();
		}

		FieldElement2 x3, l3, z3;
		// This branch uses the acdh() form of this point, so its z is not needed, and builds z3
		// from curve.lfd with the constant cjkc.
		if (x2.maw())
		{
			IPoint normalized = acdh();
			x1 = normalized.acda();
			FieldElement2 y1 = normalized.ComputeY();
			FieldElement2 slope = y1.maz(l2).mbe(x1);
			x3 = slope.mbg().maz(slope).maz(x1).maz(curve.siw());
			if (x3.maw())
			{
				return new ProjectivePoint2(curve, x3, curve.six().mbi());
			}
			l3 = slope.mbb(x1.maz(x3)).maz(x3).maz(y1).mbe(x3).maz(x3);
			z3 = curve.lfd(Org.BouncyCastle.Math.BigInteger.cjkc);
		}
		else
		{
			b = b.mbg();
			FieldElement2 au1 = a.mbb(u1);
			FieldElement2 au2 = a.mbb(u2);
			x3 = au1.mbb(au2);
			// An x3 satisfying maw() gets the fixed second coordinate curve.six().mbi() and no z
			// array.
			if (x3.maw())
			{
				return new ProjectivePoint2(curve, x3, curve.six().mbi());
			}
			FieldElement2 abz2 = a.mbb(b);
			if (!z2IsOne)
			{
				abz2 = abz2.mbb(z2);
			}
			l3 = au2.maz(b).mba(abz2, l1.maz(z1));
			z3 = abz2;
			if (!z1IsOne)
			{
				z3 = z3.mbb(z1);
			}
		}
		return new ProjectivePoint2(curve, x3, l3, new FieldElement2[] { z3 });
	}

	public override IPoint Double()
	{
		if (acdi())
		{
			return this;
		}
		Curve curve = accw();
		FieldElement2 x1 = acdc();
		if (x1.maw())
		{
			return curve.oqq();
		}
		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		bool z1IsOne = z1.max();
		FieldElement2 l1z1 = z1IsOne ? l1 : l1.mbb(z1);
		FieldElement2 z1Sq = z1IsOne ? z1 : z1.mbg();
		FieldElement2 a = curve.siw();
		FieldElement2 aZ1Sq = z1IsOne ? a : a.mbb(z1Sq);
		FieldElement2 t = l1.mbg().maz(l1z1).maz(aZ1Sq);
		if (t.maw())
		{
			return new ProjectivePoint2(curve, t, curve.six().mbi());
		}
		FieldElement2 x3 = t.mbg();
		FieldElement2 z3 = z1IsOne ? t : t.mbb(z1Sq);
		FieldElement2 x1z1 = z1IsOne ? x1 : x1.mbb(z1);
		FieldElement2 l3 = x1z1.mba(t, l1z1).maz(x3).maz(z3);
		return new ProjectivePoint2(curve, x3, l3, new FieldElement2[] { z3 });
	}

	public override IPoint Subtract(IPoint other)
	{
		if (acdi())
		{
			return other;
		}
		// With other satisfying acdi(), the result is this point doubled, the same as the fallback
		// Double().Add(other) gives.
		if (other.acdi())
		{
			return Double();
		}
		Curve curve = accw();
		FieldElement2 x1 = acdc();
		if (x1.maw())
		{
			return other;
		}
		FieldElement2 x2 = other.acdc();
		FieldElement2 z2 = other.acde()[0];
		// The shortcut formulas below need other's z to satisfy max() and its x not to satisfy
		// maw(); otherwise the result is Double().Add(other).
		if (x2.maw() || !z2.max())
		{
			return Double().Add(other);
		}

		FieldElement2 l1 = acdd();
		FieldElement2 z1 = acde()[0];
		FieldElement2 l2 = other.acdd();

		FieldElement2 x1Sq = x1.mbg();
		FieldElement2 l1Sq = l1.mbg();
		FieldElement2 z1Sq = z1.mbg();
		FieldElement2 l1z1 = l1.mbb(z1);
		FieldElement2 t = curve.siw().mbb(z1Sq).maz(l1Sq).maz(l1z1);
		FieldElement2 l2Plus1 = l2.mbd();
		FieldElement2 a = curve.siw().maz(l2Plus1).mbb(z1Sq).maz(l1Sq).mba(t, x1Sq, z1Sq);
		FieldElement2 x2z1Sq = x2.mbb(z1Sq);
		FieldElement2 b = x2z1Sq.maz(t).mbg();
		if (b.maw())
		{
			if (a.maw())
			{
				return other.Double();
			}
			return curve.oqq();
		}
		if (a.maw())
		{
			return new ProjectivePoint2(curve, a, curve.six().mbi());
		}
		FieldElement2 x3 = a.mbg().mbb(x2z1Sq);
		FieldElement2 z3 = a.mbb(b).mbb(z1Sq);
		FieldElement2 l3 = a.maz(b).mbg().mba(t, l2Plus1, z3);
		return new ProjectivePoint2(curve, x3, l3, new FieldElement2[] { z3 });
	}

	public override IPoint Negate4()
	{
		if (acdi())
		{
			return this;
		}
		FieldElement2 x = acdc();
		if (x.maw())
		{
			return this;
		}
		FieldElement2 l = acdd();
		FieldElement2 z = acde()[0];
		// Negation keeps x and z and replaces the second coordinate with l.maz(z).
		return new ProjectivePoint2(accw(), x, l.maz(z), new FieldElement2[] { z });
	}
}
