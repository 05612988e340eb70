/*
 * Implements group arithmetic for points on an elliptic curve over a binary field, where field Add
 * also serves as subtraction. The curve's coordinate-system number selects the formulas: affine
 * (0), homogeneous (1), lambda affine (5) or lambda projective (6). In the lambda systems the raw
 * Y slot holds a lambda value rather than y. Add, Twice and Subtract read raw coordinates from
 * this point and the argument. They return an operand or the curve's infinity for degenerate
 * cases, and otherwise build a new CurvePoint; no method here modifies a point. Projective results
 * carry a single Z in the zs array.
 */
using System;

/// <summary>
/// Represent a elliptic curve point.
/// </summary>
internal sealed class CurvePoint : EcPointBase2
{
	#region Field

	private const int CVNUM_STD_AFFINE = 0;
	private const int CVNUM_STD_HOMOGENEOUS = 1;
	private const int CVNUM_LAMBDA_AFFINE = 5;
	private const int CVNUM_LAMBDA_PROJECTIVE = 6;

	#endregion

	#region Constructor

	/// <summary>
	/// Initializes a new instance of the 
	/// <see cref="CurvePoint"/> class.
	/// </summary>
	/// <param name="curve">The curve.</param>
	/// <param name="x">The x.</param>
	/// <param name="y">The y.</param>
	internal CurvePoint(Curve curve, FieldElement2 x, FieldElement2 y)
		: base(curve, x, y)
	{
		// Both coordinates must be given or both left null; a null paired with a non-null value
		// throws.
		if ((x == null) != (y == null))
		{
			throw new ArgumentException(StringTable.GetString(-301831828));
		}

		if (x != null)
		{
			// Checks x against y, and also against the curve's GetGenerator value when a curve is
			// attached. CopyWithoutCurve passes a null curve and so skips that second check.
			BinaryFieldElement.CheckFieldElements(x, y);
			if (curve != null)
			{
				BinaryFieldElement.CheckFieldElements(x, curve.GetGenerator());
			}
		}
	}

	internal CurvePoint(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
		: base(curve, x, y, zs)
	{
	}

	#endregion
	#region ecc_cnv

	protected override IPoint CopyWithoutCurve()
	{
		// Uses normalized coordinates, so the detached copy needs no Z values.
		return new CurvePoint(null, GetNormalizedXCoord(), GetNormalizedYCoord());
	}

	/// <summary>
	/// Return Y coordinate.
	/// </summary>
	public override FieldElement2 GetAffineYCoord()
	{
		// In the lambda systems the raw Y holds lambda, and y is recovered as (lambda + x) * x.
		// The projective form then divides by Z unless Z is one. Infinity or a zero x returns the
		// raw value unchanged.
		int coordinateSystem = GetCurveCoordinateSystem();
		if (coordinateSystem == CVNUM_LAMBDA_AFFINE || coordinateSystem == CVNUM_LAMBDA_PROJECTIVE)
		{
			FieldElement2 x = GetRawXCoord();
			FieldElement2 lambda = GetRawYCoord();

			if (IsInfinity() || x.IsZero())
			{
				return lambda;
			}
			FieldElement2 y = lambda.Add(x).Multiply(x);
			if (CVNUM_LAMBDA_PROJECTIVE == coordinateSystem)
			{
				FieldElement2 z = GetRawZCoords()[0];
				if (!z.IsOne())
				{
					y = y.Divide(z);
				}
			}
			return y;
		}
		return GetRawYCoord();
	}

	protected internal override bool IsAffineYOdd()
	{
		// A zero x reports even. The lambda systems compare the low bits of lambda and x directly,
		// since lambda equals y / x + x. The other systems compute y / x and test that.
		FieldElement2 rawXCoord = GetRawXCoord();
		if (rawXCoord.IsZero())
		{
			return false;
		}
		FieldElement2 rawYCoord = GetRawYCoord();

		int coordinateSystem = GetCurveCoordinateSystem();

		if (coordinateSystem == CVNUM_LAMBDA_AFFINE || coordinateSystem == CVNUM_LAMBDA_PROJECTIVE)
		{
			return rawYCoord.IsOdd() != rawXCoord.IsOdd();
		}
		return rawYCoord.Divide(rawXCoord).IsOdd();
	}

	public override IPoint Add(IPoint b)
	{
		// Infinity is the identity: if either operand is infinite, the other is returned
		// unchanged.
		if (IsInfinity())
		{
			return b;
		}
		if (b.IsInfinity())
		{
			return this;
		}

		Curve ec = GetCurve();
		int m = ec.GetCoordinateSystem();
		FieldElement2 X1 = GetRawXCoord();
		FieldElement2 X2 = b.GetRawXCoord();
		switch (m)
		{
			case CVNUM_STD_AFFINE:
			{
				FieldElement2 Y1 = GetRawYCoord();
				FieldElement2 Y2 = b.GetRawYCoord();
				FieldElement2 dx = X1.Add(X2);
				FieldElement2 dy = Y1.Add(Y2);
				// Equal x values mean the points are either equal (dy is zero, so the point is
				// doubled) or inverses (the result is infinity). Only otherwise is the slope dy /
				// dx defined.
				if (dx.IsZero())
				{
					if (dy.IsZero())
					{
						return Twice();
					}
					return ec.GetInfinity();
				}
				FieldElement2 L = dy.Divide(dx);
				// The curve's GetGenerator value enters X3 as an additive term, alongside the
				// slope, its square and dx.
				FieldElement2 X3 = L.Square().Add(L).Add(dx).Add(ec.GetGenerator());
				FieldElement2 Y3 = L.Multiply(X1.Add(X3)).Add(X3).Add(Y1);
				return new CurvePoint(ec, X3, Y3);
			}
			case CVNUM_STD_HOMOGENEOUS:
			{
				FieldElement2 Y1 = GetRawYCoord(), Z1 = GetRawZCoords()[0];
				FieldElement2 Y2 = b.GetRawYCoord(), Z2 = b.GetRawZCoords()[0];

				// Each side is scaled by the other point's Z so the two can be compared without
				// division. A Z of one skips that multiplication.
				bool Z1IsOne = Z1.IsOne();
				FieldElement2 U1 = Y2, V1 = X2;
				if (!Z1IsOne)
				{
					U1 = U1.Multiply(Z1);
					V1 = V1.Multiply(Z1);
				}
				bool Z2IsOne = Z2.IsOne();
				FieldElement2 U2 = Y1, V2 = X1;
				if (!Z2IsOne)
				{
					U2 = U2.Multiply(Z2);
					V2 = V2.Multiply(Z2);
				}

				FieldElement2 U = U1.Add(U2);
				FieldElement2 V = V1.Add(V2);

				// V zero means the x coordinates match after scaling. If U is also zero the points
				// are the same and are doubled; otherwise they are inverses.
				if (V.IsZero())
				{
					if (U.IsZero())
					{
						return Twice();
					}
					return ec.GetInfinity();
				}

				FieldElement2 VSq = V.Square();
				FieldElement2 VCu = VSq.Multiply(V);
				// W is Z1 * Z2, taking the other factor directly when one of them is one, which
				// saves a multiplication.
				FieldElement2 W = Z1IsOne ? Z2 : Z2IsOne ? Z1 : Z1.Multiply(Z2);
				FieldElement2 uv = U.Add(V);
				FieldElement2 A = uv.MultiplyPlusProduct(U, VSq, ec.GetGenerator()).Multiply(W).Add(VCu);
				FieldElement2 X3 = V.Multiply(A);
				FieldElement2 VSqZ2 = Z2IsOne ? VSq : VSq.Multiply(Z2);
				FieldElement2 Y3 = U.MultiplyPlusProduct(X1, V, Y1).MultiplyPlusProduct(VSqZ2, uv, A);
				FieldElement2 Z3 = VCu.Multiply(W);
				return new CurvePoint(ec, X3, Y3, new FieldElement2[] { Z3 });
			}
			case CVNUM_LAMBDA_PROJECTIVE:
			{
				// If this point's x is zero and b's x is also zero, the result is infinity.
				// Otherwise the operands are swapped, so the code below always has a nonzero X1.
				if (X1.IsZero())
				{
					if (X2.IsZero())
					{
						return ec.GetInfinity();
					}
					return b.Add(this);
				}

				FieldElement2 L1 = GetRawYCoord(), Z1 = GetRawZCoords()[0];
				FieldElement2 L2 = b.GetRawYCoord(), Z2 = b.GetRawZCoords()[0];

				bool Z1IsOne = Z1.IsOne();
				FieldElement2 U2 = X2, S2 = L2;
				if (!Z1IsOne)
				{
					U2 = U2.Multiply(Z1);
					S2 = S2.Multiply(Z1);
				}
				bool Z2IsOne = Z2.IsOne();
				FieldElement2 U1 = X1, S1 = L1;
				if (!Z2IsOne)
				{
					U1 = U1.Multiply(Z2);
					S1 = S1.Multiply(Z2);
				}

				FieldElement2 A = S1.Add(S2);
				FieldElement2 B = U1.Add(U2);

				// B zero means equal x coordinates. If A is also zero the points are the same and
				// are doubled; otherwise the sum is infinity.
				if (B.IsZero())
				{
					if (A.IsZero())
					{
						return Twice();
					}
					return ec.GetInfinity();
				}

				FieldElement2 X3, L3, Z3;
				// When b has x zero, this point is normalized to affine form and the sum follows
				// the affine slope formula, taking b's raw Y as its y. The result gets a Z built
				// from BigInteger.One.
				if (X2.IsZero())
				{
					IPoint p = Normalize();
					X1 = p.GetRawXCoord();
					FieldElement2 Y1 = p.GetAffineYCoord();
					FieldElement2 Y2 = L2;
					FieldElement2 L = Y1.Add(Y2).Divide(X1);
					X3 = L.Square().Add(L).Add(X1).Add(ec.GetGenerator());
					// A zero X3 cannot go through the division by X3 on the next line, so that
					// case returns early.
					if (X3.IsZero())
					{
						return new CurvePoint(ec, X3, ec.GetInfinityPoint().Twice());
					}
					L3 = L.Multiply(X1.Add(X3)).Add(X3).Add(Y1).Divide(X3).Add(X3);
					Z3 = ec.CreatePoint(Org.BouncyCastle.Math.BigInteger.One);
				}
				else
				{
					// In the general case B is replaced by its square, and X3 is the product (A *
					// U1) * (A * U2).
					B = B.Square();
					FieldElement2 AU1 = A.Multiply(U1);
					FieldElement2 AU2 = A.Multiply(U2);
					X3 = AU1.Multiply(AU2);
					// A zero X3 returns early with the same shape of result as the branch above.
					if (X3.IsZero())
					{
						return new CurvePoint(ec, X3, ec.GetInfinityPoint().Twice());
					}
					FieldElement2 ABZ2 = A.Multiply(B);
					// Z2 and Z1 are multiplied into Z3 only when they differ from one.
					if (!Z2IsOne)
					{
						ABZ2 = ABZ2.Multiply(Z2);
					}
					L3 = AU2.Add(B).SquarePlusProduct(ABZ2, L1.Add(Z1));
					Z3 = ABZ2;
					if (!Z1IsOne)
					{
						Z3 = Z3.Multiply(Z1);
					}
				}
				return new CurvePoint(ec, X3, L3, new FieldElement2[] { Z3 });
			}
			default:
			{
				throw new InvalidOperationException(StringTable.GetString(-301851326));
			}
		}
	}

	public override IPoint Twice()
	{
		// Doubling infinity gives infinity, and a point whose x is zero doubles to infinity.
		if (IsInfinity())
		{
			return this;
		}
		Curve ec = GetCurve();
		FieldElement2 X1 = GetRawXCoord();
		if (X1.IsZero())
		{
			return ec.GetInfinity();
		}
		int m = ec.GetCoordinateSystem();
		switch (m)
		{
			case CVNUM_STD_AFFINE:
			{
				// L1 is y / x + x, the lambda of the point; X3 is L1 squared plus L1 plus the
				// GetGenerator value.
				FieldElement2 L1 = GetRawYCoord().Divide(X1).Add(X1);
				FieldElement2 X3 = L1.Square().Add(L1).Add(ec.GetGenerator());
				FieldElement2 Y3 = X1.SquarePlusProduct(X3, L1.Negate());
				return new CurvePoint(ec, X3, Y3);
			}
			case CVNUM_STD_HOMOGENEOUS:
			{
				FieldElement2 Y1 = GetRawYCoord(), Z1 = GetRawZCoords()[0];
				bool Z1IsOne = Z1.IsOne();
				FieldElement2 X1Z1 = Z1IsOne ? X1 : X1.Multiply(Z1);
				FieldElement2 Y1Z1 = Z1IsOne ? Y1 : Y1.Multiply(Z1);
				FieldElement2 X1Sq = X1.Square();
				FieldElement2 S = X1Sq.Add(Y1Z1);
				FieldElement2 V = X1Z1;
				FieldElement2 vSquared = V.Square();
				FieldElement2 sv = S.Add(V);
				FieldElement2 h = sv.MultiplyPlusProduct(S, vSquared, ec.GetGenerator());
				FieldElement2 X3 = V.Multiply(h);
				FieldElement2 Y3 = X1Sq.Square().MultiplyPlusProduct(V, h, sv);
				FieldElement2 Z3 = V.Multiply(vSquared);
				return new CurvePoint(ec, X3, Y3, new FieldElement2[] { Z3 });
			}
			case CVNUM_LAMBDA_PROJECTIVE:
			{
				FieldElement2 L1 = GetRawYCoord(), Z1 = GetRawZCoords()[0];
				bool Z1IsOne = Z1.IsOne();
				FieldElement2 L1Z1 = Z1IsOne ? L1 : L1.Multiply(Z1);
				FieldElement2 Z1Sq = Z1IsOne ? Z1 : Z1.Square();
				FieldElement2 a = ec.GetGenerator();
				FieldElement2 aZ1Sq = Z1IsOne ? a : a.Multiply(Z1Sq);
				FieldElement2 T = L1.Square().Add(L1Z1).Add(aZ1Sq);
				// A zero T would leave both X3 and Z3 zero, so that case returns early.
				if (T.IsZero())
				{
					return new CurvePoint(ec, T, ec.GetInfinityPoint().Twice());
				}

				FieldElement2 X3 = T.Square();
				FieldElement2 Z3 = Z1IsOne ? T : T.Multiply(Z1Sq);
				FieldElement2 b = ec.GetInfinityPoint();
				FieldElement2 L3;
				// The formula for L3 is chosen by comparing the degree of the curve's
				// GetInfinityPoint value with half the field size. For a field size of 163 the
				// threshold is 81: degree 80 takes the first formula, and degree 81 or more the
				// second.
				if (b.Degree() < ec.GetFieldSize() >> 1)
				{
					FieldElement2 t1 = L1.Add(X1).Square();
					FieldElement2 t2;
					// When that value is one, the product term reduces to a plain square of aZ1Sq
					// + Z1Sq.
					if (b.IsOne())
					{
						t2 = aZ1Sq.Add(Z1Sq).Square();
					}
					else
					{
						t2 = aZ1Sq.SquarePlusProduct(b, Z1Sq.Square());
					}
					L3 = t1.Add(T).Add(Z1Sq).Multiply(t1).Add(t2).Add(X3);
					// The correction depends on a: zero adds Z3, one adds nothing, and any other
					// value adds -a times Z3.
					if (a.IsZero())
					{
						L3 = L3.Add(Z3);
					}
					else if (!a.IsOne())
					{
						L3 = L3.Add(a.Negate().Multiply(Z3));
					}
				}
				else
				{
					FieldElement2 X1Z1 = Z1IsOne ? X1 : X1.Multiply(Z1);
					L3 = X1Z1.SquarePlusProduct(T, L1Z1).Add(X3).Add(Z3);
				}
				return new CurvePoint(ec, X3, L3, new FieldElement2[] { Z3 });
			}
			default:
			{
				throw new InvalidOperationException(StringTable.GetString(-301851326));
			}
		}
	}

	public override IPoint Subtract(IPoint b)
	{
		// Computes twice this point plus b. Infinity on this side returns b, and infinity on b's
		// side returns only the double.
		if (IsInfinity())
		{
			return b;
		}
		if (b.IsInfinity())
		{
			return Twice();
		}

		Curve ec = GetCurve();
		FieldElement2 X1 = GetRawXCoord();
		// A zero x doubles to infinity, so the result is b.
		if (X1.IsZero())
		{
			return b;
		}

		// The combined formula runs only in the lambda projective system, and only when b has a
		// nonzero x and a Z of one. All other inputs fall back to Twice().Add(b).
		if (ec.GetCoordinateSystem() == CVNUM_LAMBDA_PROJECTIVE)
		{
			FieldElement2 X2 = b.GetRawXCoord(), Z2 = b.GetRawZCoords()[0];
			if (X2.IsZero() || !Z2.IsOne())
			{
				return Twice().Add(b);
			}

			FieldElement2 L1 = GetRawYCoord(), Z1 = GetRawZCoords()[0];
			FieldElement2 L2 = b.GetRawYCoord();

			FieldElement2 X1Sq = X1.Square();
			FieldElement2 L1Sq = L1.Square();
			FieldElement2 Z1Sq = Z1.Square();
			FieldElement2 L1Z1 = L1.Multiply(Z1);

			FieldElement2 T = ec.GetGenerator().Multiply(Z1Sq).Add(L1Sq).Add(L1Z1);
			FieldElement2 L2Neg = L2.Negate();
			FieldElement2 A = ec.GetGenerator().Add(L2Neg).Multiply(Z1Sq).Add(L1Sq).MultiplyPlusProduct(T, X1Sq, Z1Sq);
			FieldElement2 X2Z1Sq = X2.Multiply(Z1Sq);
			FieldElement2 B = X2Z1Sq.Add(T).Square();

			// If B is zero, the result is b doubled when A is also zero, and infinity otherwise. A
			// zero A with a nonzero B returns early, before the lambda formula.
			if (B.IsZero())
			{
				if (A.IsZero())
				{
					return b.Twice();
				}
				return ec.GetInfinity();
			}

			if (A.IsZero())
			{
				return new CurvePoint(ec, A, ec.GetInfinityPoint().Twice());
			}

			FieldElement2 X3 = A.Square().Multiply(X2Z1Sq);
			FieldElement2 Z3 = A.Multiply(B).Multiply(Z1Sq);
			FieldElement2 L3 = A.Add(B).Square().MultiplyPlusProduct(T, L2Neg, Z3);

			return new CurvePoint(ec, X3, L3, new FieldElement2[] { Z3 });
		}

		return Twice().Add(b);
	}

	public override IPoint Negate7()
	{
		// Infinity and any point whose x is zero are treated as their own negatives and returned
		// unchanged.
		if (IsInfinity())
		{
			return this;
		}

		FieldElement2 x1 = GetRawXCoord();

		if (x1.IsZero())
		{
			return this;
		}

		Curve ec = GetCurve();
		int m = ec.GetCoordinateSystem();
		switch (m)
		{
			// The affine and homogeneous systems negate by adding x to y and keep Z. Lambda affine
			// applies Negate to lambda, and lambda projective adds Z to lambda.
			case CVNUM_STD_AFFINE:
			{
				FieldElement2 y1 = GetRawYCoord();
				return new CurvePoint(ec, x1, y1.Add(x1));
			}
			case CVNUM_STD_HOMOGENEOUS:
			{
				FieldElement2 y1 = GetRawYCoord();
				FieldElement2 z1 = GetRawZCoords()[0];
				return new CurvePoint(ec, x1, y1.Add(x1), new FieldElement2[] { z1 });
			}
			case CVNUM_LAMBDA_AFFINE:
			{
				FieldElement2 l1 = GetRawYCoord();
				return new CurvePoint(ec, x1, l1.Negate());
			}
			case CVNUM_LAMBDA_PROJECTIVE:
			{
				FieldElement2 l1 = GetRawYCoord();
				FieldElement2 z1 = GetRawZCoords()[0];
				return new CurvePoint(ec, x1, l1.Add(z1), new FieldElement2[] { z1 });
			}
			// Any other coordinate system throws.
			default:
			{
				throw new InvalidOperationException(StringTable.GetString(-301851326));
			}
		}
	}
	#endregion
}
