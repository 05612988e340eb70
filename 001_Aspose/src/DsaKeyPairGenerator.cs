/*
 * Builds a key pair: SetScope must first store domain parameters, then Scope derives x from them
 * and y from x, returning y as the public key and x as the private key.
 */
using Org.BouncyCastle.Math;

/// <summary>
/// Generates DSA key pairs from the configured domain parameters.
/// </summary>
internal sealed class DsaKeyPairGenerator : IScopeHolder
{
	private DomainParameters3 parameters;

	public DsaKeyPairGenerator()
	{
	}

	public void SetScope(RecordBase3 param)
	{
		// Throws InvalidCastException unless param is a DomainParameters3.
		this.parameters = (DomainParameters3)param;
	}

	public OperandPair Scope()
	{
		DsaParameters dsaParams = parameters.bggd();

		BigInteger x = BigIntegerHelper.bcvk(dsaParams, parameters.bymx());
		BigInteger y = BigIntegerHelper.bcvk(dsaParams, x);

		return new OperandPair(
			new DhPublicKey2(y, dsaParams),
			new BigIntKeyParameters(x, dsaParams));
	}
}
