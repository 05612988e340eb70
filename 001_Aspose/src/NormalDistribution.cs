/*
 * Computes quantiles of the standard normal distribution with a piecewise rational approximation.
 * Probabilities within 0.425 of 0.5 use the central fit. The rest use r = sqrt(-ln(min(p, 1-p)))
 * with one fit up to r = 5 and another beyond it, and the sign is then set by which side of 0.5 p
 * lies on. The exact ends 0 and 1 return ±100000 instead of infinities.
 */
using System;



internal abstract class NormalDistribution
{
	protected NormalDistribution()
	{
	}

	/// <summary>
	/// Evaluates both polynomials by Horner's rule, with coefficients stored lowest degree first,
	/// and returns their ratio. Each array must hold at least one coefficient.
	/// </summary>
	private static double EvaluateRatio(double[] numerator, int numeratorLength, double[] denominator, int denominatorLength, double x)
	{
		double num = numerator[numeratorLength - 1];
		int i;
		for (i = numeratorLength - 1; i > 0; i--)
		{
			num = x * num + numerator[i - 1];
		}
		double den = denominator[denominatorLength - 1];
		int j = denominatorLength - 1;
		while (j > 0)
		{
			den = x * den + denominator[--j];
		}
		return num / den;
	}

	/// <summary>
	/// 0.180625 is 0.425², so the polynomial argument runs from 0.180625 at q = 0 down to 0 at the
	/// range edge. q = 0 returns exactly 0.
	/// </summary>
	private static double Central(double q)
	{
		double[] numerator = new double[]
		{
			3.3871328727963665,
			133.14166789178438,
			1971.5909503065513,
			13731.69376550946,
			45921.95393154987,
			67265.7709270087,
			33430.57558358813,
			2509.0809287301227
		};
		double[] denominator = new double[]
		{
			1.0,
			42.31333070160091,
			687.1870074920579,
			5394.196021424751,
			21213.794301586597,
			39307.89580009271,
			28729.085735721943,
			5226.495278852854
		};
		return q * NormalDistribution.EvaluateRatio(numerator, 8, denominator, 8, 0.180625 - q * q);
	}

	/// <summary>
	/// Outside the central range r starts near 1.61, since p = 0.075 gives sqrt(-ln 0.075), so r -
	/// 1.6 begins near zero.
	/// </summary>
	private static double Intermediate(double r)
	{
		double[] numerator = new double[]
		{
			1.4234371107496835,
			4.630337846156546,
			5.769497221460691,
			3.6478483247632045,
			1.2704582524523684,
			0.2417807251774506,
			0.022723844989269184,
			0.0007745450142783414
		};
		double[] denominator = new double[]
		{
			1.0,
			2.053191626637759,
			1.6763848301838038,
			0.6897673349851,
			0.14810397642748008,
			0.015198666563616457,
			0.0005475938084995345,
			1.0507500716444169E-09
		};
		return NormalDistribution.EvaluateRatio(numerator, 8, denominator, 8, r - 1.6);
	}

	/// <summary>
	/// Reached only when min(p, 1-p) is below e^-25 (about 1.4e-11).
	/// </summary>
	private static double Tail(double r)
	{
		double[] numerator = new double[]
		{
			6.657904643501103,
			5.463784911164114,
			1.7848265399172913,
			0.29656057182850487,
			0.026532189526576124,
			0.0012426609473880784,
			2.7115555687434876E-05,
			2.0103343992922881E-07
		};
		double[] denominator = new double[]
		{
			1.0,
			0.599832206555888,
			0.1369298809227358,
			0.014875361290850615,
			0.0007868691311456133,
			1.8463183175100548E-05,
			1.421511758316446E-07,
			2.0442631033899397E-15
		};
		return NormalDistribution.EvaluateRatio(numerator, 8, denominator, 8, r - 5.0);
	}

	/// <summary>
	/// Example: p = 0.975 gives q = 0.475, r = sqrt(-ln 0.025) ≈ 1.92, and the Intermediate fit
	/// returns about 1.96. Inputs outside 0 to 1, and NaN, take the logarithm of a negative value
	/// or propagate NaN, so the result is NaN.
	/// </summary>
	public static double NormalQuantile(double probability)
	{
		if (probability == 1.0)
		{
			return 100000.0;
		}
		if (probability == 0.0)
		{
			return -100000.0;
		}
		double q = probability - 0.5;
		if (Math.Abs(q) <= 0.425)
		{
			return NormalDistribution.Central(q);
		}
		double r = Math.Sqrt(-Math.Log((probability < 0.5) ? probability : (1.0 - probability)));
		double result;
		if (r <= 5.0)
		{
			result = NormalDistribution.Intermediate(r);
		}
		else
		{
			result = NormalDistribution.Tail(r);
		}
		return (probability < 0.5) ? (-result) : result;
	}

	/// <summary>
	/// Same ranges as NormalQuantile but with the sign reversed, so it returns the quantile of 1 -
	/// p, also at the exact ends, where 0 gives 100000 and 1 gives -100000.
	/// </summary>
	public static double ComplementQuantile(double probability)
	{
		if (probability == 1.0)
		{
			return -100000.0;
		}
		if (probability == 0.0)
		{
			return 100000.0;
		}
		double q = probability - 0.5;
		if (Math.Abs(q) <= 0.425)
		{
			return -NormalDistribution.Central(q);
		}
		double r = Math.Sqrt(-Math.Log((probability < 0.5) ? probability : (1.0 - probability)));
		double result;
		if (r <= 5.0)
		{
			result = NormalDistribution.Intermediate(r);
		}
		else
		{
			result = NormalDistribution.Tail(r);
		}
		return (probability < 0.5) ? result : (-result);
	}
}
