/*
 * Performs key agreement over a prime-modulus group that CreateDomainParameters resolves from an
 * agreement identifier, and converts the group's integers to and from bytes. The constructor fixes
 * the factory, the identifier and the domain, and Agree, the encode and decode methods and key
 * generation all reuse that domain. KeyParameters.GetIndirect() selects whether scalars are
 * written at the fixed length that GetValueLength derives from the group prime or at their minimal
 * length.
 */
using static adg;
using Org.BouncyCastle.Math;
using System;
internal sealed class EcKeyExchange : IHeaderSource
{
	protected readonly CryptoFactory2 KeyFactory;
	protected readonly ObjectReference KeyParameters;
	protected readonly DsaParameters Domain;
	public EcKeyExchange(CryptoFactory2 bcEcc, ObjectReference agreementMode)
	{
		KeyFactory = bcEcc;
		KeyParameters = agreementMode;
		Domain = CreateDomainParameters(agreementMode);
	}
	private static byte[] EncodeValue(DsaParameters fp, bool variableOutput, Org.BouncyCastle.Math.BigInteger X)
	{
		// When the flag is false the value keeps its natural byte length; when it is true the
		// value is written at the fixed length from GetValueLength, so every encoding has the same
		// size.
		if (!variableOutput)
		{
			return BigIntegerGenerator.ToByteArray(X);
		}
		return BigIntegerGenerator.ToFixedLengthBytes(GetValueLength(fp), X);
	}
	private static int GetValueLength(DsaParameters fp)
	{
		return BigIntegerGenerator.GetBitCount(fp.GetPrime());
	}
	public static EncryptedBlock ComputeSharedSecret(CryptoFactory2 bcEcc, BigIntKeyParameters keyPair, DhPublicKey2 remotePublicKey, bool variableOutput)
	{
		DefaultAlgorithm algorithm = new DefaultAlgorithm();
		algorithm.Assign((CipherParameters)keyPair);
		// The private parameters assigned above are combined with the remote public value to give
		// the shared integer, which is then encoded using the group from keyPair.anqo().
		Org.BouncyCastle.Math.BigInteger secret = algorithm.Derive(remotePublicKey);
		byte[] secretBytes = EncodeValue(keyPair.anqo(), variableOutput, secret);
		return bcEcc.CreateKeyMaterial(secretBytes);
	}
	/// <summary>
	/// Agreement参数合法性检查
	/// </summary>
	/// <param name="agreement"></param>
	/// <returns></returns>
	public static DsaParameters CreateDomainParameters(ObjectReference agreement)
	{
		// An identifier that ResolveCurve cannot map raises ArgumentException, so no domain is
		// built with null parameters.
		PrimeGroupParameters2 curve = CurveRegistry4.ResolveCurve(agreement) ?? throw new ArgumentException("入参不合法，必须是 naehf", "agreement");
		return new DsaParameters(curve.GetModulus(), curve.GetPrime(), curve.GetExponent(), curve.GetStrength());
	}
	public EncryptedBlock Agree(BigIntKeyParameters peerKey, DhPublicKey2 publicKey)
	{
		return ComputeSharedSecret(KeyFactory, peerKey, publicKey, KeyParameters.GetIndirect());
	}
	public Content GetHeader()
	{
		return new DataBlobAdapter(this);
	}
	public Org.BouncyCastle.Math.BigInteger DecodeScalar(byte[] input)
	{
		// In fixed-length mode, an input whose length differs from the group's value length fails
		// with code 47; the bytes are then read as a non-negative big-endian integer.
		if (KeyParameters.GetIndirect() && GetValueLength(Domain) != input.Length)
		{
			throw new ShortCodeException((short)47);
		}
		return new Org.BouncyCastle.Math.BigInteger(1, input);
	}
	public DhPublicKey2 DecodePublicKey(byte[] input)
	{
		try
		{
			return new DhPublicKey2(DecodeScalar(input), Domain);
		}
		catch (Exception ex)
		{
			// Any failure while decoding or building the key is rethrown as code 40, with the
			// original exception kept as the inner exception.
			throw new ShortCodeException((short)40, ex);
		}
	}
	public byte[] EncodeScalar(Org.BouncyCastle.Math.BigInteger x)
	{
		return EncodeValue(Domain, KeyParameters.GetIndirect(), x);
	}
	public byte[] EncodePublicKey(DhPublicKey2 publicKey)
	{
		// Public keys always use the fixed length, whatever the indirect flag says.
		return EncodeValue(Domain, true, publicKey.GetPublicValue());
	}
	public OperandPair GetSubjectPublicKeyInfo()
	{
		EcKeyPairGenerator generator = new EcKeyPairGenerator();
		// Each call makes a new key pair generator that draws on the factory's random source and
		// uses this domain.
		generator.SetScope(new DomainParameters3(KeyFactory.RandomSource(), Domain));
		return generator.Scope();
	}
}
