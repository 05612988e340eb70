/*
 * Adds, doubles and converts points on a curve whose coordinates are SecT571FieldElement values
 * stored as limb arrays. Each point keeps three coordinates, read through acdc(), acdd() and
 * acde()[0], which the methods call x, l and z. acdi() marks the point at infinity and
 * short-circuits Double, Add, Negate14, Subtract and Normalize. Add works on raw limb buffers
 * through GaloisField571 and NineLimbField, while the other methods use FieldElement2 arithmetic.
 * In the general case, Subtract falls back to Negate14 followed by Add.
 */
using System.IO;

internal sealed class CurvePoint10 : EcPointBase2
{
	internal CurvePoint10(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
	{
		;
	}

	internal CurvePoint10(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
	{
		;
	}

	/// <summary>
	/// The copy is created with a null curve.
	/// </summary>
	protected override IPoint CreateInstance()
	{
		return new CurvePoint10((Curve)null, this.accy(), this.accz());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FieldElement2 Double()
	{
		FieldElement2 x = this.acdc();
		FieldElement2 l = this.acdd();
		if (this.acdi() || x.IsZero())
		{
			return l;
		}
		FieldElement2 y = l.Add(x).Multiply(x);
		FieldElement2 z = this.acde()[0];
		if (!z.IsOne())
		{
			y = y.Divide(z);
		}
		return y;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected internal override bool IsInfinity()
	{
		FieldElement2 x = this.acdc();
		if (x.IsZero())
		{
			return false;
		}
		return !(this.acdd().IsOdd() == x.IsOdd());
	}

	public override IPoint Add(IPoint other)
	{
		if (this.acdi())
		{
			return other;
		}
		if (other.acdi())
		{
			return this;
		}
		SecT571FieldElement x3;
		Curve curve = this.accw();
		SecT571FieldElement z3;
		SecT571FieldElement x1 = (SecT571FieldElement)this.acdc();
		SecT571FieldElement x2 = (SecT571FieldElement)other.acdc();
		if (x1.IsOne())
		{
			if (x2.IsOne())
			{
				return curve.GetInfinity();
			}
			return other.Add(this);
		}
		SecT571FieldElement l1 = (SecT571FieldElement)this.acdd();
		SecT571FieldElement z1 = (SecT571FieldElement)this.acde()[0];
		SecT571FieldElement l2 = (SecT571FieldElement)other.acdd();
		SecT571FieldElement l3;
		SecT571FieldElement z2 = (SecT571FieldElement)other.acde()[0];
		// Four scratch buffers, t0 to t3, are reused throughout. Several steps write into a buffer
		// that also holds one of their inputs; for example, a is t2, which may already hold s1.
		ulong[] t0 = NineLimbField.Create();
		ulong[] t1 = NineLimbField.Create();
		ulong[] t2 = NineLimbField.Create();
		ulong[] t3 = NineLimbField.Create();
		// A zero z1 gives no table, and x2 and l2 are then used unscaled. Otherwise they are
		// combined with z1's table into t1 and t3. The same pattern for z2 fills t0 and t2 from x1
		// and l1.
		ulong[] z1Precomp = z1.IsZero() ? null : GaloisField571.BuildTable(z1.Limbs);
		ulong[] u2;
		ulong[] s2;
		if (z1Precomp == null)
		{
			u2 = x2.Limbs;
			s2 = l2.Limbs;
		}
		else
		{
			GaloisField571.SquareReduced(x2.Limbs, z1Precomp, u2 = t1);
			GaloisField571.SquareReduced(l2.Limbs, z1Precomp, s2 = t3);
		}
		ulong[] z2Precomp = z2.IsZero() ? null : GaloisField571.BuildTable(z2.Limbs);
		ulong[] u1;
		ulong[] s1;
		if (z2Precomp == null)
		{
			u1 = x1.Limbs;
			s1 = l1.Limbs;
		}
		else
		{
			GaloisField571.SquareReduced(x1.Limbs, z2Precomp, u1 = t0);
			GaloisField571.SquareReduced(l1.Limbs, z2Precomp, s1 = t2);
		}
		ulong[] a = t2;
		GaloisField571.MultiplyWords(s1, s2, a);
		ulong[] b = t3;
		GaloisField571.MultiplyWords(u1, u2, b);
		// When b is zero and a is also zero, the work passes to Negate14 on this point. When only
		// b is zero, the result is the curve's infinity.
		if (NineLimbField.IsZero(b))
		{
			if (NineLimbField.IsZero(a))
			{
				return this.Negate14();
			}
			return curve.GetInfinity();
		}
		// This branch works from the normalized form of this point. lambda is (y1 + y2) / x1, x3
		// is lambda² + lambda + x1, and the third coordinate comes from the BigInteger constant
		// cjkc.
		if (x2.IsOne())
		{
			IPoint normalized = this.acdh();
			x1 = (SecT571FieldElement)normalized.acda();
			FieldElement2 y1 = normalized.Double();
			FieldElement2 y2 = l2;
			FieldElement2 lambda = y1.Add(y2).Divide(x1);
			x3 = (SecT571FieldElement)lambda.Square().Add(lambda).Add(x1);
			// An x3 equal to one ends early through the two-coordinate constructor, with
			// GetInfinityPoint() as the second coordinate.
			if (x3.IsOne())
			{
				return new CurvePoint10(curve, x3, curve.GetInfinityPoint());
			}
			l3 = (SecT571FieldElement)lambda.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
			z3 = (SecT571FieldElement)curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.cjkc);
		}
		else
		{
			// Otherwise b is squared in place, and a's table scales u1 and u2 into t0 and t1,
			// whose product is x3. z3 starts as b combined with a's table, then z2's table when
			// one exists.
			GaloisField571.Square(b, b);
			ulong[] aPrecomp = GaloisField571.BuildTable(a);
			ulong[] au1 = t0;
			ulong[] au2 = t1;
			GaloisField571.SquareReduced(u1, aPrecomp, au1);
			GaloisField571.SquareReduced(u2, aPrecomp, au2);
			x3 = new SecT571FieldElement(t0);
			GaloisField571.MultiplyReduced(au1, au2, x3.Limbs);
			if (x3.IsOne())
			{
				return new CurvePoint10(curve, x3, curve.GetInfinityPoint());
			}
			z3 = new SecT571FieldElement(t2);
			GaloisField571.SquareReduced(b, aPrecomp, z3.Limbs);
			if (z2Precomp != null)
			{
				GaloisField571.SquareReduced(z3.Limbs, z2Precomp, z3.Limbs);
			}
			// l3 is reduced from a wide buffer built from au2, b, l1, z1 and z3. z1's table is
			// applied to z3 only after this step, so moving that scaling earlier would change l3.
			ulong[] wide = NineLimbField.CreateWide();
			GaloisField571.MultiplyWords(au2, b, t3);
			GaloisField571.SquareInto(t3, wide);
			GaloisField571.MultiplyWords(l1.Limbs, z1.Limbs, t3);
			GaloisField571.MultiplyToSecond(t3, z3.Limbs, wide);
			l3 = new SecT571FieldElement(t3);
			GaloisField571.Reduce(wide, l3.Limbs);
			if (z1Precomp != null)
			{
				GaloisField571.SquareReduced(z3.Limbs, z1Precomp, z3.Limbs);
			}
		}
		return new CurvePoint10(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// With z equal to one, t = l² + l; otherwise t = (l + z)·l. Then x3 = t² and z3 = t·z², and l3
	/// = (l + x)²·((l + x)² + t + z²) + z⁴ + x3 + z3, with the squarings of z skipped when z is
	/// one.
	/// </summary>
	public override IPoint Negate14()
	{
		if (acdi())
			return this;
		var curve = accw();
		var x1 = acdc();
		if (x1.IsZero())
			return curve.GetInfinity();

		var l1 = acdd();
		var z1 = acde()[0];
		bool z1IsOne = z1.IsOne();
		var z1Sq = z1IsOne ? z1 : z1.Square();
		FieldElement2 t;
		if (z1IsOne)
		{
			t = l1.Square().Add(l1);
		}
		else
		{
			t = l1.Add(z1).Multiply(l1);
		}
		// A zero t ends with the two-coordinate form, using t itself as the first coordinate.
		if (t.IsZero())
		{
			return new CurvePoint10(curve, t, curve.GetInfinityPoint());
		}
		var x3 = t.Square();
		var z3 = z1IsOne ? t : t.Multiply(z1Sq);
		var t1 = l1.Add(x1).Square();
		var z1Pow4 = z1IsOne ? z1 : z1Sq.Square();
		var l3 = t1.Add(t).Add(z1Sq).Multiply(t1).Add(z1Pow4)
			.Add(x3)
			.Add(z3);
		return new CurvePoint10(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// Infinity on either side and a zero x1 return early. Only a second operand with nonzero x and
	/// a third coordinate of one takes the direct formula; anything else becomes Negate14()
	/// followed by Add.
	/// </summary>
	public override IPoint Subtract(IPoint other)
	{
		if (acdi())
			return other;
		if (other.acdi())
			return Negate14();

		var curve = accw();
		var x1 = acdc();
		if (x1.IsZero())
			return other;

		var x2 = other.acdc();
		var z2 = other.acde()[0];
		if (x2.IsZero() || !z2.IsOne())
			return Negate14().Add(other);

		var l1 = acdd();
		var z1 = acde()[0];
		var l2 = other.acdd();
		var x1Sq = x1.Square();
		var l1Sq = l1.Square();
		var z1Sq = z1.Square();
		var l1Z1 = l1.Multiply(z1);
		var t = l1Sq.Add(l1Z1);
		var l2Negated = l2.Negate();
		var a = l2Negated.Multiply(z1Sq).Add(l1Sq).MultiplyPlusProduct(t, x1Sq, z1Sq);
		var x2Z1Sq = x2.Multiply(z1Sq);
		var b = x2Z1Sq.Add(t).Square();
		// A zero b mirrors Add: with a also zero the result is other.Negate14(), otherwise
		// infinity. A zero a alone returns the two-coordinate form.
		if (b.IsZero())
		{
			if (a.IsZero())
			{
				return other.Negate14();
			}
			return curve.GetInfinity();
		}
		if (a.IsZero())
		{
			return new CurvePoint10(curve, a, curve.GetInfinityPoint());
		}
		var x3 = a.Square().Multiply(x2Z1Sq);
		var z3 = a.Multiply(b).Multiply(z1Sq);
		var l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2Negated, z3);

		return new CurvePoint10(curve, x3, l3, new FieldElement2[1] { z3 });
	}

	/// <summary>
	/// Keeps x and z and replaces l with l + z. Points at infinity and points with zero x come back
	/// unchanged.
	/// </summary>
	public override IPoint Normalize()
	{
		if (acdi())
			return this;
		FieldElement2 x = acdc();
		if (x.IsZero())
			return this;

		FieldElement2 l = acdd();
		FieldElement2 z = acde()[0];
		return new CurvePoint10(accw(), x, l.Add(z), new FieldElement2[1] { z });
	}
}
