/*
 * Signs and verifies discrete-log signatures using a modulus p, an order q and a base value a from
 * the key parameters. Configure must run first: true with a private key before Split, or false
 * with a public key before Verify, because each of those casts the stored key.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DsaSigner : IEncodedInteger
{
	private SignerKeyParameters keyParameters;

	private RandomSource3 randomSource;

	public DsaSigner()
	{
	}

	public string Text
	{
		get
		{
			return StringTable.GetString(-301764787);
		}
	}

	public void Configure(bool A_0, CipherParameters A_1)
	{
		if (A_0)
		{
			A_1 = KeyConverter2.ExtractRandom(A_1, out var random);
			if (!(A_1 is ParameterSymbol privateKey))
			{
				throw new CustomException(StringTable.GetString(-301856438));
			}
			keyParameters = privateKey;
			randomSource = QueryFactory.Create(random);
		}
		else
		{
			if (!(A_1 is PublicKeyParameters publicKey))
			{
				throw new CustomException(StringTable.GetString(-301855078));
			}
			keyParameters = publicKey;
			randomSource = null;
		}
	}

	public BigInteger Value
	{
		get
		{
			return keyParameters.GetParameters().GetQ();
		}
	}

	public BigInteger[] Split(byte[] A_0)
	{
		// The message bytes are read as a non-negative integer m. A fresh k below q is drawn by
		// rejection, then r = (a^k mod p) mod q and s = (k*m + x*r) mod q, where x is the private
		// scalar.
		BigInteger b = new BigInteger(1, A_0, false);
		ResolvedKey parameters = keyParameters.GetParameters();
		BigInteger val;
		do
		{
			val = new BigInteger(parameters.GetQ().GetBitLength(), randomSource);
		}
		while (val.CompareTo(parameters.GetQ()) >= 0);
		BigInteger val2 = parameters.GetA().ModPow(val, parameters.GetP()).Mod(parameters.GetQ());
		return new BigInteger[2]
		{
			val2,
			val.Multiply(b).Add(((ParameterSymbol)keyParameters).GetScalar().Multiply(val2)).Mod(parameters.GetQ())
		};
	}

	public bool Verify(byte[] A_0, BigInteger A_1, BigInteger A_2)
	{
		BigInteger b = new BigInteger(1, A_0, false);
		ResolvedKey parameters = keyParameters.GetParameters();
		// Both r and s must lie in [0, q); anything outside that range fails before any
		// exponentiation.
		if (A_1.GetSignum() < 0 || parameters.GetQ().CompareTo(A_1) <= 0)
		{
			return false;
		}
		if (A_2.GetSignum() < 0 || parameters.GetQ().CompareTo(A_2) <= 0)
		{
			return false;
		}
		// For prime q, m^(q-2) mod q is the inverse of m. The check rebuilds (a^(s/m) * y^(-r/m)
		// mod p) mod q and compares it with r.
		BigInteger sm = b.ModPow(parameters.GetQ().Subtract(BigInteger.Two), parameters.GetQ());
		BigInteger b2 = A_2.Multiply(sm).Mod(parameters.GetQ());
		BigInteger a = parameters.GetQ().Subtract(A_1).Multiply(sm).Mod(parameters.GetQ());
		b2 = parameters.GetA().ModPow(b2, parameters.GetP());
		a = ((PublicKeyParameters)keyParameters).GetY().ModPow(a, parameters.GetP());
		return b2.Multiply(a).Mod(parameters.GetP()).Mod(parameters.GetQ())
			.Equals(A_1);
	}
}
