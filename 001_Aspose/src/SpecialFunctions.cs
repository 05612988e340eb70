/*
 * Computes the log-gamma and gamma functions and builds gamma-distribution routines on them:
 * densities, the regularized lower incomplete gamma, and Newton-type inverses for the lower and
 * upper tails. LogGamma underlies every other routine. IncompleteGammaP chooses a power series or
 * a continued fraction by comparing the argument with shape + 1, and scales either one by a shared
 * prefactor. The quantile solvers work at unit scale, call GammaLowerScaled and GammaDensity on
 * every pass, and multiply by scale only at the end. Several wrappers turn bad arguments or caught
 * exceptions into NaN or 0.0 instead of throwing.
 */
using System;

internal abstract class SpecialFunctions
{
    protected SpecialFunctions()
    {
    }

    /// <summary>
    /// Returns ln Γ(value) for positive value. The return adds (x + 0.5)·ln(x + 5.5) − (x + 5.5),
    /// carried negated in tmp, to the log of a series. Because y is incremented before each
    /// division, the six coefficients are divided by x + 1 through x + 6. Worked for value = 1: tmp
    /// = 6.5 − 1.5·ln 6.5 ≈ 3.6923, series ≈ 16.0123, and ln(2.5066282746310007·16.0123) ≈ 3.6923.
    /// The result is therefore ≈ 0 = ln Γ(1). Gamma reflects non-positive input before calling
    /// this.
    /// </summary>
    public static double LogGamma(double value)
    {
        double[] coefficients = new double[] {
            76.18009172947146,
            -86.50532032941678,
            24.01409824083091,
            -1.231739572450155,
            0.001208650973866179,
            -5.395239384953E-06
         };
        double tmp, x, series, y;
        int j;
        y = x = value;
        tmp = x + 5.5;
        tmp -= (x + 0.5) * System.Math.Log(tmp);
        series = 1.000000000190015;
        for (j = 0; j <= 5; j++)
        {
            series += coefficients[j] / (y += 1.0);
        }
        return -tmp + System.Math.Log(2.5066282746310007 * series / x);
    }

    /// <summary>
    /// Positive arguments use exp(LogGamma). Others use the reflection Γ(x) = π / (sin(π(1 −
    /// x))·Γ(1 − x)), which needs LogGamma only at the positive point 1 − x. Example: value = −0.5
    /// gives reflected = 1.5, sine = −1 and Γ(1.5) ≈ 0.8862, so the result is ≈ −3.5449.
    /// </summary>
    public static double Gamma(double value)
    {
        if (value > 0.0)
        {
            return System.Math.Exp(LogGamma(value));
        }
        double reflected = 1 - value;
        double sine = System.Math.Sin(System.Math.PI * reflected);
        // At zero and the negative integers the sine vanishes, because those points are poles. NaN
        // is returned when aqmt(0.0, sine) holds, instead of dividing by the sine.
        if (FloatingPointUtil.aqmt(0.0, sine))
        {
            return double.NaN;
        }
        return System.Math.PI / (sine * System.Math.Exp(LogGamma(reflected)));
    }

    /// <summary>
    /// Computes P(shape, value). It uses a power series when value &lt; shape + 1 and a continued
    /// fraction with modified Lentz updates of c and d otherwise. Both results are scaled by
    /// exp(−value + shape·ln value − ln Γ(shape)). Negative arguments throw. Each loop returns on
    /// convergence or on its last permitted pass, so neither runs more than maxIterations passes.
    /// </summary>
    public static double RegularizedGammaP(double shape, double value)
    {
        int maxIterations = 1000;
        double epsilon = FloatingPointUtil.aqmp;
        // tiny is a floor that replaces near-zero c and d, so the continued fraction never divides
        // by zero.
        double tiny = double.Epsilon / epsilon;
        double sum, delta, b, c, d;
        int n;
        if (shape < 0.0 || value < 0.0)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301443727) + shape.ToString() + StringTable.xjd(-301352415) + value.ToString());
        }
        double logGamma = LogGamma(shape);
        double ap, h;
        int k;
        if (value < shape + 1.0)
        {
            // Only value == 0 reaches this, since negatives threw above, and P(shape, 0) is 0.
            if (value <= 0.0)
            {
                return 0.0;
            }
            ap = shape;
            // Term n is value^n / (shape·(shape+1)…(shape+n)), and delta advances it by one factor
            // value / ap per pass. Example: shape = 1 and value = 0.5 give terms 1, 0.25, 0.0417…,
            // which sum to ≈ 1.2974. Times exp(−0.5 + ln 0.5) ≈ 0.3033 this gives ≈ 0.3935 = 1 −
            // e^−0.5.
            sum = delta = 1.0 / shape;
            for (k = 0; k < maxIterations; k++)
            {
                ap += 1.0;
                delta *= value / ap;
                sum += delta;
                if (System.Math.Abs(delta) < System.Math.Abs(sum) * epsilon || k == maxIterations - 1)
                {
                    return sum * System.Math.Exp(-value + shape * System.Math.Log(value) - logGamma);
                }
            }
        }
        else
        {
            b = value + 1.0 - shape;
            c = 1.0 / tiny;
            d = 1.0 / b;
            h = d;
            for (n = 1; n <= maxIterations; n++)
            {
                double an = -n * (n - shape);
                b += 2.0;
                d = an * d + b;
                if (System.Math.Abs(d) < tiny)
                {
                    d = tiny;
                }
                c = b + an / c;
                if (System.Math.Abs(c) < tiny)
                {
                    c = tiny;
                }
                d = 1.0 / d;
                // h accumulates the product of the d·c ratios and stops once a ratio lies within
                // epsilon of 1.
                double step = d * c;
                h *= step;
                if (System.Math.Abs(step - 1.0) <= epsilon || n == maxIterations - 1)
                {
                    // The fraction yields the upper tail Q, so the scaled h is subtracted from 1
                    // to give P.
                    return 1.0 - System.Math.Exp(-value + shape * System.Math.Log(value) - logGamma) * h;
                }
            }
        }
        throw new System.ArgumentException(StringTable.xjd(-301443752));
    }

    /// <summary>
    /// Gamma density computed in log space as exp((shape − 1)·ln(value/scale) − value/scale − ln
    /// Γ(shape)) / scale. Shape 1 is the exponential density and skips LogGamma. At value == 0 only
    /// shape 1 is nonzero (1 / scale); every other shape returns 0, as do negative values.
    /// </summary>
    internal static double GammaDensity(double value, double shape, double scale)
    {
        if (value < 0.0)
        {
            return 0.0;
        }
        if (value == 0.0)
        {
            if (shape == 1.0)
            {
                return 1.0 / scale;
            }
            return 0.0;
        }
        if (shape == 1.0)
        {
            return System.Math.Exp(-value / scale) / scale;
        }
        double logGamma = LogGamma(shape);
        return System.Math.Exp((shape - 1.0) * System.Math.Log(value / scale) - value / scale - logGamma) / scale;
    }

    /// <summary>
    /// Inverts the lower-tail CDF: it finds x with GammaLowerScaled(x, shape, 1) = probability by
    /// guarded Newton steps, then multiplies by scale. Probability 1 is lowered by 1E-06 so the
    /// target stays finite, and probability 0 maps straight to 0.
    /// </summary>
    public static double GammaQuantile(double probability, double shape, double scale)
    {
        if (probability == 1.0)
        {
            probability -= 1E-06;
        }
        else if (probability == 0.0)
        {
            return 0.0;
        }
        double estimate;
        // Starting guesses: a small-x power form for low probabilities, a log-of-tail form for
        // high ones, and otherwise the normal approximation with mean shape and standard deviation
        // √shape.
        if (probability < 0.05)
        {
            estimate = System.Math.Exp((LogGamma(shape) + System.Math.Log(probability)) / shape);
        }
        else if (probability > 0.95)
        {
            estimate = -System.Math.Log(1 - probability, System.Math.E) + LogGamma(shape);
        }
        else
        {
            double normal = NormalDistribution.NormalQuantile(probability);
            // When the normal guess would fall below shape / 2, the search starts at shape
            // instead. Example with shape = 4: z = −1.5 is below −1, so the guess is 4, while z =
            // −0.5 gives 2·(−0.5) + 4 = 3.
            estimate = normal < -0.5 * System.Math.Sqrt(shape) ? shape : System.Math.Sqrt(shape) * normal + shape;
        }
        int iterations = 0;
        double density, newtonStep, step, residual, rawStep;
        do
        {
            residual = probability - GammaLowerScaled(estimate, shape, 1.0);
            density = GammaDensity(estimate, shape, 1.0);
            if (residual == 0.0)
            {
                break;
            }
            // iterations is compared before it is incremented, so at most 65 steps are applied
            // before giving up.
            if (iterations++ > 64)
            {
                break;
            }

            // Dividing by the larger of the density and 2·|residual / estimate| caps the step at
            // estimate / 2 in size. This guards against a near-zero density in the tails.
            rawStep = residual / System.Math.Max(2.0 * System.Math.Abs(residual / estimate), density);
            newtonStep = rawStep;
            double correction;
            // This second-order term comes from the log-density slope (shape − 1)/x − 1. It is
            // added only while it stays under half the Newton step, so it refines the step but
            // never dominates it.
            correction = -((shape - 1.0) / estimate - 1.0) * rawStep * rawStep / 4.0;
            step = newtonStep;
            if (System.Math.Abs(correction) < 0.5 * System.Math.Abs(newtonStep))
            {
                step += correction;
            }

            // A step that would make x non-positive is replaced by halving x, which keeps the
            // estimate inside the density's domain.
            if (estimate + step > 0.0)
            {
                estimate += step;
            }
            else
            {
                estimate /= 2.0;
            }
        }
        while (System.Math.Abs(newtonStep) > 1E-10 * estimate);
        // The loop stops once the Newton step falls below 1E-10 relative to x. A residual still
        // above 1E-10·probability, for example after the pass limit, is only logged, and the last
        // estimate is returned.
        if (System.Math.Abs(residual) > 1E-10 * probability)
        {
            ExceptionFormatter.LogMessage(StringTable.xjd(-301225306));
        }
        return scale * estimate;
    }

    /// <summary>
    /// Mirror of GammaQuantile for the upper tail: it solves 1 − GammaLowerScaled(x, shape, 1) =
    /// probability. Probability 1 maps to 0, and probability 0 maps to 20000, which is returned
    /// without multiplying by scale. The low and high starting guesses are swapped relative to the
    /// lower-tail solver.
    /// </summary>
    public static double GammaUpperQuantile(double probability, double shape, double scale)
    {
        if (probability == 1.0)
        {
            return 0.0;
        }
        if (probability == 0.0)
        {
            return 20000.0;
        }
        double estimate;
        if (probability < 0.05)
        {
            estimate = -System.Math.Log(probability) + LogGamma(shape);
        }
        else if (probability > 0.95)
        {
            estimate = System.Math.Exp((LogGamma(shape) + System.Math.Log(1 - probability)) / shape);
        }
        else
        {
            double normal = NormalDistribution.ComplementQuantile(probability);
            estimate = normal < -0.5 * System.Math.Sqrt(shape) ? shape : System.Math.Sqrt(shape) * normal + shape;
        }
        int iterations = 0;
        double density, newtonStep, step, residual;
        do
        {
            residual = probability - (1.0 - GammaLowerScaled(estimate, shape, 1.0));
            density = GammaDensity(estimate, shape, 1.0);
            if (residual == 0.0)
            {
                break;
            }
            // Here the limit is 33 applied steps.
            if (iterations++ > 32)
            {
                break;
            }
            // The upper tail falls as x grows, so the step is negated: residual > 0 means the tail
            // at x is too small and x must move down. The same estimate / 2 cap applies.
            newtonStep = -residual / System.Math.Max(2.0 * System.Math.Abs(residual / estimate), density);
            double correction;
            correction = -((shape - 1.0) / estimate - 1.0) * newtonStep * newtonStep / 4.0;
            step = newtonStep;
            if (System.Math.Abs(correction) < 0.5 * System.Math.Abs(newtonStep))
            {
                step += correction;
            }
            if (estimate + step > 0.0)
            {
                estimate += step;
            }
            else
            {
                estimate /= 2.0;
            }
        }
        while (System.Math.Abs(newtonStep) > 1E-10 * estimate);
        return scale * estimate;
    }

    /// <summary>
    /// Density like GammaDensity, but it chooses between direct and log-space arithmetic to avoid
    /// overflow. Value ≤ 0 and any exception give 0.0. Example: value = 2, shape = 2, scale = 1
    /// gives scaled = 2, and ln 2 is far below ln(MaxValue). The direct form then gives 2·e^−2 /
    /// Γ(2) ≈ 0.2707.
    /// </summary>
    internal static double GammaPdf(double value, double shape, double scale)
    {
        if (value <= 0.0)
        {
            return 0.0;
        }
        double maxShape = 171.624376956302;
        double scaled;
        try
        {
            scaled = value / scale;
            if (scaled > 1.0)
            {
                double logMax = System.Math.Log(System.Double.MaxValue);
                // Pow(scaled, shape − 1) is used only while its logarithm stays below
                // ln(Double.MaxValue) and shape < maxShape. Otherwise the whole expression,
                // including ln(scale) and ln Γ(shape), is combined in one exponent.
                if (System.Math.Log(scaled) * (shape - 1.0) < logMax && shape < maxShape)
                {
                    return System.Math.Pow(scaled, shape - 1.0) * System.Math.Exp(-scaled) / scale / Gamma(shape);
                }
                else
                {
                    return System.Math.Exp((shape - 1.0) * System.Math.Log(scaled) - scaled - System.Math.Log(scale) - LogGamma(shape));
                }
            }
            // For scaled ≤ 1 only the divisor switches: Gamma(shape) below maxShape, and
            // exp(LogGamma(shape)) at or above it.
            if (shape < maxShape)
            {
                return System.Math.Pow(scaled, shape - 1.0) * System.Math.Exp(-scaled) / scale / Gamma(shape);
            }
            else
            {
                return System.Math.Pow(scaled, shape - 1.0) * System.Math.Exp(-scaled) / scale / System.Math.Exp(LogGamma(shape));
            }
        }
        catch (System.Exception)
        {
            return 0.0;
        }
    }

    /// <summary>
    /// Unit-scale P(shape, value). The arguments come in (value, shape) order, the reverse of
    /// IncompleteGammaP. Non-positive value and any exception give 0.0.
    /// </summary>
    public static double RegularizedGammaLower(double value, double shape)
    {
        if (value <= 0.0)
        {
            return 0.0;
        }
        try
        {
            return IncompleteGammaP(shape, value / 1.0);
        }
        catch (System.Exception)
        {
            return 0.0;
        }
    }

    /// <summary>
    /// Same as RegularizedGammaLower but divides value by scale first; the quantile solvers call it
    /// with scale 1.
    /// </summary>
    public static double GammaLowerScaled(double value, double shape, double scale)
    {
        if (value <= 0.0)
        {
            return 0.0;
        }
        try
        {
            return IncompleteGammaP(shape, value / scale);
        }
        catch (System.Exception)
        {
            return 0.0;
        }
    }

    /// <summary>
    /// Evaluates the upper-tail continued fraction by three-term recurrences. aNext and bNext are
    /// built from the previous two numerators and denominators, and result is their ratio.
    /// IncompleteGammaP multiplies this ratio by its prefactor to get Q. Example: shape = 1, value
    /// = 3 gives a first ratio of (3 + 1)/(3·(3 + 2 − 1)) = 1/3, already exact because Q(1, 3) =
    /// e^−3 = 3e^−3·1/3.
    /// </summary>
    private static double UpperGammaContinuedFraction(double shape, double value)
    {
        double aCurrent, bCurrent;
        double tiny = 2.220446049250313E-16;
        double coefficient, n, aNext, aPrevious, bNext, bPrevious, result, term, factor;
        bool converged;
        double huge = 1.0 / tiny;
        n = 0.0;
        term = 0.0;
        factor = 1.0 - shape;
        coefficient = value + 2.0 - shape;
        aNext = 0.0;
        aCurrent = value + 1.0;
        aPrevious = 1.0;
        bNext = 1.0;
        bCurrent = coefficient * value;
        bPrevious = value;
        result = aCurrent / bCurrent;
        converged = false;
        double ratio = 0;
        do
        {
            n += 1.0;
            factor += 1.0;
            term = factor * n;
            coefficient += 2.0;
            aNext = aCurrent * coefficient - aPrevious * term;
            bNext = bCurrent * coefficient - bPrevious * term;
            // A zero denominator skips the update, keeping the previous ratio and convergence
            // flag.
            if (bNext != 0.0)
            {
                ratio = aNext / bNext;
                // Convergence is declared only when two successive ratios are exactly equal.
                converged = System.Math.Abs((result - ratio) / ratio) <= 0.0;
                result = ratio;
            }
            aPrevious = aCurrent;
            aCurrent = aNext;
            bPrevious = bCurrent;
            bCurrent = bNext;
            // Once the numerator passes huge, all four stored terms are multiplied by tiny. Their
            // ratios are unchanged, but the recurrence stays in range.
            if (System.Math.Abs(aNext) > huge)
            {
                aPrevious *= tiny;
                aCurrent *= tiny;
                bPrevious *= tiny;
                bCurrent *= tiny;
            }
        }
        while (!converged && n < 10000.0);
        // Without convergence within 10000 terms this returns 0.0, which makes IncompleteGammaP
        // return 1.
        if (!converged)
        {
            return 0.0;
        }
        return result;
    }

    /// <summary>
    /// Sums value^n / (shape·(shape+1)…(shape+n)) until a term falls below 2.220446049250313E-16 of
    /// the sum. Once count exceeds 10000, 0.0 is returned instead.
    /// </summary>
    private static double GammaSeries(double shape, double value)
    {
        double ap = shape;
        double delta = 1.0 / shape;
        double sum = delta;
        int count = 1;
        do
        {
            ap += 1.0;
            delta = delta * value / ap;
            sum += delta;
            count++;
        }
        while (delta / sum > 2.220446049250313E-16 && count <= 10000);
        if (count > 10000)
        {
            return 0.0;
        }
        return sum;
    }

    /// <summary>
    /// prefix is value^shape·e^−value / Γ(shape), formed through logarithms. Above shape + 1 the
    /// continued fraction gives the upper tail, and the result is 1 minus the scaled fraction.
    /// Otherwise the scaled series gives P directly. Example: shape = 1, value = 0.5 takes the
    /// series and gives ≈ 0.3935.
    /// </summary>
    internal static double IncompleteGammaP(double shape, double value)
    {
        double prefix;
        prefix = System.Math.Exp(shape * System.Math.Log(value) - value - LogGamma(shape));
        if (value > shape + 1.0)
        {
            return 1.0 - prefix * UpperGammaContinuedFraction(shape, value);
        }
        return prefix * GammaSeries(shape, value);
    }

    /// <summary>
    /// Returns the density when cumulative is false and P(shape, value/scale) otherwise.
    /// Non-positive value, shape or scale give NaN, as does an exception in the CDF.
    /// </summary>
    public static double GammaCumulative(double value, double shape, double scale, bool cumulative)
    {
        if (value <= 0.0 || shape <= 0.0 || scale <= 0.0)
        {
            return double.NaN;
        }
        if (!cumulative)
        {
            return GammaPdf(value, shape, scale);
        }
        try
        {
            return IncompleteGammaP(shape, value / scale);
        }
        catch (System.Exception)
        {
            return double.NaN;
        }
    }

    /// <summary>
    /// Checks that probability is in [0, 1] and that shape and scale are positive, returning NaN
    /// otherwise. It then returns GammaQuantile, the x whose lower-tail probability equals
    /// probability. An exception gives 0.0.
    /// </summary>
    public static double GammaCdf(double probability, double shape, double scale)
    {
        if (probability < 0.0 || probability > 1.0 || shape <= 0.0 || scale <= 0.0)
        {
            return double.NaN;
        }
        try
        {
            return GammaQuantile(probability, shape, scale);
        }
        catch (System.Exception)
        {
            return 0.0;
        }
    }
}
