/*
 * Runs one block of big-integer data through a prime-group transform: the forward one when
 * initialized for encryption, the inverse one otherwise. Initialize must be called before any
 * block. It unwraps the group parameters and secret value, either from a CipherAlgorithm's bgdb()
 * result or from the parameters themselves, and configures the codec with the same group.
 * ProcessBlock then decodes the bytes through the codec, applies the transform and serializes the
 * result through the same codec.
 */
using Org.BouncyCastle.Math;

internal sealed class BlindedRsaCipher : CipherBase5
{
	public BlindedRsaCipher() : this(new DefaultCipher())
	{
	}

	public BlindedRsaCipher(IBigIntegerCodec codec)
	{
		this.codec = codec;
	}

	public string AlgorithmName()
	{
		return StringTable.xjd(-301978963);
	}

	public void Initialize(bool forEncryption, CipherParameters parameters)
	{
		CipherAlgorithm algorithm = parameters as CipherAlgorithm;
		SecretValueParameters secretParameters;
		if (algorithm != null)
		{
			secretParameters = (SecretValueParameters)algorithm.bgdb();
		}
		else
		{
			secretParameters = (SecretValueParameters)parameters;
		}
		this.codec.Configure(forEncryption, secretParameters.GetDomainParameters());
		this.forEncryption = forEncryption;
		this.domainParameters = secretParameters.GetDomainParameters();
		this.secretValue = secretParameters.GetSecretValue();
	}

	public int Offset()
	{
		return this.codec.Size();
	}

	public int Length()
	{
		return this.codec.Length();
	}

	public byte[] ProcessBlock(byte[] input, int offset, int length)
	{
		BigInteger value = this.codec.Decode(input, offset, length);
		if (this.forEncryption)
		{
			value = this.ApplyForward(value);
		}
		else
		{
			value = this.ApplyInverse(value);
		}
		return this.codec.Serialize(value);
	}

	private BigInteger ApplyForward(BigInteger value)
	{
		BigInteger result = this.secretValue;
		result = value.cjln(result.cjla(this.domainParameters.GetModulus(), this.domainParameters.GetPrime()));
		return result.cjlc(this.domainParameters.GetPrime());
	}

	private BigInteger ApplyInverse(BigInteger value)
	{
		BigInteger prime = this.domainParameters.GetPrime();
		BigInteger input = value;
		// The inverse factor is computed from the prime and the secret on every call rather than
		// cached at initialization.
		BigInteger inverse = BigIntegerGenerator.ModInverse(prime, this.secretValue);
		return input.cjln(inverse).cjlc(prime);
	}

	private readonly IBigIntegerCodec codec;

	private PrimeGroupParameters domainParameters;

	private BigInteger secretValue;

	private bool forEncryption;
}
