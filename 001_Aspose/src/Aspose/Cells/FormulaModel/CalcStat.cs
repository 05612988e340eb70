/*
 * Statistical helpers behind spreadsheet-style formula functions: percent ranks and percentiles
 * over sorted arrays; F, beta, chi-square, t, binomial, hypergeometric, gamma and Weibull
 * distributions; and z- and t-tests. Most public entry points check their arguments first and
 * return FormulaNodeError.NumInstance when a value is out of range; otherwise they wrap a double
 * result in a FormulaCalcNodeDouble. The numeric work is delegated to BetaFuncs, GammaFuncs,
 * FDistFuncs, NleChi, NleT and InteT, and exceptions from those calls are caught and mostly turned
 * into the same error node. The t-test routines share a private chain of Mean, Variance, VarianceM
 * and ComputeVariance, all built on running averages.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class CalcStat
    {
        /// <summary>
        /// Array.BinarySearch needs the first size entries sorted ascending. The rank of x is
        /// expressed as a fraction of the size-1 gaps, and a value missing from the array is
        /// interpolated between its neighbours. Example: {1,2,4,8}, size 4, x=3 gives ret=1,
        /// ln=1+(3-2)/(4-2)=1.5, and the result is 1.5/3=0.5.
        /// </summary>
        internal static double PERCENTRANKINC(double[] array, int size, double x)
        {
            int ret = Array.BinarySearch(array, 0, size, x);
            double ln;
            if (ret < 0)
            {
                // For a missing value, BinarySearch returns the complement of the insertion index,
                // which is -(index)-1. So -ret-2 is the index of the element just below x.
                ret = -ret - 2;
                ln = ret + (x - (double)array[ret]) / (array[ret + 1] - array[ret]);
                return ln / (size - 1);
            }
            else
            {
                // BinarySearch may land on any one of several equal elements. Walking back to the
                // first occurrence makes duplicates rank by their lowest position. Example: in
                // {1,2,2,3}, x=2 always ends at index 1, giving 1/3.
                if (ret > 0 && array[ret - 1] == x)
                {
                    ret--;
                    while (ret > 0 && array[ret - 1] == x) ret--;
                }
                return (double)ret / (size - 1);
            }
        }
        /// <summary>
        /// Uses the same search as PERCENTRANKINC, but ranks are one-based and divided by size+1.
        /// Example: {1,2,4,8} with x=3 gives ln=1+1+0.5=2.5, so the result is 2.5/5=0.5. An exact
        /// hit on x=1 gives 1/5=0.2.
        /// </summary>
        internal static double PERCENTRANKEXC(double[] array, int size, double x)
        {
            int ret = Array.BinarySearch(array, 0, size, x);
            double ln;
            if (ret < 0)
            {
                ret = -ret - 2;
                ln = ret + 1.0 + (x - (double)array[ret]) / (array[ret + 1] - array[ret]);
                return ln / (size + 1);
            }
            else
            {
                if (ret > 0 && array[ret - 1] == x)
                {
                    ret--;
                    while (ret > 0 && array[ret - 1] == x) ret--;
                }
                return (double)(ret + 1) / (size + 1);
            }
        }

        /// <summary>
        /// pos is a zero-based, possibly fractional index into sorted values, and the result is a
        /// linear interpolation between the two neighbouring elements. Example: {10,20,30} with pos
        /// 1.25 gives 0.75*20+0.25*30=22.5. When pos is whole, the element is returned directly and
        /// iInt+1 is never read.
        /// </summary>
        internal static double PERCENTILE(double[] arrValue, double pos)
        {
            int iInt = (int)pos;
            double iFrac = pos - iInt;
            if (iFrac == 0) return arrValue[iInt];
            return (1 - iFrac) * (double)arrValue[iInt] + iFrac * (double)arrValue[iInt + 1];
        }

        public static IFormulaCalcNode FDIST(double x, double degrees_freedom1,
        double degrees_freedom2, bool cumulative)
        {
            if ((x < 0) || (degrees_freedom1 < 1) || (degrees_freedom2 < 1) ||
                (degrees_freedom1 >= 1e10) || degrees_freedom2 >= 1e10)
            {
                return FormulaNodeError.NumInstance;
            }
            // At x=0 all of the distribution lies at or above x, so 1 is returned without calling
            // the beta routines.
            if (x == 0)
            {
                return new FormulaCalcNodeDouble(1);
            }
            try
            {
                // Maps x onto the beta variable d2/(d2+d1*x) with shapes d2/2 and d1/2 on [0,1].
                // In the cumulative case, the regularized incomplete beta of this argument is the
                // standard identity for the right-tail F probability.
                return CalcStat.BETADIST(
                    degrees_freedom2 / (degrees_freedom2 + degrees_freedom1 * x),
                    degrees_freedom2 / 2,
                    degrees_freedom1 / 2, 0, 1, cumulative);
            }
            catch (System.Exception e)
            {
            }
            return FormulaNodeError.NumInstance;
        }

        public static IFormulaCalcNode BETADIST(double x,
        double a, double b, double A, double B,
        bool cumulative)
        {
            // x must lie within [A,B] with B greater than A, and both shape parameters must be
            // positive.
            if (x < A || x > B || B <= A || a <= 0 || b <= 0)
            {

                return FormulaNodeError.NumInstance;
            }
            double getReturn;
            if (cumulative)
            {
                // Only the cumulative path rescales x onto [0,1] before calling the standard CDF.
                // The density path passes the raw x together with A and B.
                x = (x - A) / (B - A);

                getReturn = BetaFuncs.WqCdfBetaP(x, a, b);
            }
            else
            {
                getReturn = BetaFuncs.BetaDistPdf(x, a, b, A, B);
            }

            // A NaN or infinite result from the helpers becomes the #NUM error rather than a
            // number.
            if (double.IsNaN(getReturn) || double.IsInfinity(getReturn))
            {
                return FormulaNodeError.NumInstance;
            }
            return new FormulaCalcNodeDouble(getReturn);
        }
        /// <summary>
        /// Inverts the standard beta CDF on [0,1], then maps the result linearly back onto [A,B].
        /// Example: a standard quantile of 0.25 with A=2 and B=6 gives 0.25*4+2=3. x=0 is rejected
        /// but x=1 is accepted.
        /// </summary>
        public static IFormulaCalcNode BETAINV(double x,
        double a, double b, double A, double B)
        {
            if (x <= 0 || x > 1 || a <= 0 || b <= 0 || B <= A)
            {
                return FormulaNodeError.NumInstance;
            }
            double getReturn = 0;
            getReturn = BetaFuncs.WqCdfBetaPinv(x, a, b);

            getReturn = getReturn * (B - A) + A;
            return new FormulaCalcNodeDouble(getReturn);
        }
        public static IFormulaCalcNode FINVRT(double x,
        double degrees_freedom1, double degrees_freedom2)
        {
            // The out parameter is always assigned by FDistFuncs.FINVRT, so this starting value is
            // overwritten. A true flag after the call means failure.
            bool b = true;
            double d = FDistFuncs.FINVRT(x, degrees_freedom1,
                degrees_freedom2, out b);
            if (b)
            {
                return FormulaNodeError.NumInstance;
            }
            return new FormulaCalcNodeDouble(d);
        }
        public static IFormulaCalcNode CHIINV(double x,
        double degrees_freedom)
        {
            if (x <= 0 || x > 1 || degrees_freedom > 1e10 || degrees_freedom < 1)
                return FormulaNodeError.NumInstance;


            try
            {
                NleChi rt = new NleChi(degrees_freedom);
                // Whether the NleChi root search fails or throws, the outcome is #NUM. Only a
                // successful search yields rt.Result.
                if (rt.GetRootFisherWang(0, x, 0.5 * degrees_freedom, degrees_freedom))
                {
                    return new FormulaCalcNodeDouble(rt.Result);
                }
            }
            catch (System.Exception e)
            {
            }
            return FormulaNodeError.NumInstance;
        }
        /// <summary>
        /// Student t density, Gamma((v+1)/2)/(sqrt(v*pi)*Gamma(v/2))*(1+x*x/v)^(-(v+1)/2). Example:
        /// v=1, x=0 gives 1/pi, about 0.318.
        /// </summary>
        private static double TDISTPdf(double x, double degrees_freedom)
        {
            double f1 = GammaFuncs.Gamma(
                (degrees_freedom + 1) / 2)
                /
            Math.Sqrt(degrees_freedom * Math.PI)
                /
            GammaFuncs.Gamma(degrees_freedom / 2);
            double f2 = Math.Pow(1 + x * x / degrees_freedom,
                -(degrees_freedom + 1) / 2.0);
            return f1 * f2;
        }
        public static IFormulaCalcNode TDIST(double x,
        double degrees_freedom, int tails)
        {
            // x must be non-negative, and tails must be 1 or 2.
            if (x < 0 || degrees_freedom < 1 || tails > 2 || tails < 1)
            {
                return FormulaNodeError.NumInstance;

            }

            try
            {
                InteT int1 = new InteT(degrees_freedom);
                double integral;
                // Integrates the InteT integrand from 0 to x. When x is 5 or more, this is done in
                // two Romberg passes split at 5.
                if (x < 5)
                {
                    integral = int1.GetValueRomberg(0, x, 1e-20);
                }
                else
                {
                    integral = int1.GetValueRomberg(0, 5, 1e-20)
                        + int1.GetValueRomberg(5, x, 1e-20);
                }
                // Subtracts the integral from 0.5 and scales by tails, so two tails doubles the
                // one-tail value. Example: an integral of 0.45 gives 0.05 one-tailed and 0.1
                // two-tailed.
                return new FormulaCalcNodeDouble((0.5 - integral) * tails);
            }
            catch (System.Exception e1)
            {

            }
            return FormulaNodeError.NumInstance;
        }
        public static IFormulaCalcNode TINV(double x, double degrees_freedom)
        {

            if (degrees_freedom < 1 || x < 0 || x > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            // The endpoints skip root finding: x=0 returns the fixed large value 1e7, and x=1
            // returns 0.
            if (x == 0)
            {
                return new FormulaCalcNodeDouble(1e7);
            }
            if (x == 1)
            {
                return new FormulaCalcNodeDouble(0);
            }
            try
            {
                NleT rt = new NleT(degrees_freedom, x);
                // Runs a Newton search with the arguments 1, 100 and 1e-12. A failed or throwing
                // search falls through to #NUM.
                if (rt.GetRootNewton(1, 100, 1e-12))
                {
                    return new FormulaCalcNodeDouble(rt.Result);
                }
            }
            catch (System.Exception e)
            {

            }
            return FormulaNodeError.NumInstance;
        }

        public static IFormulaCalcNode CHIDISTRT(double x, double degrees_freedom)
        {
            if (x < 0 || degrees_freedom < 1 || degrees_freedom > 1e10)
            {
                return FormulaNodeError.NumInstance;
            }
            try
            {
                // Right tail of chi-square, computed as 1 minus the regularized lower gamma P(v/2,
                // x/2). Example: v=2, x=2 gives 1-(1-e^-1), about 0.368.
                return new FormulaCalcNodeDouble(1 - GammaFuncs.GammaRegularized(degrees_freedom * 0.5, x * 0.5));
            }
            catch (System.Exception e)
            {
                return FormulaNodeError.NumInstance;
            }
        }
        public static IFormulaCalcNode CHIDIST(double x,
        double degrees_freedom, bool cumulative)
        {
            if (x < 0 || degrees_freedom < 1 || degrees_freedom > 1e10)
            {
                return FormulaNodeError.NumInstance;
            }
            try
            {
                // Returns the regularized lower gamma P(v/2, x/2), which is the left-tail
                // chi-square probability.
                return new FormulaCalcNodeDouble(GammaFuncs.GammaRegularized(degrees_freedom * 0.5, x * 0.5));
            }
            catch (System.Exception e)
            {
                return FormulaNodeError.NumInstance;
            }
        }
        /// <summary>
        /// Finds the smallest success count whose cumulative binomial probability reaches alpha,
        /// adding terms upward from 0 successes. Example: trials=2, p=0.5, alpha=0.6 gives a sum of
        /// 0.25 at i=0 and 0.75 at i=1, so the result is 1.
        /// </summary>
        internal static IFormulaCalcNode Critbinom(int trials, double probability,
        double alpha)
        {
            int i;
            if (trials < 0 || probability < 0 || probability > 1
                            || alpha < 0 || alpha > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            double sum = 0;
            for (i = 0; i <= trials; i++)
            {

                sum += SpecialFunction.BinomialCoefficient(trials, i) *
                                Math.Pow(probability, i) * Math.Pow(1 - probability, trials - i);

                if (sum >= alpha)
                {
                    break;
                }
            }
            // If the sum never reaches alpha, for example through rounding, the loop exits with
            // i=trials+1. That value is clamped back to trials.
            i = (i > trials) ? trials : i;
            return new FormulaCalcNodeDouble(i);
        }
        public static IFormulaCalcNode BINOMDIST(int Number_s, int Trials,
        double Probability_s, bool Cumulative)
        {
            if (Number_s < 0 || Number_s > Trials || Probability_s < 0 || Probability_s > 1)
            {
                return FormulaNodeError.NumInstance;
            }
            double getReturn = 0;
            try
            {
                if (Cumulative)
                {
                    // The cumulative case sums the probability mass from Number_s down to zero.
                    // Example: Number_s=1, Trials=2, p=0.5 gives 0.5+0.25=0.75.
                    for (int i = Number_s; i >= 0; i--)
                    {
                        getReturn += SpecialFunction.BinomialCoefficient(Trials, i) *
                                        Math.Pow(Probability_s, i) * Math.Pow(1 - Probability_s, Trials - i);
                    }
                }
                else
                {
                    getReturn = SpecialFunction.BinomialCoefficient(Trials, Number_s) *
                                        Math.Pow(Probability_s, Number_s) * Math.Pow(1 - Probability_s, Trials - Number_s);
                }
                return new FormulaCalcNodeDouble(getReturn);
            }
            catch (System.Exception e)
            {

            }
            return FormulaNodeError.NumInstance;
        }
        public static IFormulaCalcNode GammaINV(double x, double alpha,
        double beta)
        {
            if (x < 0 || x > 1 || alpha <= 0 || beta <= 0)
            {
                return FormulaNodeError.NumInstance;
            }

            try
            {
                return new FormulaCalcNodeDouble(GammaFuncs.WqCdfGammaPinv(x, alpha, beta));
            }
            catch (System.Exception e)
            {
                // Unlike most methods here, an exception yields 0 rather than an error node.
                return new FormulaCalcNodeDouble(0);
            }
        }
        /// <summary>
        /// The result is C(ps,ss)*C(np-ps,ns-ss)/C(np,ns), with every argument floored after the
        /// range checks. Example: ss=1, ns=2, ps=2, np=4 gives 2*2/6, about 0.667.
        /// </summary>
        internal static IFormulaCalcNode HYPGEOMDIST(double ss, double ns,
        double ps, double np)
        {
            if (ss < 0 || ss > (ns < ps ? ns : ps) || ns < 0 || ns > np || ps < 0 || ps > np || np < 0)
            {
                return FormulaNodeError.NumInstance;
            }
            ss = Math.Floor(ss);
            ns = Math.Floor(ns);

            ps = Math.Floor(ps);
            np = Math.Floor(np);
            return new FormulaCalcNodeDouble(Combin(ps, ss) * Combin(np - ps, ns - ss) / Combin(np, ns));
        }

        /// <summary>
        /// Performs no validation. f is exp(-(x/beta)^alpha); the cumulative case returns 1-f, and
        /// the density case returns alpha/beta^alpha*x^(alpha-1)*f. Example: x=1, alpha=1, beta=1
        /// gives a cumulative value of 1-e^-1, about 0.632.
        /// </summary>
        internal static double WEIBULL(double x, double alpha, double beta, bool cumulative)
        {
            double f = Math.Pow(x / beta, alpha);
            f = Math.Exp(-f);
            if (cumulative)
            {
                return 1 - f;
            }
            return alpha / Math.Pow(beta, alpha) *
                    Math.Pow(x, alpha - 1) * f;
        }
        public static IFormulaCalcNode GammaDist(double x, double alpha, double beta,
        bool cumulative)
        {
            if (x < 0 || alpha <= 0 || beta <= 0)
            {
                return FormulaNodeError.NumInstance;
            }
            if (!cumulative)
            {
                return new FormulaCalcNodeDouble(GammaFuncs.GammaDistPdf(x, alpha, beta));
            }
            // For the cumulative case at zero, returns the shared zero node without calling
            // GammaFuncs.
            if (x <= 0)
            {
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            }
            try
            {
                // The cumulative value is the regularized lower incomplete gamma at x/beta.
                return new FormulaCalcNodeDouble(GammaFuncs.GetLowRegIGamma(alpha, x / beta));
            }
            catch (System.Exception e)
            {
            }
            return FormulaNodeError.NumInstance;
        }

        /// <summary>
        /// One-tailed z-test with a known sigma. The mean of x over [start,end) gives
        /// z=(mean-u)/(sigma/sqrt(n)), and the method returns 1 minus the standard normal CDF at z.
        /// </summary>
        internal static double Ztest(double[] x, int start, int end,
        double u, double sigma)
        {
            double mean = Mean(x, start, end, 1);

            double z = (mean - u) / (sigma / Math.Sqrt(end - start));

            double getReturn;
            getReturn = 1 - NormalDistribution.Normsdist(z);
            return getReturn;
        }
        /// <summary>
        /// This overload uses the sample variance from Variance(x, 1, end) in place of a known
        /// sigma squared.
        /// </summary>
        internal static double Ztest(double[] x, int start, int end, double u)
        {
            double mean = Mean(x, start, end, 1);
            double variance = Variance(x, 1, end);
            double z = (mean - u) / Math.Sqrt(variance / (end - start));
            double getReturn;
            getReturn = 1 - NormalDistribution.Normsdist(z);
            return getReturn;

        }
        /// <summary>
        /// Type 1 is paired with n-1 degrees of freedom. Type 2 pools variances with n1+n2-2. Any
        /// other type uses Welch's statistic with Freedom. The statistic is then passed to TDIST
        /// with the requested tails.
        /// </summary>
        internal static IFormulaCalcNode Ttest(double[] x, double[] y,
        int tails, int type)
        {
            double degreesFreedom = 0.0;
            double t;
            if (type == 1)
            {
                t = PairTtest(x, y);
                degreesFreedom = x.Length - 1;
            }
            else if (type == 2)
            {
                t = TwoEqualTtest(x, y);
                degreesFreedom = x.Length + y.Length - 2;
            }
            else
            {
                double variance1 = Variance(x, 1, x.Length);
                double variance2 = Variance(y, 1, y.Length);
                double mean1 = Mean(x, 0, x.Length, 1);
                double mean2 = Mean(y, 0, y.Length, 1);
                t = TwoUnEqualTtest(mean1, mean2, variance1, variance2, x.Length, y.Length);
                degreesFreedom = (double)Freedom(variance1, x.Length, variance2, y.Length);
            }
            return CalcStat.TDIST(t, degreesFreedom, tails);
        }

        /// <summary>
        /// average and X2 hold the sum and sum of squares of the differences. The formula reduces
        /// to mean/(s/sqrt(n)). Example: x={3,5}, y={1,2} gives differences {2,3}, so
        /// sqrt((26-25)/4)=0.5 and t=5/(2*0.5)=5.
        /// </summary>
        private static double PairTtest(double[] x, double[] y)
        {
            double average = 0.0;
            double X2 = 0.0, y1 = 0.0;
            int num = x.Length;
            for (int i = 0; i < num; i++)
            {
                y1 = x[i] - y[i];
                average += y1;
                X2 += y1 * y1;
            }
            double t = average / (num * Math.Sqrt((num * X2 - average * average) / (num * num * (num - 1))));
            return Math.Abs(t);
        }
        internal static double TwoEqualTtest(double[] x, double[] y)
        {
            double mean1 = Mean(x, 0, x.Length, 1);
            double mean2 = Mean(y, 0, y.Length, 1);
            double pooledVariance = Pvariance(x, 1, x.Length, y, 1, y.Length);
            double t = (mean1 - mean2) / Math.Sqrt(pooledVariance * (1.0 / x.Length + 1.0 / y.Length));
            return t;
        }
        internal static double TwoUnEqualTtest(double mean1, double mean2,
            double var1, double var2,
            int n1, int n2)
        {
            return (mean1 - mean2) / Math.Sqrt(var1 / n1 + var2 / n2);
        }

        /// <summary>
        /// Welch–Satterthwaite degrees of freedom, which may be fractional. Example: var1=var2=1
        /// and n1=n2=2 gives 1/(0.25+0.25)=2.
        /// </summary>
        private static double Freedom(double var1, int n1, double var2, int n2)
        {
            return (var1 / n1 + var2 / n2) * (var1 / n1 + var2 / n2) /
                 ((var1 / n1) * (var1 / n1) / (n1 - 1) + (var2 / n2) * (var2 / n2) / (n2 - 1));
        }
        internal static double Pvariance(double[] x, int stride_x, int n1,
        double[] y, int stride_y, int n2)
        {
            double var_x = Variance(x, stride_x, n1);
            double var_y = Variance(y, stride_y, n2);
            // Pools the two sample variances, weighting each by its n-1.
            return ((n1 - 1) * var_x + (n2 - 1) * var_y) / (n1 + n2 - 2);
        }

        /// <summary>
        /// Running mean, where each step moves mean toward the next value by (value-mean)/count, so
        /// no large sum builds up. Example: {2,4} gives 2, then 2+(4-2)/2=3. Elements are read at
        /// i*stride.
        /// </summary>
        private static double Mean(double[] data, int start, int end, int stride)
        {
            double mean = 0;
            for (int i = start; i < end; i++)
            {
                mean += (data[i * stride] - mean) / (i - start + 1);
            }
            return mean;
        }
        private static double Variance(double[] data, int stride, int n)
        {
            double mean = Mean(data, 0, n, stride);

            return VarianceM(data, stride, n, mean);
        }
        private static double VarianceM(double[] data, int stride, int n, double mean)
        {
            double variance = ComputeVariance(data, stride, n, mean);
            // ComputeVariance divides by n; multiplying by n/(n-1) turns that into the sample
            // variance.
            return variance * ((double)n / (n - 1));
        }

        /// <summary>
        /// Running average of squared deviations from the supplied mean. Example: {2,4} with mean 3
        /// gives 1, which VarianceM scales to 2.
        /// </summary>
        private static double ComputeVariance(double[] data, int stride, int n, double mean)
        {
            double variance = 0;
            for (int i = 0; i < n; i++)
            {
                double delta = data[i * stride] - mean;
                variance += (delta * delta - variance) / (i + 1);
            }
            return variance;
        }

        private static double Combin(double a, double b)
        {
            // Fact(a,b) is the falling product a(a-1)...(a-b+1), and dividing by Fact(b,b)=b!
            // gives the binomial coefficient. Example: 20/2=10 for Combin(5,2).
            return Fact(a, b) / Fact(b, b);
        }
        internal static double Fact(double v, double k)
        {
            double fact = 1;
            v = Math.Floor(v);
            k = Math.Floor(k);
            double m;
            // Multiplies floor(k) factors, counting down from floor(v). A k of zero leaves the
            // product at 1.
            for (m = v; m > v - k; m--)
            {
                fact *= m;
            }
            return fact;
        }
    }
}
