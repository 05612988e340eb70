/*
 * Checks domain parameters against a list of value pairs. MatchesAny is true when the first two
 * values from bgcw() equal the first and second values of any pair. The default list holds seven
 * CurveParameters entries, and an empty list never matches.
 */
using System.Collections.Generic;

internal sealed class ParameterSetChecker : jkd
{
	private static readonly List<BigIntegerPair> DefaultCurves;

	protected readonly IList<BigIntegerPair> Algorithms;

	static ParameterSetChecker()
	{
		DefaultCurves = new List<BigIntegerPair>();
		DefaultCurves.Add(CurveParameters.prime);
		DefaultCurves.Add(CurveParameters.curveA);
		DefaultCurves.Add(CurveParameters.curveB);
		DefaultCurves.Add(CurveParameters.generator);
		DefaultCurves.Add(CurveParameters.order);
		DefaultCurves.Add(CurveParameters.cofactor);
		DefaultCurves.Add(CurveParameters.seed);
	}

	public ParameterSetChecker()
		: this(DefaultCurves)
	{
	}

	public ParameterSetChecker(IList<BigIntegerPair> curves)
	{
		// Copies the list, so later changes to the caller's list are not seen.
		Algorithms = new List<BigIntegerPair>(curves);
	}

	public bool MatchesAny(DomainParameters2 parameters)
	{
		foreach (BigIntegerPair item in Algorithms)
		{
			if (MatchesCurve(parameters, item))
			{
				return true;
			}
		}
		return false;
	}

	protected bool MatchesCurve(DomainParameters2 signature, BigIntegerPair domainParams)
	{
		// bgcw() must supply at least two values.
		Org.BouncyCastle.Math.BigInteger[] array = signature.bgcw();
		return ValuesEqual(array[0], domainParams.GetFirst()) && ValuesEqual(array[1], domainParams.GetSecond());
	}

	protected bool ValuesEqual(Org.BouncyCastle.Math.BigInteger first, Org.BouncyCastle.Math.BigInteger second)
	{
		return ReferenceEquals(first, second) || first.Equals(second);
	}
}
