/// <summary>
/// Point arithmetic in Jacobian-style coordinates, with X, Y and a single Z held as FieldElement160
/// limbs and worked on through NatMath and NatHelper routines. Add and Double check for the point
/// at infinity and the degenerate cases first, then compute the new coordinates in preallocated
/// scratch arrays, reusing several of them once their earlier values are spent. When Z equals one,
/// the multiplications that Z would scale are skipped. Each result is a new point on the same curve
/// with a one-element Z array.
/// </summary>
internal sealed class EllipticCurvePoint : EcPointBase
{
	internal EllipticCurvePoint(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal EllipticCurvePoint(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	protected override IPoint CreateEmpty()
	{
		return new EllipticCurvePoint(null, base.accy(), base.accz());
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
		// This is a reference comparison: equal points held in different objects go through the
		// general path and reach the h and r test below.
		if (this == other)
		{
			return Double();
		}
		Curve curve = accw();
		FieldElement160 x1 = (FieldElement160)acdc();
		FieldElement160 y1 = (FieldElement160)acdd();
		FieldElement160 x2 = (FieldElement160)other.acdc();
		FieldElement160 y2 = (FieldElement160)other.acdd();
		FieldElement160 z1 = (FieldElement160)acde()[0];
		FieldElement160 z2 = (FieldElement160)other.acde()[0];
		// t1 and t2 are reused later as r, hSquared and v, so the order of the steps below
		// matters.
		uint[] wide = NatHelper.bnpg();
		uint[] t1 = NatHelper.bnpf();
		uint[] t2 = NatHelper.bnpf();
		uint[] t3 = NatHelper.bnpf();
		uint[] s2;
		uint[] u2;
		// Going by the operations as named, this computes U2 = X2·Z1² and S2 = Y2·Z1³, and takes
		// X2 and Y2 directly when Z1 is one; the next block does the same for U1 and S1 with Z2.
		if (z1.IsOne())
		{
			u2 = x2.limbs;
			s2 = y2.limbs;
		}
		else
		{
			s2 = t2;
			NatMath.Square(z1.limbs, s2);
			u2 = t1;
			NatMath.Multiply(s2, x2.limbs, u2);
			NatMath.Multiply(s2, z1.limbs, s2);
			NatMath.Multiply(s2, y2.limbs, s2);
		}
		uint[] u1;
		uint[] s1;
		if (z2.IsOne())
		{
			u1 = x1.limbs;
			s1 = y1.limbs;
		}
		else
		{
			s1 = t3;
			NatMath.Square(z2.limbs, s1);
			u1 = wide;
			NatMath.Multiply(s1, x1.limbs, u1);
			NatMath.Multiply(s1, z2.limbs, s1);
			NatMath.Multiply(s1, y1.limbs, s1);
		}
		uint[] h = NatHelper.bnpf();
		NatMath.SubtractRaw(u1, u2, h);
		uint[] r = t1;
		NatMath.SubtractRaw(s1, s2, r);
		// Equal U values mean equal x: with equal S the points coincide and are doubled, and
		// otherwise they are opposite and their sum is infinity.
		if (NatHelper.bnpg(h))
		{
			if (NatHelper.bnpg(r))
			{
				return Double();
			}
			return curve.GetInfinity();
		}
		uint[] hSquared = t2;
		NatMath.Square(h, hSquared);
		uint[] g = NatHelper.bnpf();
		NatMath.Multiply(hSquared, h, g);
		uint[] v = t2;
		NatMath.Multiply(hSquared, u1, v);
		NatMath.NegateIfOdd(g, g);
		NatHelper.bnph(s1, g, wide);
		NatMath.ReduceCarry(NatHelper.bnpg(v, v, g), g);
		FieldElement160 x3 = new FieldElement160(t3);
		NatMath.Square(r, x3.limbs);
		NatMath.SubtractRaw(x3.limbs, g, x3.limbs);
		FieldElement160 y3 = new FieldElement160(g);
		NatMath.SubtractRaw(v, x3.limbs, y3.limbs);
		NatMath.MultiplyChecked(y3.limbs, r, wide);
		NatMath.ReduceWide(wide, y3.limbs);
		FieldElement160 z3 = new FieldElement160(h);
		// Z3 is H times Z1 times Z2, and each factor equal to one is left out.
		if (!z1.IsOne())
		{
			NatMath.Multiply(z3.limbs, z1.limbs, z3.limbs);
		}
		if (!z2.IsOne())
		{
			NatMath.Multiply(z3.limbs, z2.limbs, z3.limbs);
		}
		return new EllipticCurvePoint(curve, x3, y3, new FieldElement2[1] { z3 });
	}

	public override IPoint Double()
	{
		if (acdi())
		{
			return this;
		}
		Curve curve = accw();
		FieldElement160 y1 = (FieldElement160)acdd();
		// A point with y equal to zero doubles to infinity.
		if (y1.IsZero())
		{
			return curve.GetInfinity();
		}
		FieldElement160 x1 = (FieldElement160)acdc();
		FieldElement160 z1 = (FieldElement160)acde()[0];
		uint[] t1 = NatHelper.bnpf();
		uint[] t2 = NatHelper.bnpf();
		uint[] ySquared = NatHelper.bnpf();
		NatMath.Square(y1.limbs, ySquared);
		uint[] yFourth = NatHelper.bnpf();
		NatMath.Square(ySquared, yFourth);
		// When Z1 is one, its limbs serve as Z1² directly and are only read, never written.
		uint[] zSquared = z1.IsOne() ? z1.limbs : t2;
		if (!z1.IsOne())
		{
			NatMath.Square(z1.limbs, zSquared);
		}
		// The slope term is built from (X1 - Z1²) times (X1 + Z1²).
		NatMath.SubtractRaw(x1.limbs, zSquared, t1);
		uint[] m = t2;
		NatMath.Add(x1.limbs, zSquared, m);
		NatMath.Multiply(m, t1, m);
		NatMath.ReduceCarry(NatHelper.bnpg(m, m, m), m);
		uint[] s = ySquared;
		NatMath.Multiply(ySquared, x1.limbs, s);
		NatMath.ReduceCarry(BinaryArrayEncoder.avrq(5, s, 2, 0u), s);
		NatMath.ReduceCarry(BinaryArrayEncoder.avrn(5, yFourth, 3, 0u, t1), t1);
		FieldElement160 x3 = new FieldElement160(yFourth);
		NatMath.Square(m, x3.limbs);
		NatMath.SubtractRaw(x3.limbs, s, x3.limbs);
		NatMath.SubtractRaw(x3.limbs, s, x3.limbs);
		FieldElement160 y3 = new FieldElement160(s);
		NatMath.SubtractRaw(s, x3.limbs, y3.limbs);
		NatMath.Multiply(y3.limbs, m, y3.limbs);
		NatMath.SubtractRaw(y3.limbs, t1, y3.limbs);
		FieldElement160 z3 = new FieldElement160(m);
		NatMath.Reduce(y1.limbs, z3.limbs);
		if (!z1.IsOne())
		{
			NatMath.Multiply(z3.limbs, z1.limbs, z3.limbs);
		}
		return new EllipticCurvePoint(curve, x3, y3, new FieldElement2[1] { z3 });
	}

	public override IPoint Subtract(IPoint other)
	{
		if (this == other)
		{
			return Negate();
		}
		if (acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return Double();
		}
		if (acdd().IsZero())
		{
			return other;
		}
		return Double().Add(other);
	}

	public override IPoint Negate()
	{
		if (acdi() || acdd().IsZero())
		{
			return this;
		}
		return Double().Add(this);
	}

	public override IPoint Copy()
	{
		if (acdi())
		{
			return this;
		}
		return new EllipticCurvePoint(accw(), acdc(), acdd().Invert(), acde());
	}
}
