/*
 * Exposes an MqvAgreement through IModularExponentiator: a single value goes to ComputePeerSecret,
 * with BinaryFormatException rethrown as ShortCodeException 47 that keeps it as inner exception,
 * and three arrays go unchanged to ComputeEphemeralPublic.
 */
using Org.BouncyCastle.Math;

internal sealed class CipherAdapter : IModularExponentiator
{
	internal CipherAdapter(MqvAgreement agreement)
	{
		this.agreement = agreement;
	}

	public BigInteger Exponentiate(BigInteger value)
	{
		BigInteger result;
		try
		{
			result = this.agreement.ComputePeerSecret(value);
		}
		catch (BinaryFormatException innerException)
		{
			throw new ShortCodeException(47, innerException);
		}
		return result;
	}

	public BigInteger Exponentiate(byte[] first, byte[] second, byte[] third)
	{
		return this.agreement.ComputeEphemeralPublic(first, second, third);
	}

	private readonly MqvAgreement agreement;
}
