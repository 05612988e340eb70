/*
 * Signs and verifies integer pairs over an elliptic-curve domain. Configure picks signing (private
 * key plus random source) or verification (public point), and each operation throws
 * InvalidOperationException when used in the other mode. Split produces (r, s) with r derived from
 * the domain point times a random k reduced mod n and s = (k*e + d*r) mod n. Verify checks both
 * values lie in [1, n-1] and compares a recomputed x coordinate mod n with r.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class DsaSigner2 : IEncodedInteger
{
	private NamedItemBase key;

	private RandomSource3 random;

	private bool forSigning;

	public DsaSigner2()
	{
	}

	public string Text()
	{
		// Text() and Value() read from whichever key Configure last stored, so Configure must be
		// called first.
		return key.bhkx();
	}

	public void Configure(bool forSigning, CipherParameters parameters)
	{
		this.forSigning = forSigning;
		if (forSigning)
		{
			// The random source is split out of the parameters before the key type is checked; a
			// non-EcDomain key throws CustomException.
			parameters = KeyConverter2.akhe(parameters, out var rnd);
			if (!(parameters is EcDomain))
			{
				throw new CustomException(StringTable.xjd(-301845408));
			}
			EcDomain privateKey = (EcDomain)parameters;
			key = privateKey;
			random = QueryFactory.Create(rnd);
		}
		else
		{
			// Verification needs a NamedReference public key, and the random source is cleared.
			if (!(parameters is NamedReference))
			{
				throw new CustomException(StringTable.xjd(-301845058));
			}
			NamedReference publicKey = (NamedReference)parameters;
			key = publicKey;
			random = null;
		}
	}

	public BigInteger Value()
	{
		return key.bhky().atjc();
	}

	public BigInteger[] Split(byte[] message)
	{
		if (!forSigning)
		{
			throw new InvalidOperationException(StringTable.xjd(-301845112));
		}
		// The message bytes are read as an unsigned big-endian integer e, and the order n comes
		// from the key's domain.
		BigInteger bigInteger = new BigInteger(1, message);
		EcDomain2 domain = key.bhky();
		BigInteger bigInteger2 = domain.atjc();
		BigInteger x = ((EcDomain)key).GetKeyValue();
		IMultiplier multiplier = CreateRandomGenerator();
		BigInteger bigInteger4;
		BigInteger bigInteger5;
		while (true)
		{
			// Draws k with n's bit length and retries until 0 < k < n and both r and s are
			// non-zero.
			BigInteger bigInteger3 = BigIntegerGenerator.RandomBigInteger(bigInteger2.BitLength, random);
			if (!bigInteger3.Equals(BigInteger.Zero) && bigInteger3.CompareTo(bigInteger2) < 0)
			{
				bigInteger4 = multiplier.Multiply(domain.atjb(), bigInteger3).acdh().accy().maz()
					.Mod(bigInteger2);
				if (!bigInteger4.Equals(BigInteger.Zero))
				{
					// For example, with n = 7, k = 3, e = 2, d = 4 and r = 5: s = (3*2 + 4*5) mod
					// 7 = 26 mod 7 = 5.
					bigInteger5 = bigInteger3.Multiply(bigInteger).Add(x.Multiply(bigInteger4)).Mod(bigInteger2);
					if (!bigInteger5.Equals(BigInteger.Zero))
					{
						break;
					}
				}
			}
		}
		return new BigInteger[2] { bigInteger4, bigInteger5 };
	}

	public bool Verify(byte[] message, BigInteger r, BigInteger s)
	{
		if (forSigning)
		{
			throw new InvalidOperationException(StringTable.xjd(-301845010));
		}
		BigInteger bigInteger = new BigInteger(1, message);
		BigInteger bigInteger2 = key.bhky().atjc();
		// Values outside [1, n-1] are rejected before any point arithmetic.
		if (r.CompareTo(BigInteger.One) < 0 || r.CompareTo(bigInteger2) >= 0)
		{
			return false;
		}
		if (s.CompareTo(BigInteger.One) < 0 || s.CompareTo(bigInteger2) >= 0)
		{
			return false;
		}
		// v is the inverse of e mod n; then z1 = s*v and z2 = (n - r)*v, both mod n.
		BigInteger bigInteger3 = BigIntegerGenerator.TryModInverse(bigInteger2, bigInteger);
		BigInteger b = s.Multiply(bigInteger3).Mod(bigInteger2);
		BigInteger x = bigInteger2.Subtract(r).Multiply(bigInteger3).Mod(bigInteger2);
		IPoint point = key.bhky().atjb();
		IPoint y = ((NamedReference)key).GetReference();
		// Combines the domain point times z1 with the public point times z2; a point at infinity
		// fails verification.
		IPoint point2 = PointMath.TwinMultiply(point, b, y, x).acdh();
		if (point2.acdi())
		{
			return false;
		}
		return point2.accy().maz().Mod(bigInteger2)
			.Equals(r);
	}

	/// <summary>
	/// A new SecureRandomSource is created for each signature and supplies the point
	/// multiplication.
	/// </summary>
	protected IMultiplier CreateRandomGenerator()
	{
		return new SecureRandomSource();
	}
}
