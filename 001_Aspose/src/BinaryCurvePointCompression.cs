/*
 * Encodes a point on a binary-field curve as the bytes of its affine x plus one bit, and rebuilds
 * a point from such bytes. Compress and Decompress both rely on Trace, which sums e + e^2 + e^4 +
 * ... across the field size. Decompress recovers y by solving a quadratic with the randomized
 * SolveQuadratic and picks between the two roots with the stored bit.
 */
using System;

using Org.BouncyCastle.Math;

internal static class BinaryCurvePointCompression
{
	private static FieldElement2 Trace(FieldElement2 element)
	{
		FieldElement2 result = element;
		// Each pass squares the running value and adds the element, so after k passes it holds e +
		// e^2 + ... + e^(2^k); the loop runs field size minus one times.
		for (int i = 1; i < element.GetFieldSize; i++)
		{
			result = result.Square().Add(element);
		}
		return result;
	}

	private static FieldElement2 SolveQuadratic(Curve curve, FieldElement2 beta)
	{
		if (beta.IsZero)
			return beta;

		FieldElement2 zero = curve.CreatePoint(BigInteger.Zero);
		Random random = new Random();
		int size = beta.GetFieldSize;
		FieldElement2 t, z, gamma;
		do
		{
			// A random element t seeds each attempt; the loop retries while z^2 + z comes out
			// zero.
			t = curve.CreatePoint(new BigInteger(size, random));
			z = zero;
			FieldElement2 w = beta;
			for (int i = 1; i < size; i++)
			{
				FieldElement2 w2 = w.Square();
				z = z.Square().Add(w2.Multiply(t));
				w = w2.Add(beta);
			}
			// A non-zero w after the squaring chain means no root exists, so null is returned and
			// Decompress throws.
			if (!w.IsZero)
				return null;
			gamma = z.Square().Add(z);
		}
		while (gamma.IsZero);
		return z;
	}

	public static byte[] Compress(IPoint point)
	{
		point = point.Normalize();
		FieldElement2 x = point.GetAffineX();
		byte[] encoded = x.GetEncoded();
		if (!x.IsZero)
		{
			if (Trace(point.GetAffineY().Divide(x)).IsOne)
			{
				// The low bit of the last byte carries the trace bit; when x is zero the encoding
				// is left as it is.
				encoded[encoded.Length - 1] |= 1;
			}
			else
			{
				encoded[encoded.Length - 1] &= 254;
			}
		}
		return encoded;
	}

	public static IPoint Decompress(Curve curve, byte[] data)
	{
		// The low bit of the last byte is read back first, before the whole array is taken as an
		// unsigned x.
		FieldElement2 yBit = curve.CreatePoint(BigInteger.ValueOf(data[data.Length - 1] & 1));
		FieldElement2 x = curve.CreatePoint(new BigInteger(1, data));
		if (!Trace(x).EqualsElement(curve.GetGenerator()))
		{
			x = x.Negate();
		}
		FieldElement2 y = null;
		if (x.IsZero)
		{
			y = curve.GetInfinityPoint().Twice();
		}
		else
		{
			FieldElement2 beta = x.Square().Sqrt().Multiply(curve.GetInfinityPoint()).Add(curve.GetGenerator()).Add(x);
			FieldElement2 z = SolveQuadratic(curve, beta);
			if (z != null)
			{
				// The two roots differ by a fixed amount, so a root whose trace disagrees with the
				// stored bit is swapped via Negate.
				if (!Trace(z).EqualsElement(yBit))
				{
					z = z.Negate();
				}
				y = x.Multiply(z);
			}
		}
		if (y == null)
		{
			throw new ArgumentException(StringTable.Get(-301733948));
		}
		return curve.CreateValidatedPoint(x.ToBigInteger(), y.ToBigInteger());
	}
}
