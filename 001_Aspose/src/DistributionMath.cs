/*
 * Holds Student t distribution helpers: a density formula, a tail probability found by numerical
 * integration, and a Newton solve for a value from a probability. Each public method returns a
 * fixed fallback (NaN or 0) for out-of-range arguments or any exception, rather than throwing.
 */
using System;
internal sealed class DistributionMath
{
    /// <summary>
    /// Computes Γ((η+1)/2) / (Γ(η/2)·√(ηπ)) · (1 + x²/η)^(−(η+1)/2), choosing the gamma form by the
    /// sign of eta.
    /// </summary>
    internal static double StudentTDensity(double x, double eta)
    {
        double num;
        double num2;
        if (eta > 0.0)
        {
            // For positive eta, the gamma ratio is built from a log-gamma difference so that large
            // arguments do not overflow.
            num = Math.Exp(SpecialFunctions.LogGamma((eta + 1.0) / 2.0) - SpecialFunctions.LogGamma(eta / 2.0));
        }
        else if (eta < -1.0)
        {
            // Below -1, the ratio is rebuilt by reflection from gamma values at positive
            // arguments; either sine being zero returns NaN.
            num = Math.Sin(3.1415926535897931 * (1.0 - (eta + 1.0) / 2.0));
            if (FloatingPointUtil.AreEqual(0.0, num))
            {
                return double.NaN;
            }
            num2 = Math.Sin(3.1415926535897931 * (1.0 - eta / 2.0));
            if (FloatingPointUtil.AreEqual(0.0, num2))
            {
                return double.NaN;
            }
            num /= num2;
            num /= Math.Exp(SpecialFunctions.LogGamma(1.0 - (eta + 1.0) / 2.0) - SpecialFunctions.LogGamma(1.0 - eta / 2.0));
        }
        else
        {
            // For eta from -1 to 0 inclusive, Gamma is called directly.
            num = SpecialFunctions.Gamma((eta + 1.0) / 2.0) / SpecialFunctions.Gamma(eta / 2.0);
        }
        num /= Math.Sqrt(eta * 3.1415926535897931);
        num2 = Math.Pow(1.0 + x * x / eta, -(eta + 1.0) / 2.0);
        return num * num2;
    }

    public static double StudentTPValue(double X, double df, int sides)
    {
        // X below 0, df below 1, or sides other than 1 or 2 give NaN. Otherwise the result is 0.5
        // minus the integral from 0 to X, doubled when sides is 2.
        if (df < 1.0 || sides > 2 || sides < 1 || X < 0.0)
        {
            return double.NaN;
        }
        try
        {
            ScaleFunction density = new ScaleFunction(df);
            double num;
            if (X < 5.0)
            {
                num = density.IntegrateRomberg(0.0, X, 1E-20);
                num = 0.5 - num;
                return num * (double)sides;
            }
            // For X of 5 or more, the integral is split at 5 into two Romberg passes.
            num = density.IntegrateRomberg(0.0, 5.0, 1E-20) + density.IntegrateRomberg(5.0, X, 1E-20);
            num = 0.5 - num;
            return num * (double)sides;
        }
        catch (Exception)
        {
            return double.NaN;
        }
    }

    public static double SolveDistributionParameter(double Number, double df)
    {
        // Out-of-range input and probability 1 return 0, and probability 0 returns 1E+07.
        // Otherwise Newton iteration starts at 1.0 with arguments 100 and 1E-12, and returns 0 if
        // it fails or throws.
        if (df < 1.0 || Number < 0.0 || Number > 1.0)
        {
            return 0.0;
        }
        if (Number == 0.0)
        {
            return 1E+07;
        }
        if (Number == 1.0)
        {
            return 0.0;
        }
        try
        {
            PolynomialDerivative solver = new PolynomialDerivative(df, Number);
            if (solver.SolveNewton(1.0, 100, 1E-12))
            {
                return solver.GetResult();
            }
            return 0.0;
        }
        catch (Exception)
        {
            return 0.0;
        }
    }
}
