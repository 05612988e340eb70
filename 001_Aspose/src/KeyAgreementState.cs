/*
 * Keeps the state of a multi-step exchange of BigInteger values, each step derived through
 * NonceDerivation with the stored digest. Calls must follow this order: Initialize (or
 * InitializeFromKeyPair), ComputePublicValue, ComputeSecret with the peer's value, VerifyResponse,
 * ComputeFinalValue, ComputeConfirmation. Each step stores its result in a field that later steps
 * read. The last three throw BinaryFormatException when a field they need is still null.
 */
using Org.BouncyCastle.Math;
using System;

internal sealed class KeyAgreementState
{
	protected BigInteger modulus;

	protected BigInteger generator;

	protected BigInteger privateValue;

	protected RandomSource3 random;

	protected IByteStream digest;

	protected BigInteger reducedValue;

	/// <summary>
	/// Holds the random value from ComputeCommitment. The value returned to callers is
	/// blindedValue.
	/// </summary>
	protected BigInteger publicValue;

	protected BigInteger blindedValue;

	protected BigInteger intermediate;

	protected BigInteger commitment;

	protected BigInteger response;

	protected BigInteger finalValue;

	protected BigInteger confirmation;

	public void Initialize(BigInteger c, BigInteger e, BigInteger g, IByteStream i, RandomSource3 o)
	{
		modulus = c;
		generator = e;
		privateValue = g;
		random = o;
		digest = i;
	}

	public void InitializeFromKeyPair(BigIntPair c, BigInteger e, IByteStream g, RandomSource3 i)
	{
		Initialize(c.GetPrime(), c.GetGenerator(), e, g, i);
	}

	public BigInteger ComputePublicValue()
	{
		BigInteger x = NonceDerivation.Derive(digest, modulus, generator);
		publicValue = ComputeCommitment();
		blindedValue = x.cjln(privateValue).cjlc(modulus).cjky(generator.cjla(publicValue, modulus)).cjlc(modulus);
		return blindedValue;
	}

	public BigInteger ComputeSecret(BigInteger c)
	{
		// reducedValue comes from the peer value and the modulus, and together with blindedValue
		// it feeds intermediate.
		reducedValue = NonceDerivation.Reduce(modulus, c);
		intermediate = NonceDerivation.Derive(digest, modulus, reducedValue, blindedValue);
		commitment = CalculateCommitment();
		return commitment;
	}

	protected BigInteger ComputeCommitment()
	{
		return NonceDerivation.DeriveRandom(digest, modulus, generator, random);
	}

	private BigInteger CalculateCommitment()
	{
		return privateValue.cjla(intermediate, modulus).cjln(reducedValue).cjlc(modulus)
			.cjla(publicValue, modulus);
	}

	public Boolean VerifyResponse(BigInteger c)
	{
		if (reducedValue == null || blindedValue == null || commitment == null)
		{
			throw new BinaryFormatException(StringTable.xjd(-301823549));
		}
		// A mismatch returns false without setting response, so ComputeFinalValue keeps throwing
		// until a matching value is given.
		if (!NonceDerivation.DeriveBlinded(digest, modulus, reducedValue, blindedValue, commitment).Equals(c))
		{
			return false;
		}
		response = c;
		return true;
	}

	public BigInteger ComputeFinalValue()
	{
		if (reducedValue == null || response == null || commitment == null)
		{
			throw new BinaryFormatException(StringTable.xjd(-301823643));
		}
		finalValue = NonceDerivation.DeriveBlinded2(digest, modulus, reducedValue, response, commitment);
		return finalValue;
	}

	public BigInteger ComputeConfirmation()
	{
		if (commitment == null || response == null || finalValue == null)
		{
			throw new BinaryFormatException(StringTable.xjd(-301823583));
		}
		confirmation = NonceDerivation.DeriveSimple(digest, modulus, commitment);
		return confirmation;
	}
}
