/*
 * Produces and checks elliptic-curve signature pairs (r, s). The message becomes a field element,
 * which is multiplied by the x-coordinate of a point and reduced to the integer r; s is then built
 * from r, the private value and a random k against the domain order. Configure must run first,
 * because it fills the shared key field (and random, when signing), and both Split and Verify read
 * the domain from that field.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class EcDsaSigner : IEncodedInteger
{
	private NamedItemBase key;

	private RandomSource3 random;

	public EcDsaSigner()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string Text()
	{
		return StringTable.xjd(-301845385);
	}

	/// <summary>
	/// When signing, the parameters are unwrapped through KeyConverter2.akhe, which also gives the
	/// random source handed to QueryFactory. When verifying, the parameters are used as they are
	/// and random is cleared. A key of the wrong kind throws CustomException.
	/// </summary>
	public void Configure(bool forSigning, CipherParameters parameters)
	{
		if (forSigning)
		{
			CipherParameters converted = KeyConverter2.akhe(parameters, out var providedRandom);
			if (!(converted is EcDomain privateKey))
			{
				throw new CustomException(StringTable.xjd(-301845408));
			}
			key = privateKey;
			random = QueryFactory.Create(providedRandom);
			return;
		}
		if (!(parameters is NamedReference publicKey))
		{
			throw new CustomException(StringTable.xjd(-301845058));
		}
		key = publicKey;
		random = null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public BigInteger Value()
	{
		// Returns the same domain value that Split and Verify use as the order.
		return key.bhky().atjc();
	}

	public BigInteger[] Split(byte[] message)
	{
		EcDomain2 domain = key.bhky();
		Curve curve = domain.atja();
		FieldElement2 hash = HashToField(curve, message);
		// A zero hash is replaced by the element built from BigInteger.cjkc. Verify makes the same
		// swap, so both sides work from the same hash.
		if (hash.IsZero())
		{
			hash = curve.CreatePoint(BigInteger.cjkc);
		}
		BigInteger order = domain.atjc();
		BigInteger privateValue = ((EcDomain)key).GetKeyValue();
		IMultiplier multiplier = CreateKCalculator();
		BigInteger r;
		BigInteger s;
		// A fresh k is drawn on each pass until x is nonzero and both r and s pass the cjlm() >= 1
		// test. Any rejected k is discarded.
		while (true)
		{
			BigInteger k = BigIntegerGenerator.RandomBelow(BigInteger.cjkc, order.cjlp(BigInteger.cjkc), random);
			FieldElement2 x = multiplier.Multiply(domain.atjb(), k).acdh().accy();
			if (!x.IsZero())
			{
				FieldElement2 product = hash.Multiply(x);
				r = FieldToInteger(order, product);
				if (r.cjlm() >= 1)
				{
					s = r.cjln(privateValue).cjky(k).cjlc(order);
					if (s.cjlm() >= 1)
					{
						break;
					}
				}
			}
		}
		return new BigInteger[2]
		{
			r,
			s
		};
	}

	public bool Verify(byte[] message, BigInteger r, BigInteger s)
	{
		EcDomain2 domain = key.bhky();
		BigInteger order = domain.atjc();
		// Out-of-range r or s is rejected before any curve arithmetic, so values at or above the
		// order never verify.
		if (r.cjlm() < 1 || s.cjlm() < 1 || r.CompareTo(order) >= 0 || s.CompareTo(order) >= 0)
		{
			return false;
		}
		Curve curve = domain.atja();
		FieldElement2 hash = HashToField(curve, message);
		if (hash.IsZero())
		{
			hash = curve.CreatePoint(BigInteger.cjkc);
		}
		IPoint basePoint = domain.atjb();
		IPoint publicPoint = ((NamedReference)key).GetReference();
		// Combines s with the base point and r with the stored public point in one call. A result
		// reporting acdi() fails verification.
		IPoint point = PointMath.TwinMultiply(basePoint, s, publicPoint, r);
		if (point.acdi())
		{
			return false;
		}
		FieldElement2 product = hash.Multiply(point.acdh().accy());
		// Verification succeeds only when the recomputed integer equals r exactly.
		return FieldToInteger(order, product).Equals(r);
	}

	protected IMultiplier CreateKCalculator()
	{
		return new SecureRandomSource();
	}

	private static FieldElement2 HashToField(Curve curve, byte[] message)
	{
		byte[] copy = ArrayCopier.acrq(message);
		return curve.CreatePoint(TruncateToBits(new BigInteger(1, copy), curve.GetFieldSize()));
	}

	private static BigInteger FieldToInteger(BigInteger order, FieldElement2 element)
	{
		return TruncateToBits(element.ToBigInteger(), order.cjlc() - 1);
	}

	private static BigInteger TruncateToBits(BigInteger value, int bits)
	{
		// Values whose cjlc() is within bits pass unchanged. Longer ones are reduced against
		// BigInteger.cjkc.cjli(bits).
		if (value.cjlc() > bits)
		{
			value = value.cjlc(BigInteger.cjkc.cjli(bits));
		}
		return value;
	}
}
