/*
 * Ties a random source to DSA parameters and passes the base a count: the private value length, or
 * cjlc() of the prime when that length is zero.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Math.EC;

internal sealed class DomainParameters3 : RecordBase3
{
	private readonly DsaParameters parameters;

	public DomainParameters3(RandomSource3 random, DsaParameters parameters)
		: base(random, ResolveCount(parameters))
	{
		this.parameters = parameters;
	}

	public DsaParameters GetSource()
	{
		return parameters;
	}

	internal static int ResolveCount(DsaParameters parameters)
	{
		if (parameters.GetPrivateValueLength() == 0)
		{
			return parameters.GetPrime().cjlc();
		}
		return parameters.GetPrivateValueLength();
	}
}
