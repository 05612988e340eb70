/*
 * Adapts a KeyAgreementState: the parameterless Modulus returns its public value, and the other
 * overload returns its computed secret, rethrowing BinaryFormatException as ShortCodeException
 * code 47.
 */
using Org.BouncyCastle.Math;

internal sealed class RawKeyOperator : IModulusHolder
{
	private readonly KeyAgreementState state;

	internal RawKeyOperator(KeyAgreementState A_0)
	{
		state = A_0;
	}

	public BigInteger Modulus()
	{
		return state.ComputePublicValue();
	}

	public BigInteger Modulus(BigInteger A_0)
	{
		try
		{
			return state.ComputeSecret(A_0);
		}
		catch (BinaryFormatException ex)
		{
			throw new ShortCodeException(47, ex);
		}
	}
}
