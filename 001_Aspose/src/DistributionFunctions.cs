/*
 * Worksheet-style statistical functions: percent ranks, interpolation, beta, F, chi-square, t,
 * binomial, gamma, hypergeometric and Weibull distributions, and z and t tests. Most public entry
 * points check their arguments and return ErrorValue.agsa for out-of-range input or when a numeric
 * routine throws, otherwise wrapping the result in NumberValue. Heavy numerics go to
 * BetaDistribution, SpecialFunctions and solver objects, while the private helpers supply running
 * means, variances and falling-factorial products that the tests and Hypergeometric build on.
 */
using System;

internal sealed class DistributionFunctions
{
    public DistributionFunctions()
    {
    }

    /// <summary>
    /// Requires values[0..count) sorted ascending. A miss interpolates between the neighbours
    /// around x, and an exact hit yields index/(count-1). Example: values {1,2,4}, x = 3:
    /// BinarySearch returns -3, index becomes 1, result (1 + (3-2)/(4-2))/2 = 0.75.
    /// </summary>
    internal static double PercentRankInclusive(double[] values, int count, double x)
    {
        int index = Array.BinarySearch<double>(values, 0, count, x);
        if (index < 0)
        {
            // The complement of the search result is the insertion point; one less is the largest
            // element below x.
            index = -index - 2;
            return ((double)index + (x - values[index]) / (values[index + 1] - values[index])) / (double)(count - 1);
        }
        // With duplicates BinarySearch may land on any equal entry, so the walk back finds the
        // first: {1,2,2,2,5} with x = 2 gives index 1 and rank 1/4 = 0.25.
        if (index > 0 && values[index - 1] == x)
        {
            index--;
            for (; index > 0 && values[index - 1] == x; index--)
            {
            }
        }
        return (double)index / (double)(count - 1);
    }

    /// <summary>
    /// Same search as the inclusive rank, but positions are shifted by one and divided by count+1.
    /// Example: {1,2,4} with x = 3 gives (1 + 1 + 0.5)/4 = 0.625, and an exact hit on 2 gives 2/4 =
    /// 0.5.
    /// </summary>
    internal static double PercentRankExclusive(double[] values, int count, double x)
    {
        int index = Array.BinarySearch<double>(values, 0, count, x);
        if (index < 0)
        {
            index = -index - 2;
            return ((double)index + 1.0 + (x - values[index]) / (values[index + 1] - values[index])) / (double)(count + 1);
        }
        if (index > 0 && values[index - 1] == x)
        {
            index--;
            for (; index > 0 && values[index - 1] == x; index--)
            {
            }
        }
        return (double)(index + 1) / (double)(count + 1);
    }

    /// <summary>
    /// Linear interpolation at a zero-based fractional position: 1.25 in {10,20,30} gives 0.75*20 +
    /// 0.25*30 = 22.5. A whole position returns its element without reading index+1, so the last
    /// element can be returned.
    /// </summary>
    internal static double InterpolateAt(double[] values, double position)
    {
        int index = (int)position;
        double fraction = position - (double)index;
        if (fraction == 0.0)
        {
            return values[index];
        }
        return (1.0 - fraction) * (double)values[index] + fraction * (double)values[index + 1];
    }

    /// <summary>
    /// Degrees must lie in [1, 1E+10). The value is computed through BetaDist with x' = d2/(d2 +
    /// d1*x) and shapes d2/2 and d1/2 on [0,1]; for x = 1 and d1 = d2 = 2 that is x' = 0.5 with
    /// both shapes 1.
    /// </summary>
    public static FormulaValue2 FDistribution(double x, double degrees1, double degrees2, bool cumulative)
    {
        if (x < 0.0 || degrees1 < 1.0 || degrees2 < 1.0 || degrees1 >= 1E+10 || degrees2 >= 1E+10)
        {
            return ErrorValue.agsa;
        }
        if (x == 0.0)
        {
            return new NumberValue(1.0);
        }
        try
        {
            return DistributionFunctions.BetaDist(degrees2 / (degrees2 + degrees1 * x), degrees2 / 2.0, degrees1 / 2.0, 0.0, 1.0, cumulative);
        }
        catch (Exception)
        {
        }
        return ErrorValue.agsa;
    }

    /// <summary>
    /// The cumulative branch rescales x onto [0,1] before BetaCdf, so x = 5 on [0,10] becomes 0.5;
    /// the density branch passes the raw x and bounds to ScaledBetaPdf. A NaN or infinite result
    /// becomes the error value.
    /// </summary>
    public static FormulaValue2 BetaDist(double x, double alpha, double beta, double lower, double upper, bool cumulative)
    {
        if (x < lower || x > upper || upper <= lower || alpha <= 0.0 || beta <= 0.0)
        {
            return ErrorValue.agsa;
        }
        double result;
        if (cumulative)
        {
            x = (x - lower) / (upper - lower);
            result = BetaDistribution.BetaCdf(x, alpha, beta);
        }
        else
        {
            result = BetaDistribution.ScaledBetaPdf(x, alpha, beta, lower, upper);
        }
        if (double.IsNaN(result) || double.IsInfinity(result))
        {
            return ErrorValue.agsa;
        }
        return new NumberValue(result);
    }

    /// <summary>
    /// Probability must lie in (0,1]. The unit-interval quantile is stretched onto [lower, upper]:
    /// a unit value of 0.25 with bounds 2 and 6 gives 0.25*4 + 2 = 3.
    /// </summary>
    public static FormulaValue2 BetaInverse(double probability, double alpha, double beta, double lower, double upper)
    {
        if (probability <= 0.0 || probability > 1.0 || alpha <= 0.0 || beta <= 0.0 || upper <= lower)
        {
            return ErrorValue.agsa;
        }
        return new NumberValue(BetaDistribution.InverseBetaCdf(probability, alpha, beta) * (upper - lower) + lower);
    }

    public static FormulaValue2 ChiSquareCdf(double x, double firstParameter, double secondParameter)
    {
        bool failed;
        // Argument checks happen inside kox.bztt, which reports failure through its out flag.
        double result = kox.bztt(x, firstParameter, secondParameter, out failed);
        if (failed)
        {
            return ErrorValue.agsa;
        }
        return new NumberValue(result);
    }

    public static FormulaValue2 ChiSquareInverse(double probability, double degrees)
    {
        if (probability <= 0.0 || probability > 1.0 || degrees > 1E+10 || degrees < 1.0)
        {
            return ErrorValue.agsa;
        }
        try
        {
            // The solver is bisected with 0, probability, 0.5*degrees and degrees; a false result
            // or an exception gives the error value.
            arb solver = new arb(degrees);
            if (solver.SolveBisection(0.0, probability, 0.5 * degrees, degrees))
            {
                return new NumberValue(solver.GetResult());
            }
        }
        catch (Exception)
        {
        }
        return ErrorValue.agsa;
    }

    /// <summary>
    /// Romberg-integrates the density from 0 to x and returns (0.5 - integral) * tails, so tails 1
    /// or 2 selects one or both tails; an integral of 0.4 with tails 2 gives 0.2. From x = 5 upward
    /// the range is split at 5 into two integrals.
    /// </summary>
    public static FormulaValue2 TDistribution(double x, double degrees, int tails)
    {
        if (x < 0.0 || degrees < 1.0 || tails > 2 || tails < 1)
        {
            return ErrorValue.agsa;
        }
        try
        {
            ScaleFunction density = new ScaleFunction(degrees);
            double integral;
            if (x < 5.0)
            {
                integral = density.IntegrateRomberg(0.0, x, 1E-20);
            }
            else
            {
                integral = density.IntegrateRomberg(0.0, 5.0, 1E-20) + density.IntegrateRomberg(5.0, x, 1E-20);
            }
            return new NumberValue((0.5 - integral) * (double)tails);
        }
        catch (Exception)
        {
        }
        return ErrorValue.agsa;
    }

    /// <summary>
    /// Probability 0 returns the fixed value 1E+07 and probability 1 returns 0 before any solving;
    /// otherwise SolveNewton runs with 1.0, 100 and 1E-12, and a false result or an exception gives
    /// the error value.
    /// </summary>
    public static FormulaValue2 InverseBetaCdf(double probability, double degrees)
    {
        if (degrees < 1.0 || probability < 0.0 || probability > 1.0)
        {
            return ErrorValue.agsa;
        }
        if (probability == 0.0)
        {
            return new NumberValue(1E+07);
        }
        if (probability == 1.0)
        {
            return new NumberValue(0.0);
        }
        try
        {
            PolynomialDerivative solver = new PolynomialDerivative(degrees, probability);
            if (solver.SolveNewton(1.0, 100, 1E-12))
            {
                return new NumberValue(solver.GetResult());
            }
        }
        catch (Exception)
        {
        }
        return ErrorValue.agsa;
    }

    public static FormulaValue2 ChiSquareSurvival(double x, double degrees)
    {
        if (x < 0.0 || degrees < 1.0 || degrees > 1E+10)
        {
            return ErrorValue.agsa;
        }
        try
        {
            // Right tail as 1 minus the regularized lower gamma P(degrees/2, x/2); degrees 2 and x
            // = 2 give 1 - P(1,1) = e^-1, about 0.368.
            return new NumberValue(1.0 - SpecialFunctions.RegularizedGammaP(degrees * 0.5, x * 0.5));
        }
        catch (Exception)
        {
            return ErrorValue.agsa;
        }
    }

    public static FormulaValue2 ChiSquareDistribution(double x, double degrees, bool cumulative)
    {
        if (x < 0.0 || degrees < 1.0 || degrees > 1E+10)
        {
            return ErrorValue.agsa;
        }
        try
        {
            // Returns the regularized lower gamma P(degrees/2, x/2).
            return new NumberValue(SpecialFunctions.RegularizedGammaP(degrees * 0.5, x * 0.5));
        }
        catch (Exception)
        {
        }
        return ErrorValue.agsa;
    }

    /// <summary>
    /// Finds the smallest count whose running total of terms from 0 upward reaches alpha, with
    /// izr.brhb(trials, k) as the coefficient of each term.
    /// </summary>
    internal static FormulaValue2 BinomialInverse(int trials, double probability, double alpha)
    {
        if (trials < 0 || probability < 0.0 || probability > 1.0 || alpha < 0.0 || alpha > 1.0)
        {
            return ErrorValue.agsa;
        }
        int successes = 0;
        double total = 0.0;
        for (successes = 0; successes <= trials; successes++)
        {
            total += izr.brhb(trials, successes) * Math.Pow(probability, (double)successes) * Math.Pow(1.0 - probability, (double)(trials - successes));
            if (total >= alpha)
            {
                break;
            }
        }
        // If rounding keeps the total below alpha the loop ends with successes at trials+1, which
        // this clamp brings back to trials.
        successes = ((successes > trials) ? trials : successes);
        return new NumberValue(successes);
    }

    public static FormulaValue2 BinomialDistribution(int successes, int trials, double probability, bool cumulative)
    {
        if (successes < 0 || successes > trials || probability < 0.0 || probability > 1.0)
        {
            return ErrorValue.agsa;
        }
        double result = 0.0;
        try
        {
            // The cumulative branch adds the same term for every j from successes down to 0; the
            // other branch uses only the term at successes.
            if (cumulative)
            {
                for (int j = successes; j >= 0; j--)
                {
                    result += izr.brhb(trials, j) * Math.Pow(probability, (double)j) * Math.Pow(1.0 - probability, (double)(trials - j));
                }
            }
            else
            {
                result = izr.brhb(trials, successes) * Math.Pow(probability, (double)successes) * Math.Pow(1.0 - probability, (double)(trials - successes));
            }
            return new NumberValue(result);
        }
        catch (Exception)
        {
        }
        return ErrorValue.agsa;
    }

    public static FormulaValue2 GammaInverse(double probability, double alpha, double beta)
    {
        if (probability < 0.0 || probability > 1.0 || alpha <= 0.0 || beta <= 0.0)
        {
            return ErrorValue.agsa;
        }
        try
        {
            // Checks failing return the error value, but an exception from GammaQuantile returns 0
            // instead.
            return new NumberValue(SpecialFunctions.GammaQuantile(probability, alpha, beta));
        }
        catch (Exception)
        {
        }
        return new NumberValue(0.0);
    }

    internal static FormulaValue2 Hypergeometric(double sampleSuccesses, double sampleSize, double populationSuccesses, double populationSize)
    {
        // Checks run on the unfloored inputs, and sampleSuccesses may not exceed the smaller of
        // sampleSize and populationSuccesses.
        if (sampleSuccesses < 0.0 || sampleSuccesses > ((sampleSize < populationSuccesses) ? sampleSize : populationSuccesses) || sampleSize < 0.0 || sampleSize > populationSize || populationSuccesses < 0.0 || populationSuccesses > populationSize || populationSize < 0.0)
        {
            return ErrorValue.agsa;
        }
        sampleSuccesses = Math.Floor(sampleSuccesses);
        sampleSize = Math.Floor(sampleSize);
        populationSuccesses = Math.Floor(populationSuccesses);
        populationSize = Math.Floor(populationSize);
        // C(K,k)*C(N-K,n-k)/C(N,n) through Combinations: k = 1, n = 2, K = 2, N = 4 gives 2*2/6,
        // about 0.667.
        return new NumberValue(DistributionFunctions.Combinations(populationSuccesses, sampleSuccesses) * DistributionFunctions.Combinations(populationSize - populationSuccesses, sampleSize - sampleSuccesses) / DistributionFunctions.Combinations(populationSize, sampleSize));
    }

    /// <summary>
    /// With t = (x/beta)^alpha, the cumulative branch gives 1 - e^-t and the density
    /// alpha/beta^alpha * x^(alpha-1) * e^-t; x = beta = 1 with alpha = 2 gives a cumulative value
    /// of 1 - e^-1, about 0.632.
    /// </summary>
    internal static double Weibull(double x, double alpha, double beta, bool cumulative)
    {
        double value = Math.Pow(x / beta, alpha);
        value = Math.Exp(-value);
        if (cumulative)
        {
            return 1.0 - value;
        }
        return alpha / Math.Pow(beta, alpha) * Math.Pow(x, alpha - 1.0) * value;
    }

    public static FormulaValue2 GammaDistribution(double x, double alpha, double beta, bool cumulative)
    {
        if (x < 0.0 || alpha <= 0.0 || beta <= 0.0)
        {
            return ErrorValue.agsa;
        }
        if (cumulative)
        {
            // x = 0 returns NumberValue.aiug without calling IncompleteGammaP, and for positive x
            // the value is divided by beta before the call.
            if (x <= 0.0)
            {
                return NumberValue.aiug;
            }
            try
            {
                return new NumberValue(SpecialFunctions.IncompleteGammaP(alpha, x / beta));
            }
            catch (Exception)
            {
            }
            return ErrorValue.agsa;
        }
        return new NumberValue(SpecialFunctions.GammaPdf(x, alpha, beta));
    }

    /// <summary>
    /// One-sided 1 - NormalCdf(z) with z = (mean of values[start..end) - mean) / (sigma / sqrt(n)),
    /// n = end - start. Example: sample mean 5, mean 4, sigma 2, n 4 gives z = 1/(2/2) = 1 and
    /// about 0.159.
    /// </summary>
    internal static double ZTestWithSigma(double[] values, int start, int end, double mean, double sigma)
    {
        double z = (DistributionFunctions.Mean(values, start, end, 1) - mean) / (sigma / Math.Sqrt((double)(end - start)));
        return 1.0 - StatisticalFunctions.NormalCdf(z);
    }

    /// <summary>
    /// Same z form as ZTestWithSigma, but the spread comes from SampleVariance(values, 1, end).
    /// </summary>
    internal static double ZTest(double[] values, int start, int end, double mean)
    {
        double sampleMean = DistributionFunctions.Mean(values, start, end, 1);
        double variance = DistributionFunctions.SampleVariance(values, 1, end);
        double z = (sampleMean - mean) / Math.Sqrt(variance / (double)(end - start));
        return 1.0 - StatisticalFunctions.NormalCdf(z);
    }

    /// <summary>
    /// Type 1 uses the paired statistic with n-1 degrees, type 2 the pooled-variance statistic with
    /// n1+n2-2 degrees, and any other type the unequal-variance statistic with Welch-Satterthwaite
    /// degrees; TDistribution then applies the tails. Type 1 pairs entries by index, so the second
    /// array needs at least as many entries as the first.
    /// </summary>
    internal static FormulaValue2 TTest(double[] first, double[] second, int tails, int type)
    {
        double degrees = 0.0;
        double statistic;
        if (type == 1)
        {
            statistic = DistributionFunctions.PairedStatistic(first, second);
            degrees = (double)(first.Length - 1);
        }
        else if (type == 2)
        {
            statistic = DistributionFunctions.WelchStatistic(first, second);
            degrees = (double)(first.Length + second.Length - 2);
        }
        else
        {
            double variance1 = DistributionFunctions.SampleVariance(first, 1, first.Length);
            double variance2 = DistributionFunctions.SampleVariance(second, 1, second.Length);
            double mean1 = DistributionFunctions.Mean(first, 0, first.Length, 1);
            double mean2 = DistributionFunctions.Mean(second, 0, second.Length, 1);
            statistic = DistributionFunctions.UnequsytaFennceStatistic(mean1, mean2, variance1, variance2, first.Length, second.Length);
            degrees = DistributionFunctions.WelchDegreesOfFreedom(variance1, first.Length, variance2, second.Length);
        }
        return DistributionFunctions.TDistribution(statistic, degrees, tails);
    }

    /// <summary>
    /// The mean difference over its standard error, written in sums: with S = sum of d, Q = sum of
    /// d squared, the denominator is n*sqrt((nQ - S*S)/(n*n*(n-1))). Example d = {1,3}: S = 4, Q =
    /// 10, n = 2 gives 2*sqrt(4/4) = 2 and a result of 4/2 = 2.
    /// </summary>
    private static double PairedStatistic(double[] first, double[] second)
    {
        double sum = 0.0;
        double difference = 0.0;
        double sumOfSquares = 0.0;
        for (int i = 0; i < first.Length; i++)
        {
            difference = first[i] - second[i];
            sum += difference;
            sumOfSquares += difference * difference;
        }
        return Math.Abs(sum / ((double)first.Length * Math.Sqrt(((double)first.Length * sumOfSquares - sum * sum) / ((double)first.Length * (double)first.Length * (double)(first.Length - 1)))));
    }

    /// <summary>
    /// Pooled two-sample form (mean1 - mean2) / sqrt(sp^2 (1/n1 + 1/n2)), with sp^2 from
    /// PooledVariance.
    /// </summary>
    internal static double WelchStatistic(double[] first, double[] second)
    {
        double mean1 = DistributionFunctions.Mean(first, 0, first.Length, 1);
        double mean2 = DistributionFunctions.Mean(second, 0, second.Length, 1);
        double pooled = DistributionFunctions.PooledVariance(first, 1, first.Length, second, 1, second.Length);
        return (mean1 - mean2) / Math.Sqrt(pooled * (1.0 / (double)first.Length + 1.0 / (double)second.Length));
    }

    internal static double UnequsytaFennceStatistic(double mean1, double mean2, double variance1, double variance2, int count1, int count2)
    {
        return (mean1 - mean2) / Math.Sqrt(variance1 / (double)count1 + variance2 / (double)count2);
    }

    /// <summary>
    /// (a+b)^2 / (a^2/(n1-1) + b^2/(n2-1)) with a = v1/n1 and b = v2/n2; variances 4 with counts 4
    /// on both sides give a = b = 1 and 4/(2/3) = 6.
    /// </summary>
    private static double WelchDegreesOfFreedom(double variance1, int count1, double variance2, int count2)
    {
        return (variance1 / (double)count1 + variance2 / (double)count2) * (variance1 / (double)count1 + variance2 / (double)count2) / (variance1 / (double)count1 * (variance1 / (double)count1) / (double)(count1 - 1) + variance2 / (double)count2 * (variance2 / (double)count2) / (double)(count2 - 1));
    }

    internal static double PooledVariance(double[] first, int stride1, int count1, double[] second, int stride2, int count2)
    {
        double variance1 = DistributionFunctions.SampleVariance(first, stride1, count1);
        double variance2 = DistributionFunctions.SampleVariance(second, stride2, count2);
        // Weights each variance by count-1: variances 2 and 4 with counts 3 and 5 give (2*2 +
        // 4*4)/6, about 3.33.
        return ((double)(count1 - 1) * variance1 + (double)(count2 - 1) * variance2) / (double)(count1 + count2 - 2);
    }

    private static double Mean(double[] values, int start, int end, int stride)
    {
        double mean = 0.0;
        for (int j = start; j < end; j++)
        {
            // Running mean at indexes start..end-1 read at j*stride, updated as mean += (x -
            // mean)/k so no large sum builds up; {2,4,9} gives 2, 3, then 5.
            mean += (values[j * stride] - mean) / (double)(j - start + 1);
        }
        return mean;
    }

    private static double SampleVariance(double[] values, int stride, int count)
    {
        double mean = DistributionFunctions.Mean(values, 0, count, stride);
        return DistributionFunctions.SampleVarianceWithMean(values, stride, count, mean);
    }

    private static double SampleVarianceWithMean(double[] values, int stride, int count, double mean)
    {
        // Scales the population variance by count/(count-1) to get the sample variance.
        return DistributionFunctions.PopulationVarianceWithMean(values, stride, count, mean) * ((double)count / (double)(count - 1));
    }

    private static double PopulationVarianceWithMean(double[] values, int stride, int count, double mean)
    {
        double variance = 0.0;
        for (int j = 0; j < count; j++)
        {
            double deviation = values[j * stride] - mean;
            // Running mean of squared deviations updated like Mean: {1,3} with mean 2 gives 1,
            // then 1 + (1 - 1)/2 = 1.
            variance += (deviation * deviation - variance) / (double)(j + 1);
        }
        return variance;
    }

    private static double Combinations(double n, double k)
    {
        // Falling product divided by k!, so (5,2) gives 20/2 = 10.
        return DistributionFunctions.AverageDelta(n, k) / DistributionFunctions.AverageDelta(k, k);
    }

    /// <summary>
    /// Multiplies the k factors n, n-1, ..., n-k+1 after flooring both arguments; k = 0 leaves the
    /// product at 1, and n = 5, k = 2 gives 20.
    /// </summary>
    internal static double AverageDelta(double n, double k)
    {
        double product = 1.0;
        n = Math.Floor(n);
        k = Math.Floor(k);
        for (double factor = n; factor > n - k; factor -= 1.0)
        {
            product *= factor;
        }
        return product;
    }
}
