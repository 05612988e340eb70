/*
 * Stores two BigInteger values and a ParameterSpec in readonly fields, set once by the constructor
 * and returned unchanged by the getters. The constructor does no null checks.
 */
using Org.BouncyCastle.Math;

internal sealed class ParameterHolder
{
	protected readonly BigInteger primaryValue;

	protected readonly BigInteger secondaryValue;

	protected readonly ParameterSpec parameterSet;

	public ParameterHolder(BigInteger primary, BigInteger secondary, ParameterSpec parameters)
	{
		primaryValue = primary;
		secondaryValue = secondary;
		parameterSet = parameters;
	}

	public BigInteger GetPrimary()
	{
		return primaryValue;
	}

	public BigInteger GetSecondary()
	{
		return secondaryValue;
	}

	public ParameterSpec GetParameterSet()
	{
		return parameterSet;
	}
}
