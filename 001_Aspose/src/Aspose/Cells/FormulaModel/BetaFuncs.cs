/*
 * Computes the beta function, the regularized incomplete beta function, the beta distribution's
 * density, CDF and inverse, all built on GammaFuncs' log-gamma. BETADIST rescales x from [A,B] to
 * [0,1] and calls WqCdfBetaP. WqCdfBetaP goes through BetaIncAXPY, which uses a gamma-CDF
 * approximation for extreme shapes and otherwise BetaContFrac at x, or at 1-x with the shapes
 * swapped. BETAINV calls WqCdfBetaPinv. That method, together with WqCdfBetaQinv, moves the
 * problem to the smaller tail, makes a first guess, narrows it with Bisect and refines it with
 * Newton steps that use WqRanBetaPdf. BetaRegularized is a separate Lentz continued-fraction path,
 * and every method is static with no shared state.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Beta functions
    /// </summary>
    internal abstract class BetaFuncs
	{
        /// <summary>
        /// Beta(z,w)
        /// </summary>
        public static double Beta(double z, double w)
        {
            // Γ(z)Γ(w)/Γ(z+w) is formed as the exponential of a sum of log-gammas, so large
            // arguments do not overflow the separate gamma values.
            return Math.Exp(GammaFuncs.GammaLn(z) + GammaFuncs.GammaLn(w) - GammaFuncs.GammaLn(z + w));
        }

        /// <summary>
        /// Natural logarithm of the Beta function
        /// </summary>
        public static double BetaLn(double z, double w)
        {
            return GammaFuncs.GammaLn(z) + GammaFuncs.GammaLn(w) - GammaFuncs.GammaLn(z + w);
        }

        /// <summary>
        /// Regularized incomplete beta function
        /// </summary>
        public static double BetaRegularized(double a, double b, double x)
        {
            if (a < 0.0 || b < 0.0)
            {
                throw new ArgumentOutOfRangeException("a,b", "ArgumentNotNegative");
            }
            if (x < 0.0 || x > 1.0)
            {
                throw new ArgumentOutOfRangeException("x", "ArgumentInIntervalXYInclusive");
            }

            // bt is the prefactor x^a(1-x)^b/B(a,b). At x = 0 or x = 1 it is set to 0 because
            // Log(0) would give negative infinity. With bt = 0 the result is 0 at x = 0 and,
            // through the symmetry branch, 1 at x = 1.
            double bt = (x == 0.0 || x == 1.0) ? 0.0 : Math.Exp(GammaFuncs.GammaLn(a + b) - GammaFuncs.GammaLn(a) - GammaFuncs.GammaLn(b) + (a * Math.Log(x)) + (b * Math.Log(1 - x)));

            // The continued fraction converges quickly only below (a+1)/(a+b+2); above that point
            // the code computes I_{1-x}(b,a) and returns its complement. For example, a=2 and b=3
            // give a threshold of 3/7≈0.4286, so x=0.5 takes the swapped path.
            bool symmetryTransformation = x >= (a + 1) / (a + b + 2);
            const int MaxIterations = 100; // Maximum allowed number of iterations.
            double accuracy = NumberUtil.RelativeAccuracy;
            // cutoff replaces denominators that are nearly zero, which keeps 1/d and aa/c finite.
            double cutoff = double.Epsilon / accuracy;

            // Modified Lentz’s algorithm for computing continued fraction.
            if (symmetryTransformation)
            {
                // bt needs no recomputation here, because x^a(1-x)^b/B(a,b) is unchanged when a is
                // swapped with b and x with 1-x.
                x = 1 - x;
                double swapTemp = a;
                a = b;
                b = swapTemp;
            }

            double qab = a + b;
            double qap = a + 1;
            double qam = a - 1;

            double c = 1;
            double d = 1 - ((qab * x) / qap);

            if (Math.Abs(d) < cutoff)
            {
                d = cutoff;
            }

            d = 1 / d;
            double h = d;

            // Each pass applies two partial fractions: the even term aa at the top of the loop and
            // the odd term further down. m2 is always 2m.
            for (int m = 1, m2 = 2; m <= MaxIterations; m++, m2 += 2)
            {
                double aa = (m * (b - m) * x) / ((qam + m2) * (a + m2));

                d = 1 + (aa * d);
                if (Math.Abs(d) < cutoff)
                {
                    d = cutoff;
                }

                c = 1 + (aa / c);
                if (Math.Abs(c) < cutoff)
                {
                    c = cutoff;
                }

                d = 1 / d;
                h *= d * c;
                aa = -((a + m) * (qab + m) * x) / ((a + m2) * (qap + m2));

                d = 1 + (aa * d);
                if (Math.Abs(d) < cutoff)
                {
                    d = cutoff;
                }

                c = 1 + (aa / c);
                if (Math.Abs(c) < cutoff)
                {
                    c = cutoff;
                }

                d = 1 / d;
                double del = d * c;
                h *= del;

                // The fraction has converged when the last combined factor is within relative
                // accuracy of 1. The result divides by the shape a, which may already be swapped.
                if (Math.Abs(del - 1.0) <= accuracy)
                {
                    if (symmetryTransformation)
                    {
                        return 1.0 - ((bt * h) / a);
                    }

                    return (bt * h) / a;
                }
            }

            // Reached only after 100 passes without convergence.
            throw new ArgumentException("ArgumentTooLargeForIterationLimit", "a,b");
        }

        /// <summary>
        /// Lower-tail cumulative beta distribution.
        /// </summary>
        public static double WqCdfBetaP(double x, double a, double b)
        {
            // Values at or below 0 give 0 and values at or above 1 give 1. Inside (0,1), A=1 and
            // Y=0 make BetaIncAXPY return the plain lower incomplete beta.
            if (x <= 0)
            {
                return 0;
            }

            if (x >= 1)
            {
                return 1;
            }

            return BetaIncAXPY(1, 0, a, b, x);
        }

        /// <summary>
        /// Upper-tail cumulative beta distribution.
        /// </summary>
        public static double WqCdfBetaQ(double x, double a, double b)
        {
            if (x >= 1)
            {
                return 0;
            }

            if (x <= 0)
            {
                return 1;
            }

            // A=-1 and Y=1 make BetaIncAXPY return 1 - I_x(a,b), which is the upper tail.
            return BetaIncAXPY(-1, 1, a, b, x);
        }

        /// <summary>
        /// Continued fraction representation of the incomplete beta function. 
        /// </summary>
        private static double BetaContFrac(double a, double b, double x, double epsabs)
        {
            const double fpmin = double.NegativeInfinity;
            // With a = -1 the first term's denominator a+1 would be zero.
            if (a == -1)
            {
                return double.NaN;
            }

            double dm = 1 - (((a + b) * x) / (a + 1));
            if (Math.Abs(dm) < fpmin || dm == 0)
            {
                return double.NaN;
            }

            dm = 1 / dm;
            const int ITMAX = 512;
            int m = 0;
            double f;
            double c = 1;
            f = dm;
            while (m < ITMAX)
            {
                double m1 = m + 1;
                // This is the even-numbered coefficient of the fraction for step m1. The
                // odd-numbered coefficient is computed after the first update of f.
                double d = (m1 * (b - m1) * x) / (((a - 1) + (2 * m1)) * (a + (2 * m1)));
                dm = 1 + (d * dm);
                c = 1 + (d / c);
                if (Math.Abs(dm) < fpmin || Math.Abs(c) < fpmin)
                {
                    return double.NaN;
                }

                dm = 1 / dm;
                double del = (dm * c);
                f *= del;
                d = -(a + m1) * (a + b + m1) * x / ((a + (2 * m1)) * (a + (2 * m1) + 1));
                dm = 1 + (d * dm);
                c = 1 + (d / c);
                if (Math.Abs(dm) < fpmin || Math.Abs(c) < fpmin)
                {
                    return double.NaN;
                }

                dm = 1 / dm;
                del = dm * c;
                f *= del;
                // The loop stops when the factor is within relative accuracy of 1, or when the
                // absolute change f*|del-1| falls below the caller's epsabs.
                if (Math.Abs(del - 1) <= NumberUtil.RelativeAccuracy)
                {
                    break;
                }

                if ((f * Math.Abs(del - 1)) < epsabs)
                {
                    break;
                }

                m++;
            }

            // m reaches 512 only when the loop ends without a break, so NaN signals that the
            // fraction did not converge.
            if (m >= 512)
            {
                return double.NaN;
            }

            return f;
        }

        /// <summary>
        /// returns Y + A * (incomplete BETA-function).
        /// </summary>
        private static double BetaIncAXPY(double A, double Y, double a, double b, double x)
        {
            if (x == 0)
            {
                return (A * 0) + Y;
            }

            if (x == 1)
            {
                return (A * 1) + Y;
            }

            // For a very large a with a small b, and x beyond the mean, I_x(a,b) is approximated
            // by a gamma CDF with shape b at -shape1·ln x. For example, a=200000 and b=2 give
            // shape1=200000.5.
            if (a > 100000 && b < 10 && x > a / (a + b))
            {
                double shape1 = a + ((b - 1) / 2);
                return A * (1 - GammaFuncs.GammaDistCdf(b, -shape1 * Math.Log(x))) + Y;
            }

            // This is the mirror case: a very large b with a small a, and x below the mean, uses a
            // gamma CDF with shape a at -shape2·ln(1-x).
            if (b > 100000 && a < 10 && x < b / (a + b))
            {
                double shape2 = b + ((a - 1) / 2);
                return (A * GammaFuncs.GammaDistCdf(a, -shape2 * Math.Log(1 - x))) + Y;
            }

            // sognj is the prefactor x^a(1-x)^b/B(a,b), computed in log space; both branches below
            // multiply it by a continued fraction.
            double lbeta_ab = BetaLn(a, b);
            double ibetaj = -lbeta_ab + (a * Math.Log(x)) + (b * Math.Log(1 - x));
            double sognj = Math.Exp(ibetaj);

            // Below (a+1)/(a+b+2) the fraction at x gives I_x(a,b) directly. Otherwise the
            // fraction at 1-x with the shapes swapped gives the complement, stored in val.
            if (x < (a + 1) / (a + b + 2))
            {
                // When Y is 0 (the lower tail), epsabs is 0, so only del coming within relative
                // accuracy of 1 or the iteration limit ends the fraction.
                double epsabs = Math.Abs(Y / (A * sognj / a)) * double.Epsilon;
                double cfbeta = BetaContFrac(a, b, x, epsabs);
                return (A * ((sognj * cfbeta) / a)) + Y;
            }

            // The absolute tolerance is scaled by A+Y, the value the result has when val is 0, so
            // that BetaContFrac can stop early once further change is negligible.
            double epsres = Math.Abs((A + Y) / (A * sognj / b)) * double.Epsilon;
            double cfbeta2 = BetaContFrac(b, a, 1 - x, epsres);
            double val = (sognj * cfbeta2) / b;
            // When A = -Y, A(1-val)+Y reduces to -A·val. Returning that directly avoids forming
            // 1-val first. For the upper tail (A=-1, Y=1) the result is just val.
            if (A == -Y)
            {
                return -A * val;
            }

            return (A * (1 - val)) + Y;
        }

        /// <summary>
        /// Bisection search on the cumulative beta distribution over the interval [0,1].
        /// </summary>
        private static double Bisect(double x, double P, double a, double b, double xtol, double Ptol)
        {
            // The bracket starts at [0,1] and x is the caller's first guess. Each pass moves the
            // lower or upper bound to x, depending on whether the CDF is below or above P, then
            // sets x to the midpoint. It stops when the bracket is no wider than xtol or the CDF
            // is within Ptol of P.
            double ru = 1, rl = 0;
            while (Math.Abs(ru - rl) > xtol)
            {
                double C = WqCdfBetaP(x, a, b);
                if (Math.Abs(C - P) < Ptol)
                {
                    return x;
                }

                if (C < P)
                {
                    rl = x;
                }
                else if (C > P)
                {
                    ru = x;
                }

                x = 0.5 * (rl + ru);
            }

            return x;
        }

        /// <summary>
        /// Distribution of Beta PDF (Pobability density function)
        /// </summary>
        private static double WqRanBetaPdf(double x, double a, double b)
        {
            if (x < 0 || x > 1)
            {
                return 0;
            }
            else
            {
                double p;
                double lngammaab = GammaFuncs.GammaLn(a + b);
                double lngammaa = GammaFuncs.GammaLn(a);
                double lngammab = GammaFuncs.GammaLn(b);

                // At the endpoints, logarithms would be infinite, so Pow is used instead. For
                // example, x=0 with a=1 gives Pow(0,0)=1 and a density of Γ(1+b)/Γ(b)=b.
                if (x == 0 || x == 1)
                {
                    p = Math.Exp(lngammaab - lngammaa - lngammab) * Math.Pow(x, a - 1) * Math.Pow(1 - x, b - 1);
                }
                else
                {
                    p = Math.Exp(lngammaab - lngammaa - lngammab + (Math.Log(x) * (a - 1)) + (Math.Log(1 - x) * (b - 1)));
                }

                return p;
            }
        }

        /// <summary>
        /// Inverse Beta distribution. 
        /// </summary>
        public static double WqCdfBetaPinv(double P, double a, double b)
        {
            if (P < 0 || P > 1)
            {
                throw new ArgumentException("CDFBETAPINV: P must be in range 0 < P < 1");
            }

            if (a < 0)
            {
                throw new ArgumentException("CDFBETAPINV: a < 0");
            }

            if (b < 0)
            {
                throw new ArgumentException("CDFBETAPINV: b < 0");
            }

            // The exact endpoints return 0 and 1 without any iteration.
            if (P == 0)
            {
                return 0;
            }

            if (P == 1)
            {
                return 1;
            }

            // Use complement rule
            if (P > 0.5)
            {
                // WqCdfBetaQinv with Q below 0.5 calls back here as 1 - WqCdfBetaPinv(Q, b, a).
                // The recursion therefore ends after one step; for example, P=0.7 becomes 1 -
                // WqCdfBetaPinv(0.3, b, a).
                return WqCdfBetaQinv(1 - P, a, b);
            }

            double x;

            // Initial approximation
            double mean = a / (a + b);

            // For small P, the guess uses the leading term I_x ≈ x^a/(a·B(a,b)), solved for ln x.
            // The (1-x)^(-(b-1)/a) factor corrects it. A positive log would put x above 1, so in
            // that case the mean is used instead.
            if (P < 0.1)
            {
                double lngammaab = GammaFuncs.GammaLn(a + b);
                double lngammaa = GammaFuncs.GammaLn(a);
                double lngammab = GammaFuncs.GammaLn(b);
                double xnew = (Math.Log(a) + lngammaa + lngammab - lngammaab + Math.Log(P)) / a;
                if (xnew <= 0)
                {
                    x = Math.Exp(xnew);
                    x *= Math.Pow(1 - x, -(b - 1) / a);
                }
                else
                {
                    x = mean;
                }

                // Make sure we're contained in the interval [0,mean]
                if (x > mean)
                {
                    x = mean;
                }
            }
            else
            {
                x = mean;
            }

            // Find an anchor point via bisection
            x = Bisect(x, P, a, b, 0.01, 0.01);

            // Refine using Newton method
            int iter = 0;
            while (true)
            {
                // Pscaled is the probability residual, and Qscaled is the density, which is the
                // CDF's derivative at x.
                double Pscaled = P - WqCdfBetaP(x, a, b);
                double Qscaled = WqRanBetaPdf(x, a, b);
                if (Pscaled == 0 || iter++ > 64)
                {
                    break;
                }
                else
                {
                    // Standard Newton's Method
                    double newtonDel = Pscaled / Math.Max(2 * Math.Abs(Pscaled / x), Qscaled);
                    double newtonDelatX = newtonDel;

                    // Higher order correction term
                    double term = -((a - 1) / x - (b - 1) / (1 - x)) * (newtonDel * newtonDel) / 2;
                    double delAbs = newtonDelatX;
                    if (Math.Abs(term) < Math.Abs(newtonDelatX))
                    {
                        delAbs += term;
                    }
                    else
                    {
                        delAbs *= 2 * Math.Abs(newtonDelatX / term);
                    }

                    // A step that would leave (0,1) is replaced by the geometric mean of x and the
                    // distribution mean.
                    if ((x + delAbs > 0) && (x + delAbs < 1))
                    {
                        x += delAbs;
                    }
                    else
                    {
                        x = Math.Sqrt(x) * Math.Sqrt(mean);
                    }

                    // Refinement stops when the Newton step falls below 1e-10·x, when the residual
                    // is exactly 0, or after 65 passes.
                    if (Math.Abs(newtonDelatX) > 1e-10 * x)
                    {
                        continue;
                    }

                    break;
                }
            }

            return x;
        }

        /// <summary>
        /// Inverse of the upper-tail Beta distribution.
        /// </summary>
        public static double WqCdfBetaQinv(double Q, double a, double b)
        {
            if (Q < 0 || Q > 1)
            {
                throw new ArgumentException("CDFBETAPINV: Q must be inside range 0 < Q < 1");
            }

            if (a < 0)
            {
                throw new ArgumentException("CDFBETAPINV: a < 0");
            }

            if (b < 0)
            {
                throw new ArgumentException("CDFBETAPINV: b < 0");
            }

            if (Q == 0)
            {
                // Q=0 maps to 1 and Q=1 maps to 0, the reverse of the lower-tail inverse.
                return 1;
            }

            if (Q == 1)
            {
                return 0;
            }

            // For Q above 0.5 the lower-tail inverse at 1-Q is used. Otherwise the code uses the
            // symmetry Q_x(a,b) = I_{1-x}(b,a) and solves with the shapes swapped.
            return Q > 0.5 ? WqCdfBetaPinv(1 - Q, a, b) : 1 - WqCdfBetaPinv(Q, b, a);
        }

        internal static double BetaDistPdf(double x, double a, double b, double A, double B)
        {
            // This is the density on [A,B], computed from gamma values directly rather than from
            // their logarithms.
            return (GammaFuncs.Gamma(a + b) / GammaFuncs.Gamma(a) / GammaFuncs.Gamma(b)) * (Math.Pow(x - A, a - 1)
                * Math.Pow(B - x, b - 1) / Math.Pow(B - A, a + b - 1));
        }

        public static double BETADIST(double x, double a, double b)
        {
            return BETADIST(x, a, b, 0, 1);
        }

        public static double BETADIST(double x, double a, double b, double A, double B)
        {
            // A point outside [A,B], an empty or inverted interval, or a negative shape gives 0.
            // An exception from the CDF also gives 0.
            if (x < A || x > B || B <= A)
            {
                return 0;
            }
            if (a < 0 || b < 0)
            {
                return 0;
            }
            // x is mapped onto [0,1]; for example, x=3 with A=2 and B=6 becomes 0.25.
            x = (x - A) / (B - A);
            try
            {
                return WqCdfBetaP(x, a, b);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static double BETAINV(double x, double a, double b)
        {
            return BETAINV(x, a, b, 0, 1);
        }

        public static double BETAINV(double x, double a, double b, double A, double B)
        {
            // The probability must be in (0,1] and both shapes and the interval width must be
            // positive; any other input returns 0.
            if (x <= 0 || x > 1 || a <= 0 || b <= 0 || B <= A)
            {
                return 0;
            }
            double z = 0;
            z = WqCdfBetaPinv(x, a, b);
            // The unit-interval quantile is mapped back to [A,B]; for example, z=0.25 on [2,6]
            // gives 3.
            z = z * (B - A) + A;
            return z;
        }
    }
}
