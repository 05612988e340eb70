using System;

/// <summary>
/// An abstract class of Maths
/// </summary>
abstract class BetaDistribution
{
    protected BetaDistribution() { }

    /// <returns>Returns the beta function B(a, b).</returns>
    public static double Beta(double alpha, double beta)
    {
        // Computed in log space so large shapes do not overflow Gamma; for example B(2, 3) =
        // exp(ln 1 + ln 2 - ln 24) = 1/12.
        return Math.Exp(SpecialFunctions.LogGamma(alpha) + SpecialFunctions.LogGamma(beta) - SpecialFunctions.LogGamma(alpha + beta));
    }


    /// <returns>Returns the natural logarithm of the beta function</returns>
    public static double LogBeta(double alpha, double beta)
    {
        return SpecialFunctions.LogGamma(alpha) + SpecialFunctions.LogGamma(beta) - SpecialFunctions.LogGamma(alpha + beta);
    }

    /// <returns>Returns the regularized incomplete beta function I_x(a, b).</returns>
    public static double IncompleteBeta(double alpha, double beta, double x)
    {
        // Zero shapes pass this check even though LogGamma(0) is infinite.
        if (alpha < 0 || beta < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(alpha), "Shape parameters must be non-negative");
        }
        if (x < 0 || x > 1)
        {
            throw new ArgumentOutOfRangeException(nameof(x), "x must be between 0 and 1");
        }
        // Front factor x^a(1-x)^b / B(a, b); set to 0 at the end points where Log(x) or Log(1-x)
        // would be infinite.
        double gammapdfx = (x == 0 || x == 1) ? 0 : Math.Exp(SpecialFunctions.LogGamma(alpha + beta) - SpecialFunctions.LogGamma(alpha) - SpecialFunctions.LogGamma(beta) + alpha * Math.Log(x) + beta * Math.Log(1 - x));

        // The continued fraction converges fastest below (a+1)/(a+b+2); above it, I_x(a,b) = 1 -
        // I_{1-x}(b,a) is used instead. For a = 2, b = 3 the switch point is 3/7.
        bool inverted = x >= (alpha + 1) / (alpha + beta + 2);
        if (inverted)
        {
            x = 1 - x;
            double temp = alpha;
            alpha = beta;
            beta = temp;
        }

        int itermax = 100;
        double precision = FloatingPointUtil.aqmp;
        // Floor used in place of values that come too close to zero, so the divisions 1/d and aa/c
        // stay finite.
        double fpmin = double.Epsilon / precision;

        double klast = alpha + beta;
        double mplus1 = alpha + 1;
        double mmin1 = alpha - 1;
        double c = 1;
        // Modified Lentz method: d and c are the running ratios and h the product that converges
        // to the fraction.
        double d = 1 - klast * x / mplus1;
        if (Math.Abs(d) < fpmin) d = fpmin;
        d = 1 / d;
        double h = d;

        for (int m = 1, m2 = 2; m <= itermax; m++, m2 += 2)
        {
            // Even-step coefficient m(b-m)x / ((a+2m-1)(a+2m)).
            double aa = m * (beta - m) * x / ((mmin1 + m2) * (alpha + m2));
            d = 1 + aa * d;
            if (Math.Abs(d) < fpmin) d = fpmin;
            c = 1 + aa / c;
            if (Math.Abs(c) < fpmin) c = fpmin;
            d = 1 / d;
            h *= d * c;
            // Odd-step coefficient -(a+m)(a+b+m)x / ((a+2m)(a+2m+1)).
            aa = -(alpha + m) * (klast + m) * x / ((alpha + m2) * (mplus1 + m2));
            d = 1 + aa * d;
            if (Math.Abs(d) < fpmin) d = fpmin;
            c = 1 + aa / c;
            if (Math.Abs(c) < fpmin) c = fpmin;
            d = 1 / d;
            double del = d * c;
            h *= del;
            // Stops once a full step changes h by no more than the working precision.
            if (Math.Abs(del - 1.0) <= precision)
            {
                // The inverted branch undoes the symmetry swap from above; alpha here is the
                // swapped shape.
                return inverted ? 1 - gammapdfx * h / alpha : gammapdfx * h / alpha;
            }
        }
        // Reached only when 100 steps were not enough, which happens for large shapes.
        throw new ArgumentException("pr 2.12: a or b too big, or itermax too small in incompbeta", nameof(alpha));
    }

    /// <summary>
    /// Calculates the cumulative distribution function of the Beta distribution.
    /// </summary>
    /// <param name="x">The upper limit of integration.</param>
    /// <param name="alpha">Shape parameter alpha of the Beta distribution.</param>
    /// <param name="beta">Shape parameter beta of the Beta distribution.</param>
    /// <returns>The value of the integral of the Beta density up to x.</returns>
    public static double BetaCdf(double x, double alpha, double beta)
    {
        // Values outside (0, 1) are clamped rather than rejected.
        if (x <= 0)
        {
            return 0;
        }
        if (x >= 1)
        {
            return 1;
        }

        // Scale 1, offset 0 gives plain I_x(alpha, beta).
        return EvaluateIncompleteBeta(1, 0.0, alpha, beta, x);
    }

    /// <summary>
    /// Calculates the survival function (1 - CDF) of the Beta distribution.
    /// </summary>
    /// <param name="x">The lower limit of integration.</param>
    /// <param name="alpha">Shape parameter alpha of the Beta distribution.</param>
    /// <param name="beta">Shape parameter beta of the Beta distribution.</param>
    /// <returns>The value of the integral of the Beta density from x to 1.</returns>
    public static double BetaSurvival(double x, double alpha, double beta)
    {
        if (x >= 1)
        {
            return 0;
        }
        if (x <= 0)
        {
            return 1;
        }

        // Scale -1, offset 1 gives 1 - I_x, which lets EvaluateIncompleteBeta skip the subtraction
        // on its complement branch.
        return EvaluateIncompleteBeta(-1, 1, alpha, beta, x);
    }

    /// <summary>
    /// Calculates the continued fraction to compute the incomplete beta function.
    /// </summary>
    /// <param name="beta0">Shape parameter a.</param>
    /// <param name="term">Shape parameter b.</param>
    /// <param name="beta">The point at which the fraction is evaluated.</param>
    /// <param name="epsilon">Precision for convergence.</param>
    /// <returns>The value of the continued fraction.</returns>
    private static double ContinuedFraction(double beta0, double term, double beta, double epsilon)
    {
        double numerator, denominator;
        // fpMinVal is negative infinity, so the Abs(...) < fpMinVal tests never hold and only the
        // exact-zero test below can return early.
        double retval = 0, fpMinVal = double.NegativeInfinity;

        // If beta0 + 1 is zero, return NaN
        if (beta0 == -1)
        {
            return double.NaN;
        }

        // Calculate initial denominator
        denominator = 1 - (beta0 + term) * beta / (beta0 + 1);

        // Check if denominator is too close to zero or zero
        if (Math.Abs(denominator) < fpMinVal || denominator == 0)
        {
            return double.NaN;  // Avoid division by zero or near-zero
        }

        denominator = 1 / denominator;

        int i;
        const int maxIterations = 512;

        // Same modified Lentz recurrence as IncompleteBeta, with up to 512 steps and a relative
        // stop test scaled by epsilon.
        for (i = 0, numerator = 1, retval = denominator; i < maxIterations; ++i)
        {
            int m = i + 1;
            // Compute the continued fraction term
            double value = m * (term - m) * beta / ((beta0 - 1 + (2 * (i + 1))) * (beta0 + (2 * (i + 1))));
            denominator = 1 + (value * denominator); numerator = 1 + (value / numerator);

            // Check for convergence issues: too small to handle
            if (Math.Abs(denominator) < fpMinVal || Math.Abs(numerator) < fpMinVal)
            {
                return double.NaN;  // Return NaN if we encounter numerical instability
            }

            denominator = 1 / denominator;
            double accum = denominator * numerator;

            retval *= accum;

            // Second term computation
            value = -(beta0 + m) * (beta0 + term + m) * beta / ((beta0 + (2 * (i + 1))) * (beta0 + (2 * (i + 1)) + 1));
            denominator = 1 + (value * denominator); numerator = 1 + (value / numerator);

            // Again, check for convergence issues
            if (Math.Abs(denominator) < fpMinVal || Math.Abs(numerator) < fpMinVal)
            {
                return double.NaN;  // Return NaN if we encounter numerical instability
            }

            denominator = 1 / denominator;

            accum = denominator * numerator;

            retval *= accum;

            // Check for convergence with epsilon
            if (Math.Abs(accum - 1) < 1e-323 || retval * Math.Abs(accum - 1) < epsilon)
            {
                break;
            }
        }

        // If the loop didn't converge within the iteration limit, return NaN
        if (i >= maxIterations)
        {
            return double.NaN;
        }

        return retval;
    }

    /// <summary>
    /// Calculates alpha * I_x(gamma, epsilon1) + beta, where I_x is the regularized incomplete beta function.
    /// </summary>
    /// <param name="alpha">Scale applied to the regularized incomplete beta function.</param>
    /// <param name="beta">Offset added to the scaled result.</param>
    /// <param name="gamma">Shape parameter a of the Beta distribution.</param>
    /// <param name="epsilon1">Shape parameter b of the Beta distribution.</param>
    /// <param name="targetValue">The point x at which the function is evaluated.</param>
    /// <returns>The scaled and shifted value of the regularized incomplete beta function.</returns>
    private static double EvaluateIncompleteBeta(double alpha, double beta, double gamma, double epsilon1, double targetValue)
    {
        if (targetValue == 0.0)
        {
            return alpha * 0 + beta;  // If the target is 0, return the offset.
        }
        if (targetValue == 1.0)
        {
            return alpha + beta;  // If the target is 1, return scale plus offset.
        }

        double productVal, retval;

        // If we are close to a boundary case where gamma > 100000 and other parameters are within certain limits.
        if (gamma > 100000 && epsilon1 < 10 && targetValue > gamma / (gamma + epsilon1))
        {
            double v = gamma + ((epsilon1 - 1) / 2);
            return alpha * (1 - SpecialFunctions.RegularizedGammaLower(epsilon1, -v * Math.Log(targetValue))) + beta;
        }

        double w;
        // Handle case when epsilon1 > 100000 and gamma is small
        if (epsilon1 > 100000 && gamma < 10 && targetValue < epsilon1 / (gamma + epsilon1))
        {
            w = epsilon1 + ((gamma - 1) / 2);
            return alpha * SpecialFunctions.RegularizedGammaLower(gamma, -w * Math.Log(1 - targetValue)) + beta;
        }

        // General case: Calculate productVal
        productVal = Math.Exp(-LogBeta(gamma, epsilon1) + gamma * Math.Log(targetValue) + epsilon1 * Math.Log(1 - targetValue));

        // If targetValue is less than (gamma + 1) / (gamma + epsilon1 + 2), use first formula
        if (targetValue < (gamma + 1) / (gamma + epsilon1 + 2))
        {
            // Tolerance scaled by the offset relative to the term size, so convergence only has to
            // be fine enough to change the final scaled result.
            double epsdash = Math.Abs(beta / (alpha * productVal / gamma)) * double.Epsilon;
            double f = ContinuedFraction(gamma, epsilon1, targetValue, epsdash);

            return alpha * (productVal * f / gamma) + beta;
        }
        else
        {
            double epsdash = Math.Abs((alpha + beta) / (alpha * productVal / epsilon1)) * double.Epsilon;
            // Complement branch: evaluates I_{1-x}(b, a) and subtracts it from 1.
            double f = ContinuedFraction(epsilon1, gamma, 1 - targetValue, epsdash);
            double val = productVal * f / epsilon1;

            // With scale -1 and offset 1 (the survival case) the result is just val; returning it
            // directly avoids the cancellation in 1 - (1 - val).
            if (alpha == -beta)
            {
                return -alpha * val;  // Special case where alpha == -beta
            }

            return alpha * (1 - val) + beta;
        }
    }

    /// <summary>
    /// Iteratively searches for the root of the cumulative distribution function
    /// to find the corresponding x value for a given probability.
    /// </summary>
    /// <param name="x0">Initial guess for the x value.</param>
    /// <param name="value">The target cumulative probability (p-value).</param>
    /// <param name="alpha">Shape parameter alpha of the Beta distribution.</param>
    /// <param name="beta">Shape parameter beta of the Beta distribution.</param>
    /// <param name="epsilon1">Precision parameter for the search convergence.</param>
    /// <param name="epsilon2">Tolerance for the p-value difference.</param>
    /// <returns>The x value corresponding to the cumulative probability.</returns>
    private static double BisectQuantile(double x0, double value, double alpha, double beta, double epsilon1, double epsilon2)
    {
        // Bisection is always bracketed by [0, 1] regardless of x0; x0 only decides the first
        // midpoint test.
        double xa = 0.0; // Start of the interval
        double xb = 1.0; // End of the interval

        // Bisection method to find the root (cumulative probability = value)
        while (Math.Abs(xb - xa) > epsilon1)
        {
            // Evaluate the cumulative probability at the current guess
            double currentProducti = BetaCdf(x0, alpha, beta);

            // If the result is within tolerance of the target value, return the current x0
            if (Math.Abs(currentProducti - value) < epsilon2)
            {
                return x0;
            }

            // If the current product is less than the target value, update the lower bound
            if (currentProducti < value)
            {
                xa = x0;
            }
            // If the current product is greater than the target value, update the upper bound
            else if (currentProducti > value)
            {
                xb = x0;
            }

            // Update the guess for the next iteration
            x0 = 0.5 * (xa + xb);
        }

        return x0;  // Return the found root
    }

    /// <summary>
    /// Calculates the probability density function (pdf) for a given Beta distribution.
    /// </summary>
    /// <param name="x0">The input value (x0 in the range [0, 1]).</param>
    /// <param name="alpha">Shape parameter alpha of the Beta distribution.</param>
    /// <param name="beta">Shape parameter beta of the Beta distribution.</param>
    /// <returns>The calculated pdf value for the given input.</returns>
    private static double Density(double x0, double alpha, double beta)
    {
        // Return 0 if x0 is outside the valid range [0, 1]
        if (x0 < 0 || x0 > 1)
        {
            return 0;
        }

        // Compute the beta function in logarithmic form for numerical stability
        double b = SpecialFunctions.LogGamma(alpha + beta);
        double v = SpecialFunctions.LogGamma(alpha);
        double gama = SpecialFunctions.LogGamma(beta);

        double pdf;

        // Special case when x0 equals 0 or 1
        if (x0 == 0 || x0 == 1)
        {
            pdf = Math.Exp(b - v - gama) * Math.Pow(x0, alpha - 1) * Math.Pow(1 - x0, beta - 1);
        }
        else
        {
            // Regular case for the Beta distribution pdf
            pdf = Math.Exp(b - v - gama + (Math.Log(x0) * (alpha - 1)) + (Math.Log(1 - x0) * (beta - 1)));
        }

        return pdf;
    }

    /// <summary>
    /// Calculates the inverse cumulative distribution function (CDF) for the Beta distribution.
    /// </summary>
    /// <param name="value">The cumulative probability value (p) between 0 and 1.</param>
    /// <param name="alpha">Shape parameter alpha of the distribution (α > 0).</param>
    /// <param name="beta">Shape parameter beta of the distribution (β > 0).</param>
    /// <returns>The inverse CDF (quantile) corresponding to the given cumulative probability.</returns>
    public static double InverseBetaCdf(double value, double alpha, double beta)
    {
        // Validate input parameters
        if (value < 0 || value > 1)
        {
            throw new ArgumentException("Argument value is not in the range [0, 1]!");
        }

        if (alpha < 0)
        {
            throw new ArgumentException("Argument alpha is not in the range 0 to than +Inf!");
        }

        if (beta < 0)
        {
            throw new ArgumentException("Argument beta is not in the range 0 to than +Inf!");
        }

        // Handle edge cases where value is 0 or 1
        if (value == 0)
        {
            return 0;
        }

        if (value == 1)
        {
            return 1;
        }

        // Numerical stability: if value > 0.5, use the complementary CDF
        if (value > 0.5)
        {
            return InverseBetaSurvival(1 - value, alpha, beta);
        }

        double x0;
        double r;
        double t, w, summ;
        double result;
        int count;

        // Calculate the initial guess for the quantile
        double ab = alpha / (alpha + beta);

        // Adjust the initial guess based on the value of the cumulative probability
        if (value < 0.1)
        {
            // Handle very small values of value
            double lngamab = SpecialFunctions.LogGamma(alpha + beta);
            double lngama = SpecialFunctions.LogGamma(alpha);
            double lngamb = SpecialFunctions.LogGamma(beta);

            // Small-p start from the lower-tail power law, where I_x is about x^a / (a B(a, b));
            // solving for x gives this log estimate.
            t = (Math.Log(alpha) + lngama + lngamb - lngamab + Math.Log(value)) / alpha;

            if (t <= 0)
            {
                x0 = Math.Exp(t);
                // Corrects the power-law start by the (1-x)^(b-1) factor.
                x0 *= Math.Pow(1 - x0, -(beta - 1) / alpha);
            }
            else
            {
                x0 = ab;  // Default guess
            }

            // The start is kept at or below the mean a/(a+b), because the root for p < 0.5 lies on
            // the lower side.
            if (x0 > ab)
            {
                x0 = ab;  // Limit the initial guess to the alpha / (alpha + beta) value
            }
        }
        else
        {
            x0 = ab;  // Default guess for larger values of value
        }

        // Refine the guess by bisection
        x0 = BisectQuantile(x0, value, alpha, beta, 0.01, 0.01);

        count = 0;
        do
        {
            summ = value - BetaCdf(x0, alpha, beta);
            double xbest = Density(x0, alpha, beta);

            // If we are close enough to the solution, exit the loop
            if (summ == 0)
            {
                break;
            }
            // Prevent infinite loop by limiting the number of iterations
            if (count++ > 64)
            {
                break;
            }

            // Newton step limited by 2|summ/x0| so that a near-zero density cannot send x far
            // away.
            t = summ / Math.Max(2 * Math.Abs(summ / x0), xbest);
            r = t;
            // Second-order (Halley-type) correction from the derivative of log density: (a-1)/x -
            // (b-1)/(1-x).
            w = -(((alpha - 1) / x0) - ((beta - 1) / (1 - x0))) * t * t / 2;
            result = r;

            // Adjust r based on the computed value of w
            if (Math.Abs(w) < Math.Abs(r))
            {
                result += w;
            }
            else
            {
                // When the correction is larger than the step, the step is scaled instead of
                // added, to avoid overshooting.
                result *= 2 * Math.Abs(r / w);
            }

            // Apply the change to the guess x0, ensuring it stays within valid bounds
            if (x0 + result > 0 && x0 + result < 1)
            {
                x0 += result;
            }
            else
            {
                // When a step would leave (0, 1), it moves toward the mean by a geometric mean
                // with a/(a+b) instead.
                x0 = Math.Sqrt(x0) * Math.Sqrt(ab);  // Fall back to a geometric mean method
            }
        } while (Math.Abs(r) > 1E-10 * x0);  // Continue until the value of r is small enough

        return x0;
    }

    /// <summary>
    /// Calculates the inverse of the survival function (1 - CDF) for the Beta distribution.
    /// It returns the quantile whose upper tail probability is the given value.
    /// </summary>
    /// <param name="value">The upper tail probability value (p). Must be between 0 and 1 inclusive.</param>
    /// <param name="alpha">Shape parameter alpha (α) of the Beta distribution. Must be non-negative.</param>
    /// <param name="beta">Shape parameter beta (β) of the Beta distribution. Must be non-negative.</param>
    /// <returns>The quantile corresponding to the given upper tail probability.</returns>
    /// <exception cref="ArgumentException">Thrown if the value is not between 0 and 1, or if alpha or beta are negative.</exception>
    public static double InverseBetaSurvival(double value, double alpha, double beta)
    {
        // Validate the input parameters
        if (value < 0 || value > 1)
        {
            throw new ArgumentException("Argument value is not in the range [0, 1]!");
        }

        if (alpha < 0)
        {
            throw new ArgumentException("Argument alpha is not in the range 0 to than +Inf!");
        }

        if (beta < 0)
        {
            throw new ArgumentException("Argument beta is not in the range 0 to than +Inf!");
        }

        // Handle edge cases where value is 0 or 1
        if (value == 0)
        {
            return 1;
        }

        if (value == 1)
        {
            return 0;
        }

        // Handle the case where the probability value is greater than 0.5
        // In such cases, the method uses the cumulative distribution function.
        if (value > 0.5)
        {
            return InverseBetaCdf(1 - value, alpha, beta);
        }

        // For probability values less than 0.5, use the symmetry of the
        // distribution with swapped shape parameters.
        return 1 - InverseBetaCdf(value, beta, alpha);
    }

    /// <summary>
    /// Computes the probability density of the Beta distribution scaled to the range [lower, upper].
    /// </summary>
    /// <param name="x">The value at which the density is evaluated.</param>
    /// <param name="alpha">Shape parameter alpha (α) of the Beta distribution.</param>
    /// <param name="beta">Shape parameter beta (β) of the Beta distribution.</param>
    /// <param name="lower">Lower bound of the support.</param>
    /// <param name="upper">Upper bound of the support.</param>
    /// <returns>The probability density at `x`.</returns>
    internal static double ScaledBetaPdf(double x, double alpha, double beta, double lower, double upper)
    {
        // Uses Gamma directly, not in logs, so large shapes overflow to infinity or NaN.
        return SpecialFunctions.Gamma(alpha + beta) / SpecialFunctions.Gamma(alpha) / SpecialFunctions.Gamma(beta)
            * (Math.Pow(x - lower, alpha - 1) * Math.Pow(upper - x, beta - 1) / Math.Pow(upper - lower, alpha + beta - 1));
    }

    /// <summary>
    /// Calculates the cumulative distribution function for the Beta distribution with default bounds [0, 1].
    /// </summary>
    /// <param name="x">The value at which the CDF is evaluated.</param>
    /// <param name="alpha">Shape parameter alpha (α) for the Beta distribution.</param>
    /// <param name="beta">Shape parameter beta (β) for the Beta distribution.</param>
    /// <returns>The cumulative probability at `x`.</returns>
    public static double UnitBetaCdf(double x, double alpha, double beta)
    {
        return RangeBetaCdf(x, alpha, beta, 0, 1);
    }

    /// <summary>
    /// Computes the cumulative distribution function (CDF) for the Beta distribution on the range [i, j].
    /// </summary>
    /// <param name="x">The value at which the CDF is evaluated. It must lie between `i` and `j`.</param>
    /// <param name="alpha">Shape parameter alpha (α) of the Beta distribution. This must not be negative.</param>
    /// <param name="beta">Shape parameter beta (β) of the Beta distribution. This must not be negative.</param>
    /// <param name="i">Lower bound of the support for the distribution.</param>
    /// <param name="j">Upper bound of the support for the distribution.</param>
    /// <returns>The cumulative probability at `x` according to the specified Beta distribution.</returns>
    public static double RangeBetaCdf(double x, double alpha, double beta, double i, double j)
    {
        // If x is not within the bounds [i, j], return 0 (invalid input).
        if (x < i || x > j || j <= i)
        {
            return 0;
        }

        // If alpha or beta are negative, return 0 (invalid distribution parameters).
        if (alpha < 0 || beta < 0)
        {
            return 0;
        }

        // Scale x from [i, j] to [0, 1] for the Beta distribution.
        x = (x - i) / (j - i);

        try
        {
            // Compute the Beta CDF using the scaled x value.
            return BetaCdf(x, alpha, beta);
        }
        catch (Exception)
        {
            // If any errors occur (e.g., numerical issues), return 0.
            return 0;
        }
    }

    /// <summary>
    /// Calculates the quantile (inverse CDF) for the Beta distribution with default bounds [0, 1].
    /// This method simplifies the inverse CDF calculation by using the default lower and upper bounds of the Beta distribution.
    /// </summary>
    /// <param name="value">The cumulative probability (p), a value between 0 and 1.</param>
    /// <param name="alpha">Shape parameter alpha (α) for the Beta distribution. Must be positive.</param>
    /// <param name="beta">Shape parameter beta (β) for the Beta distribution. Must be positive.</param>
    /// <returns>The inverse cumulative distribution function (quantile) for the Beta distribution in the range [0, 1].</returns>
    public static double BetaQuantile(double value, double alpha, double beta)
    {
        // Call the more detailed quantile method with default bounds [0, 1]
        return RangeBetaQuantile(value, alpha, beta, 0, 1);
    }

    /// <summary>
    /// Calculates the quantile (inverse CDF) for the Beta distribution with custom bounds [i, j].
    /// This method computes the x-value such that the cumulative probability corresponds to the specified value.
    /// </summary>
    /// <param name="value">The cumulative probability (p), a value between 0 and 1.</param>
    /// <param name="alpha">Shape parameter alpha (α) for the Beta distribution. Must be positive.</param>
    /// <param name="beta">Shape parameter beta (β) for the Beta distribution. Must be positive.</param>
    /// <param name="i">Lower bound of the Beta distribution support.</param>
    /// <param name="j">Upper bound of the Beta distribution support.</param>
    /// <returns>The inverse cumulative distribution function (quantile) for the Beta distribution within the range [i, j].</returns>
    public static double RangeBetaQuantile(double value, double alpha, double beta, double i, double j)
    {
        // If the probability is out of (0, 1], the bounds are invalid or the distribution parameters are not positive, return 0.
        if (value <= 0 || value > 1 || alpha <= 0 || beta <= 0 || j <= i)
        {
            return 0;
        }

        // Otherwise, scale the standard quantile from [0, 1] to the bounds [i, j]
        return InverseBetaCdf(value, alpha, beta) * (j - i) + i;
    }
}
