/*
 * Implements arithmetic for a curve point whose coordinates are FieldValue word arrays plus a Z
 * array. Add and Double do the real work on fresh scratch arrays from ArrayUtil2.bajz. Those
 * arrays then become the storage of the returned point's coordinates, so every call allocates new
 * ones. DoubleAndAdd and Triple are built from Double followed by Add, and Negate rebuilds the
 * point with a changed Y.
 */
using System;

internal sealed class BinaryCurvePoint2 : EcPointBase
{
	internal BinaryCurvePoint2(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
	{
	}

	internal BinaryCurvePoint2(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
	{
	}

	protected override IPoint CreateEmpty()
	{
		return new BinaryCurvePoint2(null, accy(), accz());
	}

	public override IPoint Add(IPoint other)
	{
		// Early exits run before any arithmetic: an operand whose acdi() holds yields the other
		// operand, and an other equal to this under == is sent to Double.
		if (acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return this;
		}
		if (this == other)
		{
			return Double();
		}
		Curve curve = accw();
		FieldValue x1 = (FieldValue)acdc();
		FieldValue y1 = (FieldValue)acdd();
		FieldValue x2 = (FieldValue)other.acdc();
		FieldValue y2 = (FieldValue)other.acdd();
		FieldValue z1 = (FieldValue)acde()[0];
		FieldValue z2 = (FieldValue)other.acde()[0];
		uint[] product = ArrayUtil2.baka();
		uint[] temp1 = ArrayUtil2.bajz();
		uint[] temp2 = ArrayUtil2.bajz();
		uint[] temp3 = ArrayUtil2.bajz();
		// When a Z passes max(), the other operand's X and Y are used as they are and the three
		// multiplications that scale them are skipped; the same flag later skips multiplying Z3 by
		// that Z.
		bool z1IsOne = z1.max();
		uint[] u2;
		uint[] s2;
		if (z1IsOne)
		{
			u2 = x2.bjgy;
			s2 = y2.bjgy;
		}
		else
		{
			s2 = temp2;
			BinaryFieldOps.xqz(z1.bjgy, s2);
			u2 = temp1;
			BinaryFieldOps.xqw(s2, x2.bjgy, u2);
			BinaryFieldOps.xqw(s2, z1.bjgy, s2);
			BinaryFieldOps.xqw(s2, y2.bjgy, s2);
		}
		bool z2IsOne = z2.max();
		uint[] u1;
		uint[] s1;
		if (z2IsOne)
		{
			u1 = x1.bjgy;
			s1 = y1.bjgy;
		}
		else
		{
			s1 = temp3;
			BinaryFieldOps.xqz(z2.bjgy, s1);
			u1 = product;
			BinaryFieldOps.xqw(s1, x1.bjgy, u1);
			BinaryFieldOps.xqw(s1, z2.bjgy, s1);
			BinaryFieldOps.xqw(s1, y1.bjgy, s1);
		}
		uint[] h = ArrayUtil2.bajz();
		BinaryFieldOps.xqy(u1, u2, h);
		// r reuses temp1, which held u2. This only works because h has already consumed u2 on the
		// line before, so moving these steps would overwrite an input still in use.
		uint[] r = temp1;
		BinaryFieldOps.xqy(s1, s2, r);
		// When baka(h) holds, baka(r) decides between doubling and returning curve.oqq().
		if (ArrayUtil2.baka(h))
		{
			if (ArrayUtil2.baka(r))
			{
				return Double();
			}
			return curve.oqq();
		}
		uint[] hSquared = temp2;
		BinaryFieldOps.xqz(h, hSquared);
		uint[] hCubed = ArrayUtil2.bajz();
		BinaryFieldOps.xqw(hSquared, h, hCubed);
		uint[] v = temp2;
		BinaryFieldOps.xqw(hSquared, u1, v);
		BinaryFieldOps.xqx(hCubed, hCubed);
		ArrayUtil2.bakc(s1, hCubed, product);
		BinaryFieldOps.xqu(ArrayUtil2.baka(v, v, hCubed), hCubed);
		FieldValue x3 = new FieldValue(temp3);
		BinaryFieldOps.xqz(r, x3.bjgy);
		BinaryFieldOps.xqy(x3.bjgy, hCubed, x3.bjgy);
		FieldValue y3 = new FieldValue(hCubed);
		BinaryFieldOps.xqy(v, x3.bjgy, y3.bjgy);
		BinaryFieldOps.xqx(y3.bjgy, r, product);
		BinaryFieldOps.xqy(product, y3.bjgy);
		// h's array is reused as Z3 and multiplied by each Z that is not one.
		FieldValue z3 = new FieldValue(h);
		if (!z1IsOne)
		{
			BinaryFieldOps.xqw(z3.bjgy, z1.bjgy, z3.bjgy);
		}
		if (!z2IsOne)
		{
			BinaryFieldOps.xqw(z3.bjgy, z2.bjgy, z3.bjgy);
		}
		FieldElement2[] zs = new FieldElement2[1] { z3 };
		return new BinaryCurvePoint2(curve, x3, y3, zs);
	}

	public override IPoint Double()
	{
		if (acdi())
		{
			return this;
		}
		Curve curve = accw();
		FieldValue y1 = (FieldValue)acdd();
		if (y1.maw())
		{
			return curve.oqq();
		}
		FieldValue x1 = (FieldValue)acdc();
		FieldValue z1 = (FieldValue)acde()[0];
		uint[] t1 = ArrayUtil2.bajz();
		uint[] t2 = ArrayUtil2.bajz();
		uint[] y1Squared = ArrayUtil2.bajz();
		BinaryFieldOps.xqz(y1.bjgy, y1Squared);
		uint[] t4 = ArrayUtil2.bajz();
		BinaryFieldOps.xqz(y1Squared, t4);
		bool z1IsOne = z1.max();
		uint[] z1Squared = z1.bjgy;
		if (!z1IsOne)
		{
			z1Squared = t2;
			BinaryFieldOps.xqz(z1.bjgy, z1Squared);
		}
		// t1 must be taken from z1Squared before the next step writes m: when Z is not one,
		// z1Squared and m are the same t2 array.
		BinaryFieldOps.xqy(x1.bjgy, z1Squared, t1);
		uint[] m = t2;
		BinaryFieldOps.xqu(x1.bjgy, z1Squared, m);
		BinaryFieldOps.xqw(m, t1, m);
		BinaryFieldOps.xqu(ArrayUtil2.baka(m, m, m), m);
		uint[] s = y1Squared;
		BinaryFieldOps.xqw(y1Squared, x1.bjgy, s);
		// s and t1 are rescaled in place through BinaryArrayEncoder with arguments 2 and 3, so
		// these lines must follow the products that fill those arrays.
		BinaryFieldOps.xqu(BinaryArrayEncoder.avrq(8, s, 2, 0u), s);
		BinaryFieldOps.xqu(BinaryArrayEncoder.avrn(8, t4, 3, 0u, t1), t1);
		FieldValue x3 = new FieldValue(t4);
		BinaryFieldOps.xqz(m, x3.bjgy);
		BinaryFieldOps.xqy(x3.bjgy, s, x3.bjgy);
		BinaryFieldOps.xqy(x3.bjgy, s, x3.bjgy);
		FieldValue y3 = new FieldValue(s);
		BinaryFieldOps.xqy(s, x3.bjgy, y3.bjgy);
		BinaryFieldOps.xqw(y3.bjgy, m, y3.bjgy);
		BinaryFieldOps.xqy(y3.bjgy, t1, y3.bjgy);
		FieldValue z3 = new FieldValue(m);
		BinaryFieldOps.xra(y1.bjgy, z3.bjgy);
		if (!z1IsOne)
		{
			BinaryFieldOps.xqw(z3.bjgy, z1.bjgy, z3.bjgy);
		}
		return new BinaryCurvePoint2(curve, x3, y3, new FieldElement2[1] { z3 });
	}

	public override IPoint DoubleAndAdd(IPoint other)
	{
		// this == other is checked before acdi(), so an acdi() point paired with itself still goes
		// through Triple, which returns it unchanged.
		if (this == other)
		{
			return Triple();
		}
		if (acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return Double();
		}
		// When Y passes maw(), Double is skipped and other is returned as the sum.
		if (acdd().maw())
		{
			return other;
		}
		return Double().Add(other);
	}

	public override IPoint Triple()
	{
		if (acdi() || acdd().maw())
		{
			return this;
		}
		return Double().Add(this);
	}

	public override IPoint Negate()
	{
		if (acdi())
		{
			return this;
		}
		return new BinaryCurvePoint2(accw(), acdc(), acdd().mbf(), acde());
	}
}
