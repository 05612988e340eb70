/*
 * Shared logic for curves over a binary field. The constructor turns a field degree and reduction
 * exponents into a field object, and CreatePoint converts integers into field elements. Points are
 * built from x and y by CreateRawPoint, or from x and a parity bit by DecompressPoint, which
 * solves a quadratic through SolveQuadratic. Coordinate systems 5 and 6 store y as y/x + x instead
 * of plain y, so both point builders branch on GetCoordinateSystem. Random elements use
 * GetFieldSize as their bit length.
 */
using System;
using Org.BouncyCastle.Math;

internal abstract class BinaryCurveBase : Curve
{
	protected BinaryCurveBase(int m, int k1, int k2, int k3) : base(BuildField(m, k1, k2, k3))
	{
	}

	public static BigInteger ComputeCurveParameter(int m, int[] ks, BigInteger value)
	{
		ulong[] words = BinaryArrayEncoder.avrn(m, value);
		// Packs value into words for degree m with avrn, wraps them as an element reduced by the
		// exponents in ks, and returns that element's Sqrt as a BigInteger.
		return new BinaryFieldElement(ReductionParams.CreateFromArray(m, ks), words).Sqrt().ToBigInteger();
	}

	private static IFieldElement BuildField(int m, int k1, int k2, int k3)
	{
		// A degree above the configured limit is rejected before any field object is built.
		int maxFieldSize = CipherModes.GetInt(CipherModes.LookupString10, 1142);
		if (m > maxFieldSize)
		{
			throw new ArgumentException(StringTable.xjd(-301851341));
		}
		// Zero k2 and k3 give a three-term set and anything else a five-term set: m=167 with k1=6
		// gives {0, 6, 167}, while m=163 with 3, 6, 7 gives {0, 3, 6, 7, 163}.
		return FieldConverter.afbu(((k2 | k3) == 0) ? new int[3] { 0, k1, m } : new int[5] { 0, k1, k2, k3, m });
	}

	public override IPoint CreateRawPoint(BigInteger x, BigInteger y)
	{
		FieldElement2 xElement = CreatePoint(x);
		FieldElement2 yElement = CreatePoint(y);
		int coordinateSystem = this.GetCoordinateSystem();
		// The unsigned subtraction is true only for systems 5 and 6: system 4 wraps to a huge
		// value and system 7 gives 2.
		if ((uint)(coordinateSystem - 5) <= 1u)
		{
			if (xElement.IsZero())
			{
				// With x zero there is nothing to divide by, so y is kept and only checked: its
				// square must equal GetInfinityPoint(), otherwise an ArgumentException is thrown.
				if (!yElement.Square().EqualsElement(GetInfinityPoint()))
				{
					throw new ArgumentException();
				}
			}
			else
			{
				yElement = yElement.Divide(xElement).Add(xElement);
			}
		}
		return CreateAffinePoint(xElement, yElement);
	}

	public override bool IsValidCoordinate(BigInteger value)
	{
		return value != null && value.cjlm() >= 0 && value.cjlc() <= GetFieldSize();
	}

	public override FieldElement2 CreatePoint(RandomSource3 random)
	{
		int fieldSize = GetFieldSize();
		return CreatePoint(BigIntegerGenerator.RandomBigInteger(fieldSize, random));
	}

	public override FieldElement2 DecodeFieldPoint(RandomSource3 random)
	{
		int fieldSize = GetFieldSize();
		// Both factors are drawn nonzero through RandomNonZero before they are multiplied.
		FieldElement2 first = CreatePoint(RandomNonZero(random, fieldSize));
		FieldElement2 second = CreatePoint(RandomNonZero(random, fieldSize));
		return first.Multiply(second);
	}

	protected override IPoint DecompressPoint(int yTilde, BigInteger x)
	{
		FieldElement2 xElement = CreatePoint(x);
		FieldElement2 yElement = null;
		if (xElement.IsZero())
		{
			// An x of zero takes its single y from GetInfinityPoint().Twice() and skips the
			// quadratic.
			yElement = GetInfinityPoint().Twice();
		}
		else
		{
			FieldElement2 beta = xElement.Square().Sqrt().Multiply(GetInfinityPoint()).Add(GetGenerator())
				.Add(xElement);
			FieldElement2 z = this.SolveQuadratic(beta);
			if (z != null)
			{
				// yTilde picks between z and its Negate by parity, so yTilde 1 with an even z
				// flips z.
				if (z.IsOdd() != (yTilde == 1))
				{
					z = z.Negate();
				}
				int coordinateSystem = this.GetCoordinateSystem();
				if ((uint)(coordinateSystem - 5) <= 1u)
				{
					yElement = z.Add(xElement);
				}
				else
				{
					yElement = z.Multiply(xElement);
				}
			}
		}
		// yElement stays null when SolveQuadratic finds no root, and that becomes an
		// ArgumentException.
		if (yElement == null)
		{
			throw new ArgumentException(StringTable.xjd(-301733948));
		}
		return CreateAffinePoint(xElement, yElement);
	}

	/// <summary>
	/// Returns a z with z squared plus z equal to beta, or null when the residue test or the checks
	/// find none. Odd field sizes take SquareRoot and verify it, while even sizes use a randomized
	/// loop.
	/// </summary>
	internal FieldElement2 SolveQuadratic(FieldElement2 beta)
	{
		ElementValue element = (ElementValue)beta;
		bool isResidue = element.IsResidue();
		if (isResidue && element.LegendreSymbol() != 0)
		{
			return null;
		}
		int fieldSize = GetFieldSize();
		if ((fieldSize & 1) != 0)
		{
			FieldElement2 root = element.SquareRoot();
			if (isResidue || root.Square().Add(root).Add(beta)
				.IsZero())
			{
				return root;
			}
			return null;
		}
		// Zero already solves z squared plus z equals zero.
		if (beta.IsZero())
		{
			return beta;
		}
		FieldElement2 zeroElement = CreatePoint(BigInteger.cjkb);
		// Each pass uses a fresh random t over fieldSize - 1 steps. A nonzero final w means there
		// is no solution, and a z whose z squared plus z is zero is discarded and the pass is
		// repeated.
		do
		{
			FieldElement2 t = CreatePoint(BigInteger.cjkz(fieldSize));
			FieldElement2 z = zeroElement;
			FieldElement2 w = beta;
			for (int i = 1; i < fieldSize; i++)
			{
				FieldElement2 wSquared = w.Square();
				z = z.Square().Add(wSquared.Multiply(t));
				w = wSquared.Add(beta);
			}
			if (!w.IsZero())
			{
				break;
			}
			FieldElement2 check = z.Square().Add(z);
			if (!check.IsZero())
			{
				return z;
			}
		}
		while (true);
		return null;
	}

	/**
	 * @return true if this is a Koblitz curve (ABC curve).
	 */
	public virtual bool HasValidParameters()
	{
		return sim != null && sin != null && Infinity.IsOne() && (Generator.IsZero() || Generator.IsOne());
	}

	private static BigInteger RandomNonZero(RandomSource3 random, int bitLength)
	{
		BigInteger value;
		// Redraws until cjlm() is positive, so a draw that fails that test is never returned.
		do
		{
			value = BigIntegerGenerator.RandomBigInteger(bitLength, random);
		}
		while (value.cjlm() <= 0);
		return value;
	}
}
