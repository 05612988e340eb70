/*
 * Holds one named parameter set of BouncyCastle BigIntegers in readonly fields: a modulus, a
 * generator and two arrays. The constructor passes every argument to ArgumentChecker.bcte before
 * storing anything. The arrays go through CopyArray when stored and again on each getter call,
 * while the scalars are returned as stored.
 */
using Org.BouncyCastle.Math;

internal sealed class DomainParameters5
{
	private readonly string name;

	private readonly BigInteger modulus;

	private readonly BigInteger generator;

	private readonly BigInteger[] coefficients;

	private readonly BigInteger[] factors;

	public DomainParameters5(string algorithm, BigInteger adHocModulus, BigInteger adHocExponent, BigInteger[] knownGoodModuli, BigInteger[] nonmultipleGenerators)
	{
		ArgumentChecker.bcte(algorithm, StringTable.xjd(-301816053));
		ArgumentChecker.bcte(adHocModulus, StringTable.xjd(-301812493));
		ArgumentChecker.bcte(adHocExponent, StringTable.xjd(-301812503));
		ArgumentChecker.bcte(knownGoodModuli, StringTable.xjd(-301812505));
		ArgumentChecker.bcte(nonmultipleGenerators, StringTable.xjd(-301812531));
		name = algorithm;
		modulus = adHocModulus;
		// The argument named adHocExponent becomes generator, and the two arrays become
		// coefficients and factors, in argument order.
		generator = adHocExponent;
		coefficients = CopyArray(knownGoodModuli);
		factors = CopyArray(nonmultipleGenerators);
	}

	public string GetName()
	{
		return name;
	}

	public BigInteger GetModulus()
	{
		return modulus;
	}

	public BigInteger GetGenerator()
	{
		return generator;
	}

	public BigInteger[] GetCoefficients()
	{
		return CopyArray(coefficients);
	}

	public BigInteger[] GetFactors()
	{
		return CopyArray(factors);
	}

	private static BigInteger[] CopyArray(BigInteger[] arrayOfQ)
	{
		return ArrayCopier.acro(arrayOfQ, arrayOfQ.Length);
	}
}
