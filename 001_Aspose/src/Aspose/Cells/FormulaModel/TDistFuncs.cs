/*
 * Computes Student's t distribution values: the density, the tail probability TDIST and its
 * inverse TINV. TDIST evaluates InteT with Romberg integration, and TINV uses Newton's method on
 * NleT. Invalid arguments yield NaN from TDIST but 0 from TINV.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal class TDistFuncs
	{
		internal static double TDISTPdf(double x, double degrees_freedom)
		{
			double num;
			if (degrees_freedom > 0.0)
			{
				// Taking the gamma ratio as the exponent of a log-gamma difference avoids overflow
				// of each gamma at large degrees of freedom.
				num = Math.Exp(GammaFuncs.GammaLn((degrees_freedom + 1.0) / 2.0) - GammaFuncs.GammaLn(degrees_freedom / 2.0));
			}
			else if (degrees_freedom < -1.0)
			{
				// For degrees of freedom below -1 the ratio is built from sines and log-gammas of
				// one minus each argument; NaN is returned when either sine is near zero.
				num = Math.Sin(Math.PI * (1.0 - (degrees_freedom + 1.0) / 2.0));
				if (NumberUtil.AlmostEqual(0.0, num))
				{
					return double.NaN;
				}
				double num2 = Math.Sin(Math.PI * (1.0 - degrees_freedom / 2.0));
				if (NumberUtil.AlmostEqual(0.0, num2))
				{
					return double.NaN;
				}
				num /= num2;
				num /= Math.Exp(GammaFuncs.GammaLn(1.0 - (degrees_freedom + 1.0) / 2.0) - GammaFuncs.GammaLn(1.0 - degrees_freedom / 2.0));
			}
			else
			{
				num = GammaFuncs.Gamma((degrees_freedom + 1.0) / 2.0) / GammaFuncs.Gamma(degrees_freedom / 2.0);
			}
			num /= Math.Sqrt(degrees_freedom * Math.PI);
			double num3 = Math.Pow(1.0 + x * x / degrees_freedom, -(degrees_freedom + 1.0) / 2.0);
			return num * num3;
		}

		public static double TDIST(double x, double degrees_freedom, int tails)
		{
			if (degrees_freedom < 1.0 || tails > 2 || tails < 1 || x < 0.0)
			{
				return double.NaN;
			}
			try
			{
				InteT inteT = new InteT(degrees_freedom);
				double num;
				// For x of 5 or more the integral is split at 5 into two Romberg calls. The result
				// is 0.5 minus the integral, times the tail count.
				if (x < 5.0)
				{
					num = inteT.GetValueRomberg(0.0, x, 1E-20);
					num = 0.5 - num;
					return num * (double)tails;
				}
				num = inteT.GetValueRomberg(0.0, 5.0, 1E-20) + inteT.GetValueRomberg(5.0, x, 1E-20);
				num = 0.5 - num;
				return num * (double)tails;
			}
			catch (Exception)
			{
				return double.NaN;
			}
		}

		public static double TINV(double x, double degrees_freedom)
		{
			if (degrees_freedom < 1.0 || x < 0.0 || x > 1.0)
			{
				return 0.0;
			}
			if (x == 0.0)
			{
				return 10000000.0;
			}
			if (x == 1.0)
			{
				return 0.0;
			}
			try
			{
				NleT nleT = new NleT(degrees_freedom, x);
				// Newton's method starts at 1.0 with up to 100 iterations and tolerance 1E-12;
				// failure or any exception yields 0.
				if (nleT.GetRootNewton(1.0, 100, 1E-12))
				{
					return nleT.Result;
				}
				return 0.0;
			}
			catch (Exception)
			{
				return 0.0;
			}
		}
	}
}
