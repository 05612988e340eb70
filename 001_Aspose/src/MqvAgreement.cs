/// <summary>
/// Runs one side of a key agreement that mixes a salt, an identity and a password with a random
/// local value over the modulus Prime. Each step saves its intermediate values in fields, and the
/// next step reads them. The calls must go in this order: Initialize or InitializeFromKeyPair, then
/// ComputeEphemeralPublic, ComputePeerSecret, ComputeConfirmationTag, VerifyConfirmation and
/// ComputeValidationTag. Every derivation goes through NonceDerivation with the stored
/// DomainParameters and Prime. The last three steps throw BinaryFormatException while a value they
/// need is still null.
/// </summary>
internal sealed class MqvAgreement
{
	protected Org.BouncyCastle.Math.BigInteger Prime;

	protected Org.BouncyCastle.Math.BigInteger Generator;

	protected Org.BouncyCastle.Math.BigInteger EphemeralPublic;

	protected Org.BouncyCastle.Math.BigInteger PublicValue;

	protected Org.BouncyCastle.Math.BigInteger PeerValue;

	protected Org.BouncyCastle.Math.BigInteger Multiplier;

	protected Org.BouncyCastle.Math.BigInteger Scrambler;

	protected Org.BouncyCastle.Math.BigInteger SessionSecret;

	protected Org.BouncyCastle.Math.BigInteger ConfirmationTag;

	protected Org.BouncyCastle.Math.BigInteger PeerConfirmation;

	protected Org.BouncyCastle.Math.BigInteger ValidationTag;

	protected IByteStream DomainParameters;

	protected RandomSource3 SecureRandom;

	public void Initialize(Org.BouncyCastle.Math.BigInteger prime, Org.BouncyCastle.Math.BigInteger generator, IByteStream domainParameters, RandomSource3 random)
	{
		this.Prime = prime;
		this.Generator = generator;
		this.DomainParameters = domainParameters;
		this.SecureRandom = random;
	}

	public void InitializeFromKeyPair(BigIntPair pair, IByteStream domainParameters, RandomSource3 random)
	{
		this.Initialize(pair.GetPrime(), pair.GetGenerator(), domainParameters, random);
	}

	/// <summary>
	/// Multiplier comes from salt, identity and password, and EphemeralPublic holds the random
	/// local value. PublicValue is Generator combined with that random value through cjla under
	/// Prime, and it is what ComputePeerSecret later feeds into Scrambler.
	/// </summary>
	public Org.BouncyCastle.Math.BigInteger ComputeEphemeralPublic(byte[] salt, byte[] identity, byte[] password)
	{
		this.Multiplier = NonceDerivation.DeriveFromBytes(this.DomainParameters, this.Prime, salt, identity, password);
		this.EphemeralPublic = this.ComputeLocalPublic();
		this.PublicValue = this.Generator.cjla(this.EphemeralPublic, this.Prime);
		return this.PublicValue;
	}

	public Org.BouncyCastle.Math.BigInteger ComputePeerSecret(Org.BouncyCastle.Math.BigInteger peerValue)
	{
		// Only the peer value reduced with Prime is kept; every later step uses that reduced form.
		this.PeerValue = NonceDerivation.Reduce(this.Prime, peerValue);
		this.Scrambler = NonceDerivation.Derive(this.DomainParameters, this.Prime, this.PublicValue, this.PeerValue);
		this.SessionSecret = this.ComputeSessionKey();
		return this.SessionSecret;
	}

	protected Org.BouncyCastle.Math.BigInteger ComputeLocalPublic()
	{
		return NonceDerivation.DeriveRandom(this.DomainParameters, this.Prime, this.Generator, this.SecureRandom);
	}

	private Org.BouncyCastle.Math.BigInteger ComputeSessionKey()
	{
		// Uses Scrambler, Multiplier, EphemeralPublic and PeerValue together with a value Derive
		// gets from Prime and Generator, and reduces by Prime. All four fields must already be
		// set.
		Org.BouncyCastle.Math.BigInteger bigInteger = NonceDerivation.Derive(this.DomainParameters, this.Prime, this.Generator);
		Org.BouncyCastle.Math.BigInteger value = this.Scrambler.cjln(this.Multiplier).cjky(this.EphemeralPublic);
		Org.BouncyCastle.Math.BigInteger value2 = this.Generator.cjla(this.Multiplier, this.Prime).cjln(bigInteger).cjlc(this.Prime);
		return this.PeerValue.cjlp(value2).cjlc(this.Prime).cjla(value, this.Prime);
	}

	public Org.BouncyCastle.Math.BigInteger ComputeConfirmationTag()
	{
		if (this.PublicValue == null || this.PeerValue == null || this.SessionSecret == null)
		{
			throw new BinaryFormatException("Session-2 values are not yet established");
		}
		this.ConfirmationTag = NonceDerivation.DeriveBlinded(this.DomainParameters, this.Prime, this.PublicValue, this.PeerValue, this.SessionSecret);
		return this.ConfirmationTag;
	}

	public bool VerifyConfirmation(Org.BouncyCastle.Math.BigInteger peerConfirmation)
	{
		if (this.PublicValue == null || this.ConfirmationTag == null || this.SessionSecret == null)
		{
			throw new BinaryFormatException("Session-2 values are not yet established");
		}
		// Recomputes the expected peer value from PublicValue, this side's ConfirmationTag and
		// SessionSecret. Only a match is stored, so after a failed check PeerConfirmation stays
		// null and ComputeValidationTag keeps throwing.
		if (NonceDerivation.DeriveBlinded2(this.DomainParameters, this.Prime, this.PublicValue, this.ConfirmationTag, this.SessionSecret).Equals(peerConfirmation))
		{
			this.PeerConfirmation = peerConfirmation;
			return true;
		}
		return false;
	}

	public Org.BouncyCastle.Math.BigInteger ComputeValidationTag()
	{
		if (this.SessionSecret == null || this.ConfirmationTag == null || this.PeerConfirmation == null)
		{
			throw new BinaryFormatException("Session-2 values are not yet established");
		}
		this.ValidationTag = NonceDerivation.DeriveSimple(this.DomainParameters, this.Prime, this.SessionSecret);
		return this.ValidationTag;
	}
}
