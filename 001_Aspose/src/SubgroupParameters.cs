/*
 * Holds a name, a BouncyCastle prime and an array of BigInteger values. The array passes through
 * CopyValues both when it is stored and when GetValuesCopy hands it out.
 */
using Org.BouncyCastle.Math;

internal sealed class SubgroupParameters
{
	private readonly string name;
	private readonly BigInteger prime;
	private readonly BigInteger[] values;

	public SubgroupParameters(string name, BigInteger prime, BigInteger[] values)
	{
		// All three arguments go through ArgumentChecker before any field is assigned.
		ArgumentChecker.bcte(name, StringTable.xjd(-301816053));
		ArgumentChecker.bcte(prime, StringTable.xjd(-301288514));
		ArgumentChecker.bcte(values, StringTable.xjd(-301812693));
		this.name = name;
		this.prime = prime;
		this.values = CopyValues(values);
	}

	public string GetName()
	{
		return name;
	}

	public BigInteger GetPrime()
	{
		return prime;
	}

	public BigInteger[] GetValuesCopy()
	{
		return CopyValues(values);
	}

	private static BigInteger[] CopyValues(BigInteger[] source)
	{
		return ArrayCopier.acro(source, source.Length);
	}
}
