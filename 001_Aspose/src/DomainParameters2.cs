/*
 * Stores a BigInteger array, cloning it on both set and get; SetValues must run before GetValues.
 */
using Org.BouncyCastle.Math;

internal sealed class DomainParameters2
{
	protected BigInteger[] values;

	public DomainParameters2()
	{
	}

	public BigInteger[] GetValues()
	{
		return (BigInteger[])values.Clone();
	}

	public void SetValues(BigInteger[] newValues)
	{
		values = (BigInteger[])newValues.Clone();
	}
}
