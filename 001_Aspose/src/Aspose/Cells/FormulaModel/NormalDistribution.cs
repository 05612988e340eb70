/*
 * Static numeric routines for spreadsheet functions: normal-distribution inverse, density and
 * cumulative values, F distribution and its inverse, exponential and negative binomial
 * distributions, and the depreciation, NPER and XNPV finance formulas. The normal functions are
 * built on two private helpers: phi, a scaled exp(−x²/2), and gauss, the signed area from 0 to x,
 * to which callers add 0.5. The F distribution is reduced to the incomplete beta function,
 * GetBetaDist, evaluated as a continued fraction. The continued fraction's normalizer uses
 * log-gamma values from GammaHelp. Finv inverts Fdist numerically in F_lcl_IterateInverse.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Calculate normal distribution.
	/// </summary>
	internal class NormalDistribution
	{
		#region NORMSINV(probability)
		public static double Normsinv(double probability)
		{
			double s = probability - 0.5;
			double res;
			// The central region |p − 0.5| ≤ 0.425 uses one rational function in d = 0.425² − s².
			// At p = 0.5, s is 0, so the result is exactly 0.
			if (System.Math.Abs(s) <= 0.425)
			{
				double d;
				d = 0.180625 - s * s;
				res = s * (((((((d * 2509.0809287301227 + 33430.57558358813) * d + 67265.7709270087) * d + 45921.95393154987) * d + 13731.69376550946) * d + 1971.5909503065513) * d + 133.14166789178438) * d + 3.3871328727963665) / (((((((d * 5226.495278852854 + 28729.085735721943) * d + 39307.89580009271) * d + 21213.794301586597) * d + 5394.196021424751) * d + 687.1870074920579) * d + 42.31333070160091) * d + 1);
			}
			else
			{
				// The tails use the smaller of p and 1 − p, so both tails share one formula, and
				// the sign is restored afterwards.
				double temp;
				if (s > 0)
					temp = 1.0 - probability;
				else
					temp = probability;
				
				
				// temp = sqrt(−ln(tail probability)) grows as p approaches 0 or 1. Two rational
				// fits split this range at 5.
				temp = System.Math.Sqrt(-System.Math.Log(temp));
				if (temp <= 5)
				{
					temp += -1.6;
					res = (((((((temp * 0.0007745450142783414 + 0.022723844989269184) * temp + 0.2417807251774506) * temp + 1.2704582524523684) * temp + 3.6478483247632045) * temp + 5.769497221460691) * temp + 4.630337846156546) * temp + 1.4234371107496835) / (((((((temp * 1.0507500716444169E-09 + 0.0005475938084995345) * temp + 0.015198666563616457) * temp + 0.14810397642748008) * temp + 0.6897673349851) * temp + 1.6763848301838038) * temp + 2.053191626637759) * temp + 1);
				}
				else
				{
					temp += -5;
					res = (((((((temp * 2.0103343992922881E-07 + 2.7115555687434876E-05) * temp + 0.0012426609473880784) * temp + 0.026532189526576124) * temp + 0.29656057182850487) * temp + 1.7848265399172913) * temp + 5.463784911164114) * temp + 6.657904643501103) / (((((((temp * 2.0442631033899397E-15 + 1.421511758316446E-07) * temp + 1.8463183175100548E-05) * temp + 0.0007868691311456133) * temp + 0.014875361290850615) * temp + 0.1369298809227358) * temp + 0.599832206555888) * temp + 1);
				}
				if (s < 0)
					res = -res;
			}
			return res;
		}
		#endregion
		#region NORMINV( probability, mean, standard_dev)
		public static double Norminv(double probability, double mean, double standard_dev)
		{
			// A standard quantile is scaled and shifted. For example, p = 0.5, mean 10 and sd 2
			// give 0·2 + 10 = 10.
			return Normsinv(probability) * standard_dev + mean;
		}
		#endregion
		#region NORMDIST(value, mean, standard_dev, cumulative)
		public static double Normdist(double x, double mean, double standard_dev, bool cumulative)
		{
			// The value is standardized first; the density is divided by standard_dev so that the
			// curve still integrates to 1 after scaling.
			if (cumulative)
			{
				return 0.5 + gauss((x - mean) / standard_dev);
			}
			else
			{
				return phi((x - mean) / standard_dev) / standard_dev;
			}
		}/*Normdist*/
		#endregion
		#region NORMSDIST(value)
		public static double Normsdist(double z)
		{
			return 0.5 + NormalDistribution.gauss(z);
		}
		
		public static double Normsdist(double z, bool cumulative)
		{
		    if (cumulative)
		    {
			    return 0.5 + gauss(z);
		    }
		    else
		    {
			    return phi(z);
		    }
		}
		#endregion
		#region FDIST(x,degrees_freedom1,degrees_freedom2)
		public static double Fdist(double x, double degrees_freedom1, double degrees_freedom2)
		{
			// Degrees of freedom are floored, but approxFloor rounds values lying within rounding
			// error below an integer up to that integer.
			double fF1 = approxFloor(degrees_freedom1);
			double fF2 = approxFloor(degrees_freedom2);
			double fVal = x;

			return GetFDist(fVal, fF1, fF2);
		}

		#endregion
		#region FINV(probability,degrees_freedom1,degrees_freedom2)
		public static double Finv(double probability, double degrees_freedom1, double degrees_freedom2)
		{
			double fF1 = approxFloor(degrees_freedom1);
			double fF2 = approxFloor(degrees_freedom2);
			double fVal = probability;

			// The search starts with the bracket [f1/2, f1], which the iteration widens as needed.
			return F_lcl_IterateInverse(fVal, fF1, fF2, fF1 * 0.5, fF1);
		}
		#endregion
		#region Expondist(x,lambda,cumulative)
		public static double Expondist(double x, double lambda, bool cumulative)
		{
			if (!cumulative)
			{
				// The density at x = 0 is lambda; negative x gives 0.
				if (x >= 0)
					return lambda * Math.Exp(-lambda * x);
				else
					return 0;
			}
			else
			{
			    // The cumulative value is 0 for x ≤ 0 and approaches 1 as x grows.
			    if (x > 0)
				    return 1-Math.Exp(-lambda * x);
			    else
				    return 0;
			}
		}
		#endregion
		#region Negbinomdist(number_f,number_s,probability_s)
		public static double NegbinomDist(double number_f, double number_s, double probability_s)
		{
			double p = probability_s;
			double k = number_s;
			double q = 1 - p;
			double n = number_f;

			// The result starts at p^k, and each pass multiplies in (i+k)/(i+1)·q, which builds
			// the binomial coefficient and q^n together. For example, n = 2, k = 1 and p = 0.5
			// give 0.5·(1·0.5)·(1·0.5) = 0.125. A fractional n runs the loop ceil(n) times.
			double retval = Math.Pow(p, k);
			for (double i = 0; i < n; i++)
				retval *= (i + k) / (i + 1) * q;
			return retval;
		}
		#endregion
		#region Sln(cost,salvage,life)
		public static double Sln(double cost, double salvage, double life)
		{
			// The depreciation is the same every period; a zero life divides by zero.
			return (cost - salvage) / life;
		}
		#endregion
		#region Syd(cost,salvage,life,per)
		public static double Syd(double cost, double salvage, double life, double per)
		{
			double fCost = cost;
			double fSalvage = salvage;
			double fLife = life;
			double fPer = per;

			// The divisor is the sum of the digits 1..life. For example, cost 1000, salvage 100,
			// life 3 and per 1 give 900·3/6 = 450.
			double fRetval = (fCost - fSalvage)*(fLife - fPer + 1) / (fLife * (fLife + 1) / 2);
			return fRetval;
		}
		#endregion
		#region Nper(rate,pmt,pv,fv,type)
		public static double Nper(double rate, double pmt, double pv, double fv, short type)
		{
			double fRate, fPv, fFv;
			double fFlag = 0.0;

			fRate = rate;
			fPv = pv;
			fFv = fv;
			fFlag = type;

			// At zero rate the count is linear. For example, pv 1000, fv 0 and pmt −100 give 10
			// periods.
			if (fRate == 0.0)
				return -(fPv + fFv) / pmt;
			else
			{
				// A positive type means payments fall at the start of each period, so every
				// payment earns one extra period of interest, pmt·(1+rate). The logarithm argument
				// must be positive, or Math.Log returns NaN.
				if (fFlag > 0.0)
					return Math.Log(-(fRate * fFv - pmt * (1.0 + fRate)) / (fRate * fPv + pmt * (1.0 + fRate))) / Math.Log(1.0 + fRate);
				else
					return Math.Log(-(fRate * fFv - pmt) / (fRate * fPv + pmt)) / Math.Log(1.0 + fRate);
			}
		}
		public static double Nper(double rate, double pmt, double pv, double fv)
		{
			double fRate, fPv, fFv;
			double fFlag = 0.0;

			fRate = rate;
			fPv = pv;
			fFv = fv;

			if (fRate == 0.0)
				return -(fPv + fFv) / pmt;
			else
			{
				// fFlag stays 0 here, so the end-of-period branch is the one that runs.
				if (fFlag > 0.0)
					return Math.Log(-(fRate * fFv - pmt * (1.0 + fRate)) / (fRate * fPv + pmt * (1.0 + fRate))) / Math.Log(1.0 + fRate);
				else
					return Math.Log(-(fRate * fFv - pmt) / (fRate * fPv + pmt)) / Math.Log(1.0 + fRate);
			}
		}
		public static double Nper(double rate, double pmt, double pv)
		{
			double fRate, fPv;
			double fFv = 0.0;
			double fFlag = 0.0;

			fRate = rate;
			fPv = pv;

			// fv is fixed at 0, so this overload reduces to −pv/pmt at zero rate.
			if (fRate == 0.0)
				return -(fPv + fFv) / pmt;
			else
			{
				if (fFlag > 0.0)
					return Math.Log(-(fRate * fFv - pmt * (1.0 + fRate)) / (fRate * fPv + pmt * (1.0 + fRate))) / Math.Log(1.0 + fRate);
				else
					return Math.Log(-(fRate * fFv - pmt) / (fRate * fPv + pmt)) / Math.Log(1.0 + fRate);
			}

		}	
		#endregion
		#region XNPV(rate,values,dates)
		/// <summary>
		/// XNPV(rate,values,dates)
		/// </summary>
		public static double Xnpv(double rate, System.Collections.ArrayList values, System.Collections.ArrayList dates)
		{
			int header;
			double npv=0,firstdate;
			
			header = values.Count;
			// The elements must be boxed doubles; the unboxing cast throws InvalidCastException
			// for any other type. Every date is measured from dates[0], not from the earliest
			// date.
			firstdate = (double)dates[0];
			rate = rate + 1;
			for(int i = 0;i<header;i++)
			{
				// Each value is discounted by (1+rate)^(days/365). For example, rate 0.1 and 110
				// due 365 days after the first date contribute 100.
				npv = npv + ((double)values[i] / Math.Pow(rate, (((double)dates[i] - firstdate) / 365)));
			}
			return npv;
		}
		public static double Xnpv(double rate, double[] values, double[] dates)
		{
			int header;
			double npv=0,firstdate;
			
			header = values.Length;
			// The same computation as the ArrayList overload. values and dates are matched by
			// index, so dates needs at least values.Length entries.
			firstdate = dates[0];
			rate = rate + 1;
			for(int i = 0;i<header;i++)
			{
				npv = npv + ((double)values[i] / Math.Pow(rate, (((double)dates[i] - firstdate) / 365)));
			}
			return npv;
		}

		#endregion
		#region phi(x)
		private static double phi(double x)
		{
			// The result is largest at x = 0 and symmetric in x.
			return 0.39894228040143267793994605993438 *
				Math.Exp(-(x * x) / 2);
		}
		#endregion
		#region gauss(x)
		/// <summary>
		/// Returns the signed area under the normal curve from 0 to x, an odd function, so
		/// Normsdist adds 0.5 to get the cumulative probability.
		/// </summary>
		private static double gauss(double x)
		{
			double[] p = {0.3989422804014327,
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
						  -2.1218E-13};
			double[] q = {0.4772498680518208,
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
						  7.894E-14};
			double[] r = {0.4999683287581669,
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
						  -4.5848E-13};
			double[] s = {-1,1,-3,15,-105};
			double fx = Math.Abs(x);

			// The integer part of |x| picks the approximation. Band 0 uses the p series in x²,
			// bands 1–2 are expanded around 2 with q, bands 3–4 around 4 with r, and from 5 up an
			// asymptotic series in 1/x² with phi is used.
			double flx = (Int16)approxFloor(fx);
			
			double fret_val =0;

				if (flx == 0)
					fret_val = ( taylor(p, 11, fx * fx) * fx );
				else
					if (flx>=1 && flx<=2)
					fret_val = ( taylor(q, 23, fx-2) );
				else
					if (flx >= 3 && flx <= 4)
						fret_val = ( taylor(r, 20, fx-4) );
					else
						fret_val = ( 0.5 + phi(fx) * taylor(s, 4, 1 / (fx * fx)) / fx );
			// Odd symmetry: gauss(−x) = −gauss(x).
			if (x < 0)
				return -fret_val;
			else
				return fret_val;

		}
		#endregion
		#region approxFloor(a)
		/// <summary>
		/// Floors a, except that a value within 16 machine epsilons below an integer counts as that
		/// integer. For example, 3.9999999999999996 returns 4, while 3.5 returns 3.
		/// </summary>
		private static double approxFloor(double a)
		{
			double retval;

			retval = Math.Floor(a);
			if (approxEqual(a - 1.0, retval) && !approxEqual(a, retval))
				return retval + 1;
			else
				return retval;
		}
		#endregion
		#region approxEqual(a,b)
		private static bool approxEqual(double a, double b)
		{
			if (a == b) return true;

			double diff = a - b;

			// The tolerance is relative to |a|, so when a is 0 only exact equality passes.
			return (diff < 0 ? -diff : diff) < (a < 0 ? -a : a) * 2.2204460492503131E-16 * 16;
		}
		#endregion
		#region taylor(pPolynom,nMax,x)
		/// <summary>
		/// Horner evaluation of pPolynom[0] + pPolynom[1]·x + … + pPolynom[nMax]·x^nMax; the array
		/// needs nMax + 1 entries.
		/// </summary>
		private static double taylor(double[] pPolynom, int nMax, double x)
		{
			double fSum = pPolynom[nMax];

			for (int i = nMax - 1; i >= 0; i--)
			{
				fSum = pPolynom [i] + fSum * x;
			}
			return fSum;
		}
		#endregion
		#region GammaHelp(x,bReflect)
		/// <summary>
		/// x is shifted in place: to x − 1 when x ≥ 1, otherwise to 1 − x with bReflect set.
		/// Callers must use the shifted x afterwards. The return value is a six-term series in
		/// 1/(x+1) … 1/(x+6), times a constant.
		/// </summary>
		private static double GammaHelp(ref double x, ref bool bReflect)
		{
			double[] coeff = {
								 76.18009173,		-86.50532033,		 24.01409822,
								 -1.231739516,		   .00120858003,		  -5.36382E-06
							 };

			if (x >= 1.0)
			{
				bReflect = false;
				x = x - 1;
			}
			else
			{
				bReflect = true;
				x = 1.0 - x;
			}
			double gamma = 1;
			double x0 = x;
			for (int i = 0; i < 6; i++)
			{
				x0 = x0 + 1;
				gamma = gamma + coeff[i] / x0;
			}

			gamma = gamma * 2.506628275;

			return gamma;
		}
		#endregion
		#region GetGamma(x)
		private static double GetGamma(double x)
		{
			bool bReflect = true;
			double gamma = GammaHelp(ref x, ref bReflect);

			// Multiplies the series by (x+5.5)^(x+0.5)/e^(x+5.5), using the shifted x.
			gamma = Math.Pow(x + 5.5, x + .5) * gamma / Math.Exp(x + 5.5);

			if (bReflect)
				gamma = Math.PI * x / (gamma * Math.Sin(Math.PI * x));

			return gamma;
		}
		#endregion
		#region GetLogGamma(x)
		private static double GetLogGamma(double x)
		{
			bool bReflect = false;
			double gamma = GammaHelp(ref x, ref bReflect);

			// The same assembly as GetGamma, but in logarithms so that large arguments do not
			// overflow.
			gamma = (x + .5) * Math.Log(x + 5.5) + Math.Log(gamma) - (x + 5.5);
			if (bReflect)
				gamma = Math.Log(Math.PI * x) - gamma - Math.Log(Math.Sin(Math.PI * x));

			return gamma;
		}
		#endregion
		#region GetFDist(x,fF1,fF2)
		private static double GetFDist(double x, double fF1, double fF2)
		{
			// Maps the F statistic onto the beta variable y = f2/(f2 + f1·x). The result is the
			// upper-tail probability. For example, x = 0 gives y = 1 and a result of 1.
			double y = fF2 / (fF2 + fF1 * x);
			double fX = fF2 / 2.0;
			double fY = fF1 / 2.0;
			double fVal = GetBetaDist(y, fX, fY);

			return fVal;
		}
		#endregion
		#region GetBetaDist(x,alpha,beta)
		private static double GetBetaDist(double x, double alpha, double beta)
		{
			// Closed forms for unit parameters skip the continued fraction.
			if (beta == 1)
				return Math.Pow(x, alpha);
			else
			{
				if (alpha == 1)
					return 1.0 - Math.Pow(1.0 - x, beta);
				else
				{
					double epsilon = 1E-8;

					bool bReflect = false;
					double a, b, ret;
					// Below the switch point the fraction converges well in x; above it, the
					// parameters are swapped and 1 − x is used, and the result is complemented at
					// the end.
					if (x < (alpha + 1.0) / (alpha + beta + 1.0))
					{
						bReflect = false;
						a = alpha;
						b = beta;
					}
					else
					{
						bReflect = true;
						a = beta;
						b = alpha;
						x = 1.0 - x;
					}

					// Very small x is taken to give 0.
					if (x < epsilon)
						ret = 0;
					else
					{
						double ap2 = a + 2.0;
						double y0 = 1.0; double y1 = 1.0;
						double w0, w1, w;
						// A zero denominator at the start is handled by seeding the ratio with 1
						// instead of dividing.
						double g0 = 1.0 - (a + b) * x / (a + 1.0);
						double g1;

						if (g0 == 0.0)
						{	w0 = g0;
							g1 = 1.0;
							w = 1.0;
						}
						else
						{
							w0 = 1.0;
							g1 = 1.0 / g0;
							w = w0 * g1;
						}
						double temp, ap2m1, d, c, g2;
						// Evaluates the continued fraction with up to 100 terms. Setting m to 101
						// ends the loop once the relative change of the convergent w falls below
						// 1e-8. A zero denominator skips the update for that term.
						for (int m = 1; m <= 100; m++)
						{
							temp = m;
							ap2m1 = ap2 + (2 * temp) - 2;
							d = temp * (b - temp) * x / ((ap2m1 - 1) * ap2m1);
							c = -(a + temp) * (a + b + temp) * x / (ap2m1 * (ap2m1 + 1));
							y0 = (w0 + d * y0) * g1;
							y1 = (g0 + d * y1) * g1;
							w0 = y0 + c * w0 * g1;
							g0 = y1 + c * g0 * g1;
							if (g0 != 0.0)
							{
								g1 = 1.0 / g0;
								g2 = w0 * g1;
								if (Math.Abs(w - g2) / w < epsilon)
									m = 101;
								else
									w = g2;
							}
						}
						if (b < epsilon)
							y0 = 69; // ln(10^30)
						else
							y0 = GetLogGamma(a) + GetLogGamma(b) - GetLogGamma(a + b);

						// Scales the fraction by x^a·(1−x)^b/(a·B(a,b)), with the beta function
						// taken in log form as y0.
						w *= Math.Exp(Math.Log(x) * a + Math.Log(1 - x) * b - y0) / a;
						ret = w;
					}
					if (bReflect)
						return 1.0 - ret;
					else
						return ret;
				}
			}
		}
		#endregion
		#region GetFValue(x,fp,fF1,fF2)
		private static double GetFValue(double x, double fp, double fF1, double fF2)
		{
			// This is zero where the upper-tail F probability equals fp, so a root of it is the
			// inverse.
			return fp - GetFDist(x, fF1, fF2);
		}
		#endregion
		#region F_lcl_IterateInverse(fp,fF1,fF2,x0,x1)
		private static double F_lcl_IterateInverse(double fp, double fF1, double fF2, double x0, double x1)
		{
			double epsilon   = 1e-7;
			double fz0, fz1;

			fz0 = GetFValue(x0, fp, fF1, fF2);
			fz1 = GetFValue(x1, fp, fF1, fF2);
			double fd;
			int i = 0;
			// Widens the bracket up to 1000 times until the two function values differ in sign.
			// Each pass moves the endpoint with the smaller |f| outward by twice the bracket
			// width, and x0 is never allowed below 0.
			while (i < 1000 && fz0 * fz1 > 0)
			{    
			    if (Math.Abs(fz0) <= Math.Abs(fz1))
				{
					fd = x0;
					x0 = x0 + 2.0*(x0 - x1);
					if (x0 < 0)
						x0 = 0.0;
						
					x1 = fd;
					fz1 = fz0;
					fz0 = GetFValue(x0, fp, fF1, fF2);
				}
				else
				{
					fd = x1;
					x1 = x1 + 2.0*(x1 - x0);
					x0 = fd;
					fz0 = fz1;
					fz1 = GetFValue(x1, fp, fF1, fF2);
				}
			
				i++;
			}

			// An endpoint that is already an exact root is returned at once.
			if (fz0 == 0)
				return x0;
			else if (fz1 == 0)
				return x1;

			// The bracket found above bounds where a secant step may land.
			double fxsave = x0;
			double fxs    = x1;
					
			double fz;
			double fx = 0.0;

			i = 0;
			// Bisects while the endpoint values still differ by at least 1e-7, keeping the half
			// where the sign changes. Once they are that close, it returns either the midpoint or
			// a secant point inside the saved bracket, whichever has the smaller |f|.
			while (i<100)
			{
				fd = (x0 + x1) * 0.5;
				if (Math.Abs(fz1 - fz0) >= epsilon)
				{
					fx = GetFValue(fd, fp, fF1, fF2);

					if (fz0 * fx <= 0.0)
					{
						x1 = fd;
						fz1 = fx;
					}
					else
					{
						x0 = fd;
						fz0 = fx;
					}
				}
				else// Secant
				{
					if (x0 != x1)
					{
						double fDiv = (fz1 - fz0) / (x1 - x0);
						if (fDiv != 0.0)
						{
							fz = x1 - fz1 / fDiv;
							if (fz >= fxsave && fz <= fxs)
							{
								double fzz = GetFValue(fz, fp, fF1, fF2);

								if (Math.Abs(fzz) < Math.Abs(fx))
									fd = fz;
							}
						}
					}
					return fd;
				}

				i++;
			}
			// 0 is returned if 100 bisections never bring the endpoint values that close.
			return 0;
		}

		#endregion
	}
}
