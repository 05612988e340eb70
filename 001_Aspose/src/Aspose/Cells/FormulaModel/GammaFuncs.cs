/*
 * Provides log-gamma, gamma, regularized incomplete gamma functions, gamma densities, CDFs and
 * inverses, with GammaLn used by every other calculation here and in the beta code. GammaDist and
 * GammaDistCdf go through GetLowRegIGamma, which picks a series or a continued fraction. The
 * inverses start from asymptotic or normal-quantile guesses from GaussFuncs. They refine those
 * guesses with Newton steps at unit scale, using GammaDistCdf and WqRanGammaPdf, and multiply by
 * the scale b at the end. GammaRegularized is a separate implementation of the lower regularized
 * function.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Gamma functions.
    /// </summary>
    internal abstract class GammaFuncs
    {
        #region Constants

        private const double fHalfMachEps = 0.0;

        #endregion Constants

        #region Static Methods

        /// <summary>
        /// Natural logarithm of the Gamma function.
        /// </summary>
        public static double GammaLn(double value)
        {
            // A six-coefficient series approximation to ln Γ. x keeps the argument while value is
            // incremented to form the series denominators x+1 through x+6. The approximation is
            // used for positive arguments; Gamma handles non-positive ones by reflection.
            double x, tmp, ser;
            double[] cof = new double[6] { 76.18009172947146, -86.50532032941678,
                                           24.01409824083091, -1.231739572450155,
                                           0.001208650973866179, -0.000005395239384953 };

            x = value;
            int j;
            tmp = value = x;
            tmp += 5.5;
            tmp -= (value + 0.5) * Math.Log(tmp);
            ser = 1.000000000190015;
            for (j = 0; j <= 5; j++)
            {
                ser += cof[j] / (++value);
            }

            return -tmp + Math.Log(2.5066282746310007 * ser / x);
        }

        /// <summary>
        /// Gamma-function.
        /// </summary>
        /// <param name="value">Parameter</param>
        /// <returns>Gamma(value)</returns>
        public static double Gamma(double value)
        {
            if (value > 0)
            {
                return Math.Exp(GammaLn(value));
            }
            else
            {
                // Use the reflection formula for
                // non-positive values
                double p = 1 - value;
                double sinpart = Math.Sin(Math.PI * p);
                if (NumberUtil.AlmostEqual(0, sinpart))
                {
                    return double.NaN;
                }
                return Math.PI / (sinpart * Math.Exp(GammaLn(p)));
            }
        }

        /// <summary>
        /// Regularized incomplete gamma function
        /// </summary>
        public static double GammaRegularized(double a, double x)
        {
            const int itmax = 1000; // Maximum number of iterations allowed.
            double accuracy = NumberUtil.RelativeAccuracy; // Relative accuracy
            double FPMIN = double.Epsilon / accuracy; // Number near the smallest representable floating-point number.

            // check parameter
            if (a < 0 || x < 0)
            {
                throw new ArgumentOutOfRangeException("GammaRegularized: " + a.ToString() + " " + x.ToString());
            }

            // Log gamma function
            double gln = GammaLn(a);
            // For x < a+1 the power series gives P(a,x) directly. Otherwise the continued fraction
            // gives Q(a,x) and the result is 1 - Q. Both loops return at their last allowed pass
            // even without convergence.
            if (x < (a + 1))
            {
                // use series representation
                if (x <= 0)
                {
                    return 0;
                }

                double ap = a;
                double sum = 1 / a;
                double del = sum;
                for (int n = 0; n < itmax; n++)
                {
                    ++ap;
                    del *= x / ap;
                    sum += del;
                    if (Math.Abs(del) < (Math.Abs(sum) * accuracy) || n == itmax - 1)
                    {
                        // return the result
                        return sum * Math.Exp((-x) + (a * Math.Log(x)) - gln);
                    }
                }
            }
            else
            {
                // use continued fraction representation
                double b_ = (x + 1) - a;
                double c = 1 / FPMIN;
                double d = 1 / b_;
                double h = d;
                for (int i = 1; i <= itmax; i++)
                {
                    double an = -i * (i - a);
                    b_ += 2;
                    d = (an * d) + b_;
                    if (Math.Abs(d) < FPMIN)
                    {
                        d = FPMIN;
                    }

                    c = b_ + (an / c);
                    if (Math.Abs(c) < FPMIN)
                    {
                        c = FPMIN;
                    }

                    d = 1 / d;
                    double del = d * c;
                    h *= del;
                    if (Math.Abs(del - 1.0) <= accuracy || i == itmax - 1)
                    {
                        return 1 - (Math.Exp((-x) + (a * Math.Log(x)) - gln) * h);
                    }
                }
            }
            throw new ArgumentException("GammaRegularized: ArgumentTooLargeForIterationLimit");
        }

        /// <summary>
        /// Gamma probability density function.
        /// </summary>
        internal static double WqRanGammaPdf(double x, double a, double b)
        {
            // The density has scale b. At x=0 it is 1/b only for a=1, the exponential case, and 0
            // otherwise. For a=1 and positive x the closed form e^(-x/b)/b is used.
            if (x < 0)
            {
                return 0;
            }
            else if (x == 0)
            {
                if (a == 1)
                {
                    return 1 / b;
                }
                else
                {
                    return 0;
                }
            }
            else if (a == 1)
            {
                return Math.Exp(-x / b) / b;
            }
            double p;
            double lngamma = GammaLn(a);
            p = Math.Exp(((a - 1) * Math.Log(x / b)) - (x / b) - lngamma) / b;
            return p;
        }

        /// <summary>
        /// Returns the inverse of the Gamma CDF.
        /// </summary>
        public static double WqCdfGammaPinv(double P, double a, double b)
        {
            if (P == 1)
            {
                // P=1 is nudged to 1-1e-6 so that the starting guesses and the Newton loop work
                // with finite values.
                P -= 1E-6;
            }
            else if (P == 0)
            {
                return 0;
            }

            double x;
            if (P < 0.05)
            {
                // Asymptotic expansion for incomplete gamma with P<<1
                double xnew = Math.Exp((GammaLn(a) + Math.Log(P)) / a);
                x = xnew;
            }
            else if (P > 0.95)
            {
                // Asymptotic expansion for incomplete gamma with 1-P<<1
                double xnew = -Math.Log(1 - P, Math.E) + GammaLn(a);
                x = xnew;
            }
            else
            {
                // Wilson-Hilferty asymptotic expansion
                double pt = GaussFuncs.WqCdfUGaussianPinv(P);
                double xnew =   pt < -0.5 * Math.Sqrt(a)
                    ? a // Use ad hoc correction for left-end if initial guess negative
                    : ((Math.Sqrt(a) * pt) + a);
                x =xnew;
            }

            // Refine using Newton method
            int iter = 0;
            double del1;
            double del2;
            while (true)
            {
                // The residual and density are computed at unit scale, and the final x is
                // multiplied by b.
                del2 = P - GammaDistCdf(x, a, 1.0);
                double Qscaled = WqRanGammaPdf(x, a, 1.0);
                if (del2 == 0 || iter++ > 64)
                {
                    break;
                }
                else
                {
                    // Standard Newton's Method
                    del1 = del2 / Math.Max(2 * Math.Abs(del2 / x), Qscaled); // Newton step size
                    double newtonDelatX = del1;

                    // Higher order correction term
                    double term = -((((a - 1) / x) - 1) * (del1 * del1) / 4);
                    double delAbs = newtonDelatX;
                    if (Math.Abs(term) < Math.Abs(0.5 * newtonDelatX))
                    {
                        delAbs += term;
                    }

                    // A step that would reach zero or below halves x instead.
                    if (x + delAbs > 0.0)
                    {
                        x += delAbs;
                    }
                    else
                    {
                        x /= 2;
                    }

                    if (Math.Abs(newtonDelatX) > 1e-10 * x)
                    {
                        continue;
                    }

                    break;
                }
            }

            // Check convergence
            if (Math.Abs(del2) > 1e-10 * P)
            {
                PalDebugUtil.Debug("inverse failed to converge");
            }

            return b * x;
        }

        /// <summary>
        /// Returns the inverse of the Gamma CCDF.
        /// </summary>
        public static double WqCdfGammaQinv(double Q, double a, double b)
        {
            // Q=1 returns 0 and Q=0 returns 20000, neither multiplied by b.
            if (Q == 1)
            {
                return 0;
            }
            else if (Q == 0)
            {
                return 20000;
            }

            double x;
            if (Q < 0.05)
            {
                // Asymptotic expansion for incomplete gamma with Q<<1
                double xnew = -Math.Log(Q) + GammaLn(a);
                x = xnew;
            }
            else if (Q > 0.95)
            {
                // Asymptotic expansion for incomplete gamma with 1-Q<<1
                double xnew = Math.Exp((GammaLn(a) + Math.Log(1 - Q)) / a);
                x = xnew;
            }
            else
            {
                // Wilson-Hilferty asymptotic expansion
                double pt = GaussFuncs.WqCdfUGaussianQinv(Q);

                // Use ad hoc correction for left-end if initial guess negative
                double xnew = pt < -0.5 * Math.Sqrt(a) ? a : ((Math.Sqrt(a) * pt) + a);
                x = xnew;
            }

            // Refine using Newton method
            int iter = 0;
            double del1;
            double del2;
            while (true)
            {
                // The upper tail falls as x grows, so the Newton step below takes the opposite
                // sign to the one in WqCdfGammaPinv. This loop allows at most 33 passes.
                double deltaP = 1 - GammaDistCdf(x, a, 1.0);
                del2 = Q - deltaP;
                double Qscaled = WqRanGammaPdf(x, a, 1.0);
                if (del2 == 0 || iter++ > 32)
                {
                    break;
                }
                else
                {
                    // Standard Newton's Method
                    del1 = -del2 / Math.Max(2 * Math.Abs(del2 / x), Qscaled); // Newton step size
                    double newtonDelatX = del1;

                    // Higher order correction term
                    double term = -((((a - 1) / x) - 1) * (del1 * del1) / 4);
                    double delAbs = newtonDelatX;
                    if (Math.Abs(term) < Math.Abs(0.5 * newtonDelatX))
                    {
                        delAbs += term;
                    }

                    if (x + delAbs > 0)
                    {
                        x += delAbs;
                    }
                    else
                    {
                        x /= 2;
                    }

                    if (Math.Abs(newtonDelatX) > 1e-10 * x)
                    {
                        continue;
                    }

                    break;
                }
            }

            return b * x;
        }

        internal static double GammaDistPdf(double fX, double fAlpha, double fLambda)
        {
            // Below GAUSSLIM the gamma value comes from Gamma; at or above it, the formula goes
            // through GammaLn.
            const double GAUSSLIM = 171.624376956302; // new limit with long double
            if (fX <= 0.0)
            {
                return 0.0;
            }
            else
            {
                try
                {
                    double fY = fX / fLambda;
                    if (fY > 1)
                    {
                        double inf = System.Math.Log(double.MaxValue);
                        // For fY > 1 the direct power form is used only if ln(fY^(α-1)) is below
                        // ln(double.MaxValue); otherwise the whole density is formed in log space.
                        if (System.Math.Log(fY) * (fAlpha - 1.0) < inf && fAlpha < GAUSSLIM)
                        {
                            return System.Math.Pow(fY, fAlpha - 1.0) * System.Math.Exp(-fY) / fLambda / Gamma(fAlpha);
                        }
                        else
                        {
                            return System.Math.Exp((fAlpha - 1.0) * System.Math.Log(fY) - fY - System.Math.Log(fLambda) - GammaLn(fAlpha));
                        }
                    }
                    else
                    {
                        if (fAlpha < GAUSSLIM)
                        {
                            return System.Math.Pow(fY, fAlpha - 1.0) * System.Math.Exp(-fY) / fLambda / Gamma(fAlpha);
                        }
                        else
                        {
                            return System.Math.Pow(fY, fAlpha - 1.0) * System.Math.Exp(-fY) / fLambda / System.Math.Exp(GammaLn(fAlpha));
                        }
                    }
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gamma中使用，cumulative=true，beta=1
        /// </summary>
        public static double GammaDistCdf(double x, double alpha)
        {
            // Scale 1 is used. Values of x at or below 0 give 0, and an exception also gives 0.
            if (x <= 0)
            {
                return 0;
            }
            try
            {
                return GetLowRegIGamma(alpha, x / 1);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static double GammaDistCdf(double x, double alpha, double beta)
        {
            if (x <= 0)
            {
                return 0;
            }
            try
            {
                return GetLowRegIGamma(alpha, x / beta);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Continued fraction of the incomplete gamma function.
        /// </summary>
        private static double GetGammaContFraction(double fA, double fX)
        {
            // When |pk| exceeds Big, all four recurrence terms are multiplied by No. Numerators
            // and denominators are scaled together, so their ratio is unchanged.
            double No = 2.220446049250313E-16;
            double Big = 1 / No;
            double count = 0;
            double num = 0;
            double y = 1 - fA;
            double denom = fX + 2 - fA;
            double pk = 0;
            double pkm1 = fX + 1;
            double pkm2 = 1;
            double qk = 1;
            double qkm1 = denom * fX;
            double qkm2 = fX;
            double approx = pkm1 / qkm1;
            bool nearlyEqual = false;
            double r = 0;
            do
            {
                count = count + 1;
                y = y + 1;
                num = y * count;
                denom = denom + 2;
                pk = pkm1 * denom - pkm2 * num;
                qk = qkm1 * denom - qkm2 * num;
                // A zero denominator skips the convergent update for that pass.
                if (qk != 0)
                {
                    r = pk / qk;
                    // The loop ends only when two successive convergents are exactly equal;
                    // otherwise it stops after 10000 passes and 0 is returned.
                    nearlyEqual = Math.Abs((approx - r) / r) <= 0;
                    approx = r;
                }
                pkm2 = pkm1;
                pkm1 = pk;
                qkm2 = qkm1;
                qkm1 = qk;

                if (Math.Abs(pk) > Big)
                {
                    pkm2 *= No;
                    pkm1 *= No;
                    qkm2 *= No;
                    qkm1 *= No;
                }
            } while (nearlyEqual == false && count < 10000);

            if (!nearlyEqual)
            {
                return 0.0;
            }
            return approx;
        }

        /// <summary>
        /// Series expansion of the incomplete gamma function.
        /// </summary>
        private static double GetGammaSeries(double fA, double fX)
        {
            double fAPN = fA;
            double fAn = 1.0 / fA;
            double fSum = fAn;
            int nCount = 1;
            bool nearlyEqual;
            do
            {
                fAPN = fAPN + 1.0;
                fAn = fAn * fX / fAPN;
                fSum = fSum + fAn;
                nCount++;
                // Summing continues while each new term still changes the sum in double precision.
                // It ends after 10000 terms at most, and the limit returns 0.
                nearlyEqual = (((fAn / fSum) > 2.220446049250313E-16) && nCount <= 10000);
            }
            while (nearlyEqual);

            if (nCount > 10000)
            {
                return 0.0;
            }
            return fSum;
        }

        /// <summary>
        /// Lower regularized incomplete gamma function.
        /// </summary>
        internal static double GetLowRegIGamma(double fA, double fX)
        {
            // rGam is the log of the prefactor x^a·e^(-x)/Γ(a), which both the series and the
            // continued fraction multiply.
            double rGam = fA * Math.Log(fX) - fX - GammaLn(fA);

            double rIGam = Math.Exp(rGam);
            // Above a+1 the continued fraction gives the upper function, and 1 minus it is
            // returned; at or below a+1 the series gives the lower function.
            if (fX > fA + 1.0)
            {
                return 1.0 - rIGam * GetGammaContFraction(fA, fX);
            }

            return rIGam * GetGammaSeries(fA, fX);
        }

        private double GetUpRegIGamma(double fA, double fX)
        {
            // This mirrors GetLowRegIGamma but returns the upper regularized function Q = 1 - P.
            double rGam = fA * Math.Log(fX) - fX - GammaLn(fA);

            double rIGam = Math.Exp(rGam);
            if (fX > fA + 1.0)
            {
                return rIGam * GetGammaContFraction(fA, fX);
            }

            return 1.0 - rIGam * GetGammaSeries(fA, fX);
        }

        /// <summary>
        /// Distribution of Gmama Distribution
        /// </summary>
        /// <param name="x"></param>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="cumulative"></param>
        /// <returns></returns>
        public static double GammaDist(double x, double alpha, double beta, bool cumulative)
        {
            // Negative x or non-positive shape or scale gives NaN.
            if (x < 0 || alpha <= 0 || beta <= 0)
            {
                return double.NaN;
            }
            if (!cumulative)
            {
                // GammaDistPdf returns 0 for any x ≤ 0, so x=0 is routed to WqRanGammaPdf. That
                // gives 1/beta when alpha is 1.
                return x == 0 ? WqRanGammaPdf(x, alpha, beta) : GammaDistPdf(x, alpha, beta);
            }
            try
            {
                return GetLowRegIGamma(alpha, x / beta);
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Gamma Distribution Inverse
        /// </summary>
        public static double GammaINV(double x, double alpha, double beta)
        {
            // Out-of-range input gives NaN, and an exception during inversion gives 0.
            if (x < 0 || x > 1 || alpha <= 0 || beta <= 0)
            {
                return double.NaN;
            }
            try
            {
                return WqCdfGammaPinv(x, alpha, beta);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion Static Methods
    }
}
