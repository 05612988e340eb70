/*
 * Implements addition, doubling, a combined double-and-add, and negation for elliptic-curve points
 * stored as x, a second coordinate and one z value. A z equal to one is detected so that its
 * multiplications can be skipped. Every operation returns new points and treats the point for
 * which acdi() holds as the identity. Points whose x is zero go down separate branches.
 */
using Org.BouncyCastle.Math;

internal sealed class EcPoint2 : EcPointBase2
{
	internal EcPoint2(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal EcPoint2(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	protected override IPoint Duplicate()
	{
		return new EcPoint2(null, accy(), accz());
	}

	/// <summary>
	/// Returns (y + x)·x built from the stored coordinates, divided by z unless z is one; at the
	/// identity or when x is zero it returns the stored second coordinate as it is.
	/// </summary>
	public override FieldElement2 AffineX()
	{
		FieldElement2 x = acdc();
		FieldElement2 y = acdd();
		if (acdi() || x.IsZero())
		{
			return y;
		}
		FieldElement2 val = y.Add(x).Multiply(x);
		FieldElement2 arg = acde()[0];
		if (!arg.IsOne())
		{
			val = val.Divide(arg);
		}
		return val;
	}

	protected internal override bool HasOddY()
	{
		FieldElement2 x = acdc();
		if (x.IsZero())
		{
			return false;
		}
		// Compares the low-bit parity of the stored second coordinate with that of x; a point with
		// x zero reports false.
		return acdd().IsOdd() != x.IsOdd();
	}

	public override IPoint Add(IPoint b)
	{
		if (acdi())
		{
			return b;
		}
		if (b.acdi())
		{
			return this;
		}
		Curve acc = accw();
		FieldElement2 val = acdc();
		FieldElement2 val2 = b.acdc();
		// When this point's x is zero the operands are swapped, so the zero-x case is handled in
		// one place; two zero-x points sum to infinity.
		if (val.IsZero())
		{
			if (val2.IsZero())
			{
				return acc.GetInfinity();
			}
			return b.Add(this);
		}
		FieldElement2 val3 = acdd();
		FieldElement2 dlr = acde()[0];
		FieldElement2 val4 = b.acdd();
		FieldElement2 dlr2 = b.acde()[0];
		bool flag = dlr.IsOne();
		// Cross-multiplying by the other point's z puts both points on a common z before they are
		// compared: val5 = x2·z1 and val7 = x1·z2, and likewise for the second coordinates.
		FieldElement2 val5 = val2;
		FieldElement2 val6 = val4;
		if (!flag)
		{
			val5 = val5.Multiply(dlr);
			val6 = val6.Multiply(dlr);
		}
		bool flag2 = dlr2.IsOne();
		FieldElement2 val7 = val;
		FieldElement2 val8 = val3;
		if (!flag2)
		{
			val7 = val7.Multiply(dlr2);
			val8 = val8.Multiply(dlr2);
		}
		FieldElement2 dlr3 = val8.Add(val6);
		FieldElement2 dlr4 = val7.Add(val5);
		// Equal scaled x means the points are equal or opposite: matching second coordinates lead
		// to Double, otherwise the sum is infinity.
		if (dlr4.IsZero())
		{
			if (dlr3.IsZero())
			{
				return Double();
			}
			return acc.GetInfinity();
		}
		// A b with x zero is combined through this point's form from acdh(), and the result gets
		// the z produced by acc.CreatePoint(BigInteger.cjkc).
		if (val2.IsZero())
		{
			IPoint bun = acdh();
			FieldElement2 val9 = bun.acda();
			FieldElement2 val10 = bun.AffineX();
			FieldElement2 dlr5 = val10.Add(val4).Divide(val9);
			FieldElement2 dlr6 = dlr5.Square().Add(dlr5).Add(val9)
				.Negate();
			if (dlr6.IsZero())
			{
				return new EcPoint2(acc, dlr6, acc.GetInfinityPoint().Twice());
			}
			FieldElement2 dlr7 = dlr5.Multiply(val9.Add(dlr6)).Add(dlr6).Add(val10)
				.Divide(dlr6)
				.Add(dlr6);
			FieldElement2 anonymous3 = acc.CreatePoint(BigInteger.cjkc);
			return new EcPoint2(acc, dlr6, dlr7, new FieldElement2[1] { anonymous3 });
		}
		FieldElement2 val11 = dlr4.Square();
		FieldElement2 dlr8 = dlr3.Multiply(val7);
		FieldElement2 dlr9 = dlr3.Multiply(val5);
		FieldElement2 dlr10 = dlr8.Multiply(dlr9);
		// A zero result x is returned with its second coordinate from
		// acc.GetInfinityPoint().Twice() and no z values; Double and Subtract do the same.
		if (dlr10.IsZero())
		{
			return new EcPoint2(acc, dlr10, acc.GetInfinityPoint().Twice());
		}
		FieldElement2 dlr11 = dlr3.Multiply(val11);
		if (!flag2)
		{
			dlr11 = dlr11.Multiply(dlr2);
		}
		FieldElement2 dlr12 = dlr9.Add(val11).SquarePlusProduct(dlr11, val3.Add(dlr));
		FieldElement2 anonymous4 = dlr11;
		if (!flag)
		{
			anonymous4 = anonymous4.Multiply(dlr);
		}
		return new EcPoint2(acc, dlr10, dlr12, new FieldElement2[1] { anonymous4 });
	}

	public override IPoint Double()
	{
		if (acdi())
		{
			return this;
		}
		Curve aek = accw();
		FieldElement2 dlr2 = acdc();
		if (dlr2.IsZero())
		{
			return aek.GetInfinity();
		}
		FieldElement2 val = acdd();
		FieldElement2 dlr3 = acde()[0];
		bool flag = dlr3.IsOne();
		FieldElement2 anonymous = (flag ? val : val.Multiply(dlr3));
		FieldElement2 dlr = (flag ? dlr3 : dlr3.Square());
		FieldElement2 val2 = val.Square().Add(anonymous).Add(dlr);
		if (val2.IsZero())
		{
			return new EcPoint2(aek, val2, aek.GetInfinityPoint().Twice());
		}
		FieldElement2 anonymous2 = val2.Square();
		FieldElement2 anonymous3 = (flag ? val2 : val2.Multiply(dlr));
		FieldElement2 dlr4 = (flag ? dlr2 : dlr2.Multiply(dlr3)).SquarePlusProduct(val2, anonymous).Add(anonymous2)
			.Add(anonymous3);
		return new EcPoint2(aek, anonymous2, dlr4, new FieldElement2[1] { anonymous3 });
	}

	/// <summary>
	/// Computes 2·this + b rather than a difference: an identity b gives Double(), and a b with x
	/// zero or z other than one falls back to Double().Add(b).
	/// </summary>
	public override IPoint Subtract(IPoint b)
	{
		if (acdi())
		{
			return b;
		}
		if (b.acdi())
		{
			return Double();
		}
		Curve acc = accw();
		FieldElement2 val = acdc();
		if (val.IsZero())
		{
			return b;
		}
		FieldElement2 val2 = b.acdc();
		FieldElement2 dlr = b.acde()[0];
		if (val2.IsZero() || !dlr.IsOne())
		{
			return Double().Add(b);
		}
		FieldElement2 dlr2 = acdd();
		FieldElement2 val3 = acde()[0];
		FieldElement2 val4 = b.acdd();
		FieldElement2 val5 = val.Square();
		FieldElement2 val6 = dlr2.Square();
		FieldElement2 dlr3 = val3.Square();
		FieldElement2 val7 = dlr2.Multiply(val3);
		FieldElement2 dlr4 = dlr3.Add(val6).Add(val7);
		FieldElement2 dlr5 = val4.Multiply(dlr3).Add(val6).MultiplyPlusProduct(dlr4, val5, dlr3);
		FieldElement2 val8 = val2.Multiply(dlr3);
		FieldElement2 dlr6 = val8.Add(dlr4).Square();
		// A zero dlr6 means the doubled point and b share x; if dlr5 is also zero the result is b
		// doubled, otherwise infinity.
		if (dlr6.IsZero())
		{
			if (dlr5.IsZero())
			{
				return b.Double();
			}
			return acc.GetInfinity();
		}
		if (dlr5.IsZero())
		{
			return new EcPoint2(acc, dlr5, acc.GetInfinityPoint().Twice());
		}
		FieldElement2 dlr7 = dlr5.Square().Multiply(val8);
		FieldElement2 dlr8 = dlr5.Multiply(dlr6).Multiply(dlr3);
		FieldElement2 dlr9 = dlr5.Add(dlr6).Square().MultiplyPlusProduct(dlr4, val4.Negate(), dlr8);
		return new EcPoint2(acc, dlr7, dlr9, new FieldElement2[1] { dlr8 });
	}

	public override IPoint Negate9()
	{
		if (acdi())
		{
			return this;
		}
		FieldElement2 dlr = acdc();
		if (dlr.IsZero())
		{
			return this;
		}
		FieldElement2 val = acdd();
		FieldElement2 val2 = acde()[0];
		// Negation keeps x and z and adds z to the stored second coordinate; the identity and
		// zero-x points are returned as their own negatives.
		return new EcPoint2(accw(), dlr, val.Add(val2), new FieldElement2[1] { val2 });
	}
}
