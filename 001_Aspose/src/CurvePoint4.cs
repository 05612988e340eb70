/// <summary>
/// Implements point arithmetic for a curve point kept as X, Y and a single Z coordinate, with field
/// values held as uint word arrays and combined through FieldOps. Add and Double take early exits
/// for infinity, identical references and zero Y before any arithmetic. Subtract and Triple are
/// built from Double followed by Add, and Negate keeps X and Z while replacing Y. Scratch arrays
/// from ArrayUtil2 are reused across steps, so the order of the field operations matters.
/// </summary>
internal sealed class CurvePoint4 : EcPointBase
{
	internal CurvePoint4(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
	}

	internal CurvePoint4(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	/// <summary>
	/// Builds a point with no curve from the affine coordinates, so no Z coordinates are passed.
	/// </summary>
	protected override IPoint CreateEmpty()
	{
		return new CurvePoint4(null, GetAffineX(), GetAffineY());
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
		if (ReferenceEquals(this, other))
		{
			return Double();
		}

		Curve curve = GetCurve();
		FieldElementImpl x1 = (FieldElementImpl)GetRawX();
		FieldElementImpl y1 = (FieldElementImpl)GetRawY();
		FieldElementImpl x2 = (FieldElementImpl)other.GetRawX();
		FieldElementImpl y2 = (FieldElementImpl)other.GetRawY();
		FieldElementImpl z1 = (FieldElementImpl)GetRawZCoords()[0];
		FieldElementImpl z2 = (FieldElementImpl)other.GetRawZCoords()[0];

		uint[] wide = ArrayUtil2.CreateWide();
		uint[] wide2 = ArrayUtil2.CreateWide();
		uint[] buffer1 = ArrayUtil2.Create();
		uint[] buffer2 = ArrayUtil2.Create();
		uint[] buffer3 = ArrayUtil2.Create();

		uint[] u2;
		uint[] s2;
		bool z1IsOne = z1.IsOne();
		// When Z1 is one, the other point's own X and Y arrays are used directly instead of being
		// scaled by Z1; they are only read afterwards, never written.
		if (z1IsOne)
		{
			u2 = x2.Words;
			s2 = y2.Words;
		}
		else
		{
			s2 = buffer2;
			FieldOps.SquareInto(z1.Words, s2, wide);
			u2 = buffer1;
			FieldOps.MultiplyAddToExt(s2, x2.Words, u2, wide);
			FieldOps.MultiplyAddToExt(s2, z1.Words, s2, wide);
			FieldOps.MultiplyAddToExt(s2, y2.Words, s2, wide);
		}

		uint[] u1;
		uint[] s1;
		bool z2IsOne = z2.IsOne();
		if (z2IsOne)
		{
			u1 = x1.Words;
			s1 = y1.Words;
		}
		else
		{
			s1 = buffer3;
			FieldOps.SquareInto(z2.Words, s1, wide);
			u1 = wide2;
			FieldOps.MultiplyAddToExt(s1, x1.Words, u1, wide);
			FieldOps.MultiplyAddToExt(s1, z2.Words, s1, wide);
			FieldOps.MultiplyAddToExt(s1, y1.Words, s1, wide);
		}

		uint[] h = ArrayUtil2.Create();
		// h must be taken from u2 before r is written, because in the Z1 branch u2 is buffer1,
		// which r reuses on the next line.
		FieldOps.Multiply3(u1, u2, h);
		uint[] r = buffer1;
		FieldOps.Multiply3(s1, s2, r);
		// A zero h sends the call to Double when r is also zero, and otherwise returns the curve's
		// point at infinity.
		if (ArrayUtil2.IsZero(h))
		{
			if (ArrayUtil2.IsZero(r))
			{
				return Double();
			}
			return curve.GetInfinity();
		}

		// hSquared and v both name buffer2, so g is computed from hSquared before v overwrites it
		// in place; buffer2 is free here because s2 was last read when r was computed.
		uint[] hSquared = buffer2;
		FieldOps.SquareInto(h, hSquared, wide);
		uint[] g = ArrayUtil2.Create();
		FieldOps.MultiplyAddToExt(hSquared, h, g, wide);
		uint[] v = buffer2;
		FieldOps.MultiplyAddToExt(hSquared, u1, v, wide);
		FieldOps.Negate(g, g);
		ArrayUtil2.MultiplyWide(s1, g, wide2);
		FieldOps.ReduceSmall(ArrayUtil2.AddBothTo(v, v, g), g);

		FieldElementImpl x3 = new FieldElementImpl(buffer3);
		FieldOps.SquareInto(r, x3.Words, wide);
		FieldOps.Multiply3(x3.Words, g, x3.Words);

		FieldElementImpl y3 = new FieldElementImpl(g);
		FieldOps.Multiply3(v, x3.Words, y3.Words);
		FieldOps.Subtract(y3.Words, r, wide2);
		FieldOps.Reduce(wide2, y3.Words);

		FieldElementImpl z3 = new FieldElementImpl(h);
		// Z3 starts from h and is multiplied only by each input Z that is not one.
		if (!z1IsOne)
		{
			FieldOps.MultiplyAddToExt(z3.Words, z1.Words, z3.Words, wide);
		}
		if (!z2IsOne)
		{
			FieldOps.MultiplyAddToExt(z3.Words, z2.Words, z3.Words, wide);
		}
		return new CurvePoint4(curve, x3, y3, new FieldElement2[] { z3 });
	}

	public override IPoint Double()
	{
		if (IsInfinity())
		{
			return this;
		}

		Curve curve = GetCurve();
		FieldElementImpl y1 = (FieldElementImpl)GetRawY();
		if (y1.IsZero())
		{
			return curve.GetInfinity();
		}
		FieldElementImpl x1 = (FieldElementImpl)GetRawX();
		FieldElementImpl z1 = (FieldElementImpl)GetRawZCoords()[0];

		uint[] wide = ArrayUtil2.CreateWide();
		uint[] ySquared = ArrayUtil2.Create();
		FieldOps.SquareInto(y1.Words, ySquared, wide);
		uint[] y4 = ArrayUtil2.Create();
		FieldOps.SquareInto(ySquared, y4, wide);
		uint[] m = ArrayUtil2.Create();
		FieldOps.SquareInto(x1.Words, m, wide);
		FieldOps.ReduceSmall(ArrayUtil2.AddBothTo(m, m, m), m);

		// s reuses the ySquared array, which is no longer needed once y4 has been derived from it.
		uint[] s = ySquared;
		FieldOps.MultiplyAddToExt(ySquared, x1.Words, s, wide);
		FieldOps.ReduceSmall(BinaryArrayEncoder.ShiftUpBitsInPlace(8, s, 2, 0u), s);
		uint[] t = ArrayUtil2.Create();
		FieldOps.ReduceSmall(BinaryArrayEncoder.ShiftUpBits(8, y4, 3, 0u, t), t);

		FieldElementImpl x3 = new FieldElementImpl(y4);
		FieldOps.SquareInto(m, x3.Words, wide);
		FieldOps.Multiply3(x3.Words, s, x3.Words);
		FieldOps.Multiply3(x3.Words, s, x3.Words);

		FieldElementImpl y3 = new FieldElementImpl(s);
		FieldOps.Multiply3(s, x3.Words, y3.Words);
		FieldOps.MultiplyAddToExt(y3.Words, m, y3.Words, wide);
		FieldOps.Multiply3(y3.Words, t, y3.Words);

		FieldElementImpl z3 = new FieldElementImpl(m);
		FieldOps.Twice(y1.Words, z3.Words);
		if (!z1.IsOne())
		{
			FieldOps.MultiplyAddToExt(z3.Words, z1.Words, z3.Words, wide);
		}
		return new CurvePoint4(curve, x3, y3, new FieldElement2[] { z3 });
	}

	public override IPoint Subtract(IPoint other)
	{
		if (ReferenceEquals(this, other))
		{
			return Triple();
		}
		if (IsInfinity())
		{
			return other;
		}
		if (other.IsInfinity())
		{
			return Double();
		}
		if (GetRawY().IsZero())
		{
			return other;
		}
		return Double().Add(other);
	}

	public override IPoint Triple()
	{
		if (IsInfinity() || GetRawY().IsZero())
		{
			return this;
		}
		return Double().Add(this);
	}

	public override IPoint Negate()
	{
		if (IsInfinity())
		{
			return this;
		}
		return new CurvePoint4(GetCurve(), GetRawX(), GetRawY().Invert(), GetRawZCoords());
	}
}
