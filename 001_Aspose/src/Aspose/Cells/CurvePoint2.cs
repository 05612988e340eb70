/*
 * Point on a curve over P192 field elements in Jacobian form with a single z coordinate. Add and
 * Double work directly on uint limb arrays through god and kbc, and handle the identity (acdi) and
 * degenerate inputs themselves. AddTwice and Triple are built from Double followed by Add.
 */
using System;

namespace Aspose.Cells;

internal sealed class CurvePoint2 : EcPointBase
{
	internal CurvePoint2(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal CurvePoint2(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	protected override IPoint GetZero()
	{
		return new CurvePoint2(null, accy(), accz());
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
		if (this == other)
		{
			return Double();
		}
		Curve curve = accw();
		P192FieldElement x1 = (P192FieldElement)acdc();
		P192FieldElement y1 = (P192FieldElement)acdd();
		P192FieldElement x2 = (P192FieldElement)other.acdc();
		P192FieldElement y2 = (P192FieldElement)other.acdd();
		P192FieldElement z1 = (P192FieldElement)acde()[0];
		P192FieldElement z2 = (P192FieldElement)other.acde()[0];
		uint[] tt1 = kbc.bwud();
		uint[] t2 = kbc.bwuc();
		uint[] t3 = kbc.bwuc();
		uint[] t4 = kbc.bwuc();
		bool z1IsOne = z1.IsOne();
		uint[] u2;
		uint[] s2;
		// When z1 is one, the second point's affine values are used as they are. Otherwise x2 is
		// scaled by z1 squared and y2 by z1 cubed, so both points share a denominator.
		if (z1IsOne)
		{
			u2 = x2.Limbs;
			s2 = y2.Limbs;
		}
		else
		{
			s2 = t3;
			god.bdbg(z1.Limbs, s2);
			u2 = t2;
			god.bdbd(s2, x2.Limbs, u2);
			god.bdbd(s2, z1.Limbs, s2);
			god.bdbd(s2, y2.Limbs, s2);
		}
		bool z2IsOne = z2.IsOne();
		uint[] u1;
		uint[] s1;
		// Same scaling in the other direction, so that points with different z values can be
		// compared through u and s.
		if (z2IsOne)
		{
			u1 = x1.Limbs;
			s1 = y1.Limbs;
		}
		else
		{
			s1 = t4;
			god.bdbg(z2.Limbs, s1);
			u1 = tt1;
			god.bdbd(s1, x1.Limbs, u1);
			god.bdbd(s1, z2.Limbs, s1);
			god.bdbd(s1, y1.Limbs, s1);
		}
		uint[] h = kbc.bwuc();
		god.bdbf(u1, u2, h);
		// r reuses t2, which is only safe because u2 has already been used up in computing h.
		uint[] r = t2;
		god.bdbf(s1, s2, r);
		// A zero h means the x values match. Equal s values mean the same point, so it doubles;
		// otherwise the points are negatives of each other and the result is curve.oqq().
		if (kbc.bwud(h))
		{
			if (kbc.bwud(r))
			{
				return Double();
			}
			return curve.oqq();
		}
		// hSquared, and later v, overwrite t3, so s2 must not be needed after r has been computed.
		uint[] hSquared = t3;
		god.bdbg(h, hSquared);
		uint[] g = kbc.bwuc();
		god.bdbd(hSquared, h, g);
		uint[] v = t3;
		god.bdbd(hSquared, u1, v);
		god.bdbe(g, g);
		kbc.bwuf(s1, g, tt1);
		god.bdbb(kbc.bwud(v, v, g), g);
		P192FieldElement x3 = new P192FieldElement(t4);
		god.bdbg(r, x3.Limbs);
		god.bdbf(x3.Limbs, g, x3.Limbs);
		P192FieldElement y3 = new P192FieldElement(g);
		god.bdbf(v, x3.Limbs, y3.Limbs);
		god.bdbe(y3.Limbs, r, tt1);
		god.bdbf(tt1, y3.Limbs);
		P192FieldElement z3 = new P192FieldElement(h);
		// The new z is h multiplied by each input z that is not one.
		if (!z1IsOne)
		{
			god.bdbd(z3.Limbs, z1.Limbs, z3.Limbs);
		}
		if (!z2IsOne)
		{
			god.bdbd(z3.Limbs, z2.Limbs, z3.Limbs);
		}
		return new CurvePoint2(curve, x3, y3, new FieldElement2[1] { z3 });
	}

	public override IPoint Double()
	{
		if (acdi())
		{
			return this;
		}
		Curve curve = accw();
		P192FieldElement y1 = (P192FieldElement)acdd();
		// A zero y gives a vertical tangent, so doubling yields curve.oqq().
		if (y1.IsZero())
		{
			return curve.oqq();
		}
		P192FieldElement x1 = (P192FieldElement)acdc();
		P192FieldElement z1 = (P192FieldElement)acde()[0];
		uint[] y1Squared = kbc.bwuc();
		god.bdbg(y1.Limbs, y1Squared);
		uint[] t = kbc.bwuc();
		god.bdbg(y1Squared, t);
		uint[] m = kbc.bwuc();
		god.bdbg(x1.Limbs, m);
		god.bdbb(kbc.bwud(m, m, m), m);
		uint[] s = y1Squared;
		god.bdbd(y1Squared, x1.Limbs, s);
		god.bdbb(BinaryArrayEncoder.avrq(6, s, 2, 0u), s);
		uint[] t8 = kbc.bwuc();
		god.bdbb(BinaryArrayEncoder.avrn(6, t, 3, 0u, t8), t8);
		P192FieldElement x3 = new P192FieldElement(t);
		god.bdbg(m, x3.Limbs);
		god.bdbf(x3.Limbs, s, x3.Limbs);
		god.bdbf(x3.Limbs, s, x3.Limbs);
		P192FieldElement y3 = new P192FieldElement(s);
		god.bdbf(s, x3.Limbs, y3.Limbs);
		god.bdbd(y3.Limbs, m, y3.Limbs);
		god.bdbf(y3.Limbs, t8, y3.Limbs);
		P192FieldElement z3 = new P192FieldElement(m);
		god.bdbh(y1.Limbs, z3.Limbs);
		if (!z1.IsOne())
		{
			god.bdbd(z3.Limbs, z1.Limbs, z3.Limbs);
		}
		return new CurvePoint2(curve, x3, y3, new FieldElement2[1] { z3 });
	}

	public override IPoint AddTwice(IPoint other)
	{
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
		// With y zero, doubling this point gives the identity, so twice this plus other is just
		// other.
		if (acdd().IsZero())
		{
			return other;
		}
		return Double().Add(other);
	}

	public override IPoint Triple()
	{
		if (acdi())
		{
			return this;
		}
		if (acdd().IsZero())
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
		return new CurvePoint2(accw(), acdc(), acdd().Invert(), acde());
	}
}
