/*
 * Provides static numeric routines for normal, F, exponential and negative binomial distributions,
 * plus depreciation, period-count and dated present-value formulas. The normal functions share
 * NormalIntegral, which returns the area between 0 and z, so callers add 0.5 to get the cumulative
 * value. The F functions floor their degrees of freedom with ApproxFloor. The right-tail
 * probability comes from IncompleteBeta, which uses LogGamma for its beta-function factor.
 * FindRoot inverts that tail by widening a bracket and then bisecting.
 */
using System;
using System.Collections;

internal sealed class StatisticalFunctions
{
	/// <summary>
	/// Uses rational approximations in three regions. The central region is where probability lies
	/// within 0.425 of 0.5. Outside it, r = sqrt(-ln(min(p, 1 - p))) selects a tail formula for r
	/// up to 5 or beyond, and the sign is restored at the end. For example, p = 0.5 gives centered
	/// 0 and a result of 0. At p = 0 or 1 the logarithm is infinite.
	/// </summary>
	public static double NormalQuantile(double probability)
	{
		double centered = probability - 0.5;
		double r;
		double result;
		if (Math.Abs(centered) <= 0.425)
		{
			r = 0.180625 - centered * centered;
			result = centered * (((((((r * 2509.0809287301227 + 33430.57558358813) * r + 67265.7709270087) * r + 45921.95393154987) * r + 13731.69376550946) * r + 1971.5909503065513) * r + 133.14166789178438) * r + 3.3871328727963665) / (((((((r * 5226.495278852854 + 28729.085735721943) * r + 39307.89580009271) * r + 21213.794301586597) * r + 5394.196021424751) * r + 687.1870074920579) * r + 42.31333070160091) * r + 1.0);
		}
		else
		{
			if (centered > 0.0)
			{
				r = 1.0 - probability;
			}
			else
			{
				r = probability;
			}
			r = Math.Sqrt(-Math.Log(r));
			if (r <= 5.0)
			{
				r += -1.6;
				result = (((((((r * 0.0007745450142783414 + 0.022723844989269184) * r + 0.2417807251774506) * r + 1.2704582524523684) * r + 3.6478483247632045) * r + 5.769497221460691) * r + 4.630337846156546) * r + 1.4234371107496835) / (((((((r * 1.0507500716444169E-09 + 0.0005475938084995345) * r + 0.015198666563616457) * r + 0.14810397642748008) * r + 0.6897673349851) * r + 1.6763848301838038) * r + 2.053191626637759) * r + 1.0);
			}
			else
			{
				r += -5.0;
				result = (((((((r * 2.0103343992922881E-07 + 2.7115555687434876E-05) * r + 0.0012426609473880784) * r + 0.026532189526576124) * r + 0.29656057182850487) * r + 1.7848265399172913) * r + 5.463784911164114) * r + 6.657904643501103) / (((((((r * 2.0442631033899397E-15 + 1.421511758316446E-07) * r + 1.8463183175100548E-05) * r + 0.0007868691311456133) * r + 0.014875361290850615) * r + 0.1369298809227358) * r + 0.599832206555888) * r + 1.0);
			}
			if (centered < 0.0)
			{
				result = -result;
			}
		}
		return result;
	}

	/// <summary>
	/// Turns a standard normal quantile into one for the given mean and standard deviation: x =
	/// mean + standardDeviation * z.
	/// </summary>
	public static double ScaledNormalQuantile(double probability, double mean, double standardDeviation)
	{
		return StatisticalFunctions.NormalQuantile(probability) * standardDeviation + mean;
	}

	/// <summary>
	/// Standardizes x first. The density is divided by standardDeviation so it stays a density in
	/// x's units.
	/// </summary>
	public static double NormalDistribution(double x, double mean, double standardDeviation, bool cumulative)
	{
		if (cumulative)
		{
			double integral = StatisticalFunctions.NormalIntegral((x - mean) / standardDeviation);
			return 0.5 + integral;
		}
		double density = StatisticalFunctions.NormalDensity((x - mean) / standardDeviation);
		return density / standardDeviation;
	}

	public static double NormalCdf(double z)
	{
		double integral = StatisticalFunctions.NormalIntegral(z);
		return 0.5 + integral;
	}

	public static double NormalCdfOrDensity(double z, bool cumulative)
	{
		if (cumulative)
		{
			double integral = StatisticalFunctions.NormalIntegral(z);
			return 0.5 + integral;
		}
		return StatisticalFunctions.NormalDensity(z);
	}

	/// <summary>
	/// Returns the right-tail F probability, P(F &gt; x), after flooring both degrees of freedom.
	/// At x = 0 the result is 1.
	/// </summary>
	public static double SafeRatioCdf(double x, double degreesOfFreedom1, double degreesOfFreedom2)
	{
		double df1 = StatisticalFunctions.ApproxFloor(degreesOfFreedom1);
		double df2 = StatisticalFunctions.ApproxFloor(degreesOfFreedom2);
		return StatisticalFunctions.FDistribution(x, df1, df2);
	}

	/// <summary>
	/// Searches for the x whose right-tail F probability equals probability, starting from the
	/// bracket [df1/2, df1].
	/// </summary>
	public static double InverseDistribution(double probability, double degreesOfFreedom1, double degreesOfFreedom2)
	{
		double df1 = StatisticalFunctions.ApproxFloor(degreesOfFreedom1);
		double df2 = StatisticalFunctions.ApproxFloor(degreesOfFreedom2);
		return StatisticalFunctions.FindRoot(probability, df1, df2, df1 * 0.5, df1);
	}

	/// <summary>
	/// The cumulative form is 0 for x &lt;= 0 and the density is 0 for x &lt; 0, so at x = 0 they
	/// give 0 and lambda respectively.
	/// </summary>
	public static double ExponentialDistribution(double x, double lambda, bool cumulative)
	{
		if (cumulative)
		{
			if (x <= 0.0)
			{
				return 0.0;
			}
			return 1.0 - Math.Exp(-lambda * x);
		}
		else
		{
			if (x < 0.0)
			{
				return 0.0;
			}
			return lambda * Math.Exp(-lambda * x);
		}
	}

	/// <summary>
	/// Builds p^s * C(f+s-1, f) * (1-p)^f one factor at a time, which avoids large factorials. For
	/// example, failures 2, successes 3 and p 0.5 give 0.125, then 0.1875, then 0.1875. A
	/// non-integer failures count runs the loop up to its ceiling.
	/// </summary>
	public static double NegativeBinomialPmf(double failures, double successes, double probability)
	{
		double complement = 1.0 - probability;
		double result = Math.Pow(probability, successes);
		int index = 0;
		while ((double)index < failures)
		{
			result *= ((double)index + successes) / ((double)index + 1.0) * complement;
			index++;
		}
		return result;
	}

	public static double Standardize(double x, double mean, double standardDeviation)
	{
		return (x - mean) / standardDeviation;
	}

	/// <summary>
	/// Sum-of-years'-digits depreciation for one period. For example, cost 1000, salvage 100, life
	/// 5 and period 1 give 900 * 5 / 15 = 300.
	/// </summary>
	public static double LinearRankWeight(double cost, double salvage, double life, double period)
	{
		return (cost - salvage) * (life - period + 1.0) / (life * (life + 1.0) / 2.0);
	}

	/// <summary>
	/// Solves for the number of periods. A zero rate falls back to the linear count -(pv + fv) /
	/// pmt. A positive type treats payments as made at the start of each period, so the payment is
	/// scaled by (1 + rate).
	/// </summary>
	public static double SolveLogRate(double rate, double payment, double presentValue, double futureValue, short type)
	{
		double typeValue = type;
		double result;
		if (rate == 0.0)
		{
			result = -(presentValue + futureValue) / payment;
		}
		else
		{
			if (typeValue > 0.0)
			{
				return Math.Log(-(rate * futureValue - payment * (1.0 + rate)) / (rate * presentValue + payment * (1.0 + rate))) / Math.Log(1.0 + rate);
			}
			result = Math.Log(-(rate * futureValue - payment) / (rate * presentValue + payment)) / Math.Log(1.0 + rate);
		}
		return result;
	}

	/// <summary>
	/// Same as SolveLogRate with end-of-period payments.
	/// </summary>
	public static double SolveLogRateAlt(double rate, double payment, double presentValue, double futureValue)
	{
		double result;
		if (rate == 0.0)
		{
			result = -(presentValue + futureValue) / payment;
		}
		else
		{
			result = Math.Log(-(rate * futureValue - payment) / (rate * presentValue + payment)) / Math.Log(1.0 + rate);
		}
		return result;
	}

	/// <summary>
	/// Same as SolveLogRateAlt with a future value of zero.
	/// </summary>
	public static double SolveLogRateNoFlag(double rate, double payment, double presentValue)
	{
		double futureValue = 0.0;
		double result;
		if (rate == 0.0)
		{
			result = -(presentValue + futureValue) / payment;
		}
		else
		{
			result = Math.Log(-(rate * futureValue - payment) / (rate * presentValue + payment)) / Math.Log(1.0 + rate);
		}
		return result;
	}

	/// <summary>
	/// Discounts each value by (1 + rate) raised to its day offset from dates[0] divided by 365.
	/// Entries must be boxed doubles, and dates needs at least one entry and as many entries as
	/// values.
	/// </summary>
	public static double ExtendedNpv(double rate, ArrayList values, ArrayList dates)
	{
		int count = values.Count;
		double total = 0.0;
		double firstDate = (double)dates[0];
		rate += 1.0;
		for (int i = 0; i < count; i++)
		{
			total += (double)values[i] / Math.Pow(rate, ((double)dates[i] - firstDate) / 365.0);
		}
		return total;
	}

	public static double ExtendedNpvArray(double rate, double[] values, double[] dates)
	{
		int count = values.Length;
		double total = 0.0;
		double firstDate = dates[0];
		rate += 1.0;
		for (int i = 0; i < count; i++)
		{
			total += values[i] / Math.Pow(rate, (dates[i] - firstDate) / 365.0);
		}
		return total;
	}

	/// <summary>
	/// The constant is 1/sqrt(2π), which makes this the standard normal density.
	/// </summary>
	private static double NormalDensity(double x)
	{
		return 0.3989422804014327 * Math.Exp(-(x * x) / 2.0);
	}

	/// <summary>
	/// Picks a polynomial by the integer band of |x|: a series in x² for band 0, expansions around
	/// 2 and around 4 for bands 1–2 and 3–4, and an asymptotic tail from band 5 up. Odd symmetry
	/// handles negative x.
	/// </summary>
	private static double NormalIntegral(double x)
	{
		double[] smallCoefficients = new double[]
		{
			0.3989422804014327,
			-0.06649038006690546,
			0.00997355701003582,
			-0.00118732821548045,
			0.00011543468761616,
			-9.4446562595E-06,
			6.6596935163E-07,
			-4.122667415E-08,
			2.27352982E-09,
			1.1301172E-10,
			5.11243E-12,
			-2.1218E-13
		};
		double[] middleCoefficients = new double[]
		{
			0.4772498680518208,
			0.05399096651318805,
			-0.05399096651318805,
			0.02699548325659403,
			-0.00449924720943234,
			-0.00224962360471617,
			0.0013497741628297,
			-0.0001178374269137,
			-0.00011515930357476,
			3.704737285544E-05,
			2.82690796889E-06,
			-3.54513195524E-06,
			3.7669563126E-07,
			1.9202407921E-07,
			-5.22690859E-08,
			-4.91799345E-09,
			3.66377919E-09,
			-1.5981997E-10,
			-1.7381238E-10,
			2.624031E-11,
			5.60919E-12,
			-1.72127E-12,
			-8.634E-14,
			7.894E-14
		};
		double[] upperCoefficients = new double[]
		{
			0.4999683287581669,
			0.00013383022576489,
			-0.00026766045152977,
			0.00033457556441221,
			-0.00028996548915725,
			0.00018178605666397,
			-8.252863922168E-05,
			2.551802519049E-05,
			-3.91665839292E-06,
			-7.4018205222E-07,
			6.4422023359E-07,
			-1.737015534E-07,
			9.09595465E-09,
			9.44943118E-09,
			-3.29957075E-09,
			2.9492075E-10,
			1.1874477E-10,
			-4.420396E-11,
			3.61422E-12,
			1.43638E-12,
			-4.5848E-13
		};
		double[] asymptoticCoefficients = new double[]
		{
			-1.0,
			1.0,
			-3.0,
			15.0,
			-105.0
		};
		double absolute = Math.Abs(x);
		double band = (short)StatisticalFunctions.ApproxFloor(absolute);
		double result = 0.0;
		if (band == 0.0)
		{
			result = StatisticalFunctions.EvaluatePolynomial(smallCoefficients, 11, absolute * absolute) * absolute;
		}
		else if (band >= 1.0 && band <= 2.0)
		{
			// At |x| = 2 this reduces to the first coefficient, because the argument is centred on
			// 2. The same holds for 4 in the next band.
			result = StatisticalFunctions.EvaluatePolynomial(middleCoefficients, 23, absolute - 2.0);
		}
		else if (band >= 3.0 && band <= 4.0)
		{
			result = StatisticalFunctions.EvaluatePolynomial(upperCoefficients, 20, absolute - 4.0);
		}
		else
		{
			// For large |x| the area approaches 0.5 minus the density over |x| times a series in
			// 1/x².
			result = 0.5 + StatisticalFunctions.NormalDensity(absolute) * StatisticalFunctions.EvaluatePolynomial(asymptoticCoefficients, 4, 1.0 / (absolute * absolute)) / absolute;
		}
		if (x < 0.0)
		{
			return -result;
		}
		return result;
	}

	/// <summary>
	/// Returns floor(x), except when x - 1 is relatively equal to the floor but x is not; then it
	/// rounds up. For example, x = 2.9999999999999996 gives 3 rather than 2.
	/// </summary>
	private static double ApproxFloor(double x)
	{
		double floor = Math.Floor(x);
		if (StatisticalFunctions.ApproxEqual(x - 1.0, floor) && !StatisticalFunctions.ApproxEqual(x, floor))
		{
			return floor + 1.0;
		}
		return floor;
	}

	/// <summary>
	/// Uses a tolerance relative to |first|. When first is 0 and second is not, the two are never
	/// considered equal.
	/// </summary>
	private static bool ApproxEqual(double first, double second)
	{
		if (first == second)
		{
			return true;
		}
		double difference = first - second;
		return ((difference < 0.0) ? (-difference) : difference) < ((first < 0.0) ? (-first) : first) * 3.552713678800501E-15;
	}

	/// <summary>
	/// Horner evaluation from coefficients[degree] down to coefficients[0], so the array needs
	/// degree + 1 entries.
	/// </summary>
	private static double EvaluatePolynomial(double[] coefficients, int degree, double x)
	{
		double result = coefficients[degree];
		int start = degree - 1;
		for (int i = start; i >= 0; i--)
		{
			result = coefficients[i] + result * x;
		}
		return result;
	}

	/// <summary>
	/// Shifts x down by 1 when x is at least 1. Otherwise it replaces x with 1 - x and sets
	/// reflected. Both changes reach the caller through ref. The series is scaled by sqrt(2π).
	/// </summary>
	private static double GammaSeries(ref double x, ref bool reflected)
	{
		double[] coefficients = new double[]
		{
			76.18009173,
			-86.50532033,
			24.01409822,
			-1.231739516,
			0.00120858003,
			-5.36382E-06
		};
		if (x >= 1.0)
		{
			reflected = false;
			x -= 1.0;
		}
		else
		{
			reflected = true;
			x = 1.0 - x;
		}
		double series = 1.0;
		double denominator = x;
		for (int i = 0; i < 6; i++)
		{
			denominator += 1.0;
			series += coefficients[i] / denominator;
		}
		series *= 2.506628275;
		return series;
	}

	private static double LogGamma(double x)
	{
		bool reflected = false;
		double result = StatisticalFunctions.GammaSeries(ref x, ref reflected);
		// x already holds the shifted value from GammaSeries, and this line depends on that.
		result = (x + 0.5) * Math.Log(x + 5.5) + Math.Log(result) - (x + 5.5);
		if (reflected)
		{
			// Applies the reflection Γ(z)Γ(1−z) = π/sin(πz) to recover the value for arguments
			// below 1.
			result = Math.Log(3.141592653589793 * x) - result - Math.Log(Math.Sin(3.141592653589793 * x));
		}
		return result;
	}

	/// <summary>
	/// Maps x onto the beta variable d2/(d2 + d1·x), which yields the right-tail probability.
	/// </summary>
	private static double FDistribution(double x, double degreesOfFreedom1, double degreesOfFreedom2)
	{
		double ratio = degreesOfFreedom2 / (degreesOfFreedom2 + degreesOfFreedom1 * x);
		double alpha = degreesOfFreedom2 / 2.0;
		double beta = degreesOfFreedom1 / 2.0;
		return StatisticalFunctions.IncompleteBeta(ratio, alpha, beta);
	}

	/// <summary>
	/// Regularized incomplete beta. There are closed forms when either shape is 1, and a continued
	/// fraction otherwise. The symmetry I_x(a,b) = 1 − I_{1−x}(b,a) keeps the fraction on the side
	/// where it converges.
	/// </summary>
	private static double IncompleteBeta(double x, double alpha, double beta)
	{
		if (beta == 1.0)
		{
			return Math.Pow(x, alpha);
		}
		if (alpha == 1.0)
		{
			return 1.0 - Math.Pow(1.0 - x, beta);
		}
		double epsilon = 1E-08;
		bool swapped = false;
		double p;
		double q;
		if (x < (alpha + 1.0) / (alpha + beta + 1.0))
		{
			swapped = false;
			p = alpha;
			q = beta;
		}
		else
		{
			swapped = true;
			p = beta;
			q = alpha;
			x = 1.0 - x;
		}
		double result;
		// Results for x below 1e-8 are taken as 0; when swapped, they become 1 after the final
		// step.
		if (x < epsilon)
		{
			result = 0.0;
		}
		else
		{
			double previousNumerator = 1.0;
			double previousDenominator = 1.0;
			double denominator = 1.0 - (p + q) * x / (p + 1.0);
			double numerator;
			double scale;
			if (denominator == 0.0)
			{
				numerator = denominator;
				scale = 1.0;
				result = 1.0;
			}
			else
			{
				numerator = 1.0;
				scale = 1.0 / denominator;
				result = numerator * scale;
			}
			double next = 1.0;
			int iteration = 1;
			// Numerator and denominator are rescaled by the latest 1/denominator each step, which
			// keeps their sizes bounded. Setting iteration to 101 ends the loop once the relative
			// change falls below epsilon.
			while (iteration <= 100)
			{
				double m = (double)iteration;
				double twoM = p + 2.0 * m;
				double evenTerm = m * (q - m) * x / ((twoM - 1.0) * twoM);
				double oddTerm = -(p + m) * (p + q + m) * x / (twoM * (twoM + 1.0));
				previousNumerator = (numerator + evenTerm * previousNumerator) * scale;
				previousDenominator = (denominator + evenTerm * previousDenominator) * scale;
				numerator = previousNumerator + oddTerm * numerator * scale;
				denominator = previousDenominator + oddTerm * denominator * scale;
				if (denominator != 0.0)
				{
					scale = 1.0 / denominator;
					next = numerator * scale;
					if (Math.Abs(result - next) / result < epsilon)
					{
						iteration = 101;
					}
					else
					{
						result = next;
					}
				}
				iteration++;
			}
			if (q < epsilon)
			{
				previousDenominator = 69.0;
			}
			else
			{
				// previousDenominator is reused here to hold the log of the beta function B(p, q).
				previousDenominator = StatisticalFunctions.LogGamma(p) + StatisticalFunctions.LogGamma(q) - StatisticalFunctions.LogGamma(p + q);
			}
			result *= Math.Exp(Math.Log(x) * p + Math.Log(1.0 - x) * q - previousDenominator) / p;
		}
		if (swapped)
		{
			return 1.0 - result;
		}
		return result;
	}

	private static double FDistributionOffset(double x, double target, double degreesOfFreedom1, double degreesOfFreedom2)
	{
		return target - StatisticalFunctions.FDistribution(x, degreesOfFreedom1, degreesOfFreedom2);
	}

	/// <summary>
	/// Until the two offsets differ in sign, the end with the smaller residual is moved outward by
	/// twice the width, with low clamped at 0. For example, a bracket of [2, 4] becomes [0, 2]. The
	/// search then bisects. Once the end values are within 1e-7, a secant point is returned if it
	/// lies inside the starting bracket and beats the last midpoint. If 100 steps pass without that
	/// happening, 0 is returned.
	/// </summary>
	private static double FindRoot(double target, double degreesOfFreedom1, double degreesOfFreedom2, double low, double high)
	{
		double tolerance = 1E-07;
		double lowValue = StatisticalFunctions.FDistributionOffset(low, target, degreesOfFreedom1, degreesOfFreedom2);
		double highValue = StatisticalFunctions.FDistributionOffset(high, target, degreesOfFreedom1, degreesOfFreedom2);
		int iteration = 0;
		while (iteration < 1000 && lowValue * highValue > 0.0)
		{
			if (Math.Abs(lowValue) <= Math.Abs(highValue))
			{
				double saved = low;
				low += 2.0 * (low - high);
				if (low < 0.0)
				{
					low = 0.0;
				}
				high = saved;
				highValue = lowValue;
				lowValue = StatisticalFunctions.FDistributionOffset(low, target, degreesOfFreedom1, degreesOfFreedom2);
			}
			else
			{
				double saved = high;
				high += 2.0 * (high - low);
				low = saved;
				lowValue = highValue;
				highValue = StatisticalFunctions.FDistributionOffset(high, target, degreesOfFreedom1, degreesOfFreedom2);
			}
			iteration++;
		}
		double result;
		if (lowValue == 0.0)
		{
			result = low;
		}
		else if (highValue == 0.0)
		{
			result = high;
		}
		else
		{
			double lowerLimit = low;
			double upperLimit = high;
			// middleValue starts at 0, so if the tolerance is already met on the first pass, the
			// secant point cannot win and the midpoint is returned.
			double middleValue = 0.0;
			for (iteration = 0; iteration < 100; iteration++)
			{
				double middle = 0.5 * (low + high);
				if (Math.Abs(highValue - lowValue) >= tolerance)
				{
					middleValue = StatisticalFunctions.FDistributionOffset(middle, target, degreesOfFreedom1, degreesOfFreedom2);
					if (lowValue * middleValue <= 0.0)
					{
						high = middle;
						highValue = middleValue;
					}
					else
					{
						low = middle;
						lowValue = middleValue;
					}
				}
				else
				{
					if (low != high)
					{
						double slope = (highValue - lowValue) / (high - low);
						if (slope != 0.0)
						{
							double candidate = high - highValue / slope;
							if (candidate >= lowerLimit && candidate <= upperLimit && Math.Abs(StatisticalFunctions.FDistributionOffset(candidate, target, degreesOfFreedom1, degreesOfFreedom2)) < Math.Abs(middleValue))
							{
								middle = candidate;
							}
						}
					}
					return middle;
				}
			}
			result = 0.0;
		}
		return result;
	}
}
