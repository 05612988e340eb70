using System;

/// <summary>
/// Numeric helpers for formula evaluation: integer powers and divisors, factorials and binomials,
/// harmonic numbers, sinc, and erf with its inverse.
/// </summary>
internal sealed class SpecialFunctions3
{
    public SpecialFunctions3()
    {
    }

    /// <summary>
    /// Allocated on first use with 64 slots for n = 0 to 63. A slot holding 0.0 has not been
    /// computed yet.
    /// </summary>
    private static double[] logFactorialCache;

    // For Factorial
    private static double[] FactorialTable = new double[32]
    {
        1.0, 1.0, 2.0, 6.0, 24.0, 120.0, 720.0, 5040.0, 40320.0, 362880.0, 3.6288E+06, 3.99168E+07,
        4.790016E+08, 6.2270208E+09, 8.71782912E+10, 1.307674368E+12, 2.0922789888E+13, 3.55687428096E+14,
        6.402373705728E+15, 1.21645100408832E+17, 2.43290200817664E+18, 5.109094217170944E+19,
        1.1240007277776077E+21, 2.585201673888498E+22, 6.204484017332394E+23, 1.5511210043330986E+25,
        4.0329146112660565E+26, 1.0888869450418352E+28, 3.0488834461171387E+29, 8.841761993739702E+30,
        2.6525285981219107E+32, 8.222838654177922E+33
    };

    // For inverse normal standard
    private static double[] CentralNumerator = new double[6]
    {
        -39.69683028665376, 220.9460984245205, -275.9285104469687, 138.357751867269, -30.66479806614716,
        2.506628277459239
    };

    /// <summary>
    /// Coefficients for the central branch of InverseErf. It is used while p = (x + 1) / 2 lies
    /// between 0.02425 and 0.97575.
    /// </summary>
    private static double[] CentralDenominator = new double[5]
    {
        -54.47609879822406, 161.5858368580409, -155.6989798598866, 66.80131188771972, -13.28068155288572
    };

    /// <summary>
    /// Coefficients for the tail branches of InverseErf. Both tails share them, and the upper tail
    /// negates the result.
    /// </summary>
    private static double[] TailNumerator = new double[6]
    {
        -0.007784894002430293, -0.3223964580411365, -2.400758277161838, -2.549732539343734, 4.374664141464968,
        2.938163982698783
    };

    private static double[] TailDenominator = new double[4]
    {
        0.007784695709041462, 0.3224671290700398, 2.445134137142996, 3.754408661907416
    };

    /// <summary>Euler-Mascheroni constant.</summary>
    private static readonly double EulerMascheroni = 0.5772156649015329;

    /// <summary>
    /// Number of precomputed harmonic numbers.
    /// </summary>
    private static readonly int HarmonicTableSize = 32;

    /// <summary>
    /// Entry n is H(n) = 1 + 1/2 + ... + 1/n, with H(0) = 0. For example, entry 3 is 1 + 0.5 +
    /// 0.3333 = 1.8333. The length must equal HarmonicTableSize.
    /// </summary>
    private static readonly double[] HarmonicTable = new double[32]
    {
        0.0, 1.0, 1.5, 1.8333333333333333, 2.0833333333333335, 2.283333333333333, 2.45, 2.592857142857143,
        2.717857142857143, 2.828968253968254, 2.9289682539682538, 3.019877344877345, 3.103210678210678,
        3.180133755133755, 3.2515623265623264, 3.3182289932289932, 3.3807289932289932, 3.4395525226407577,
        3.4951080781963135, 3.547739657143682, 3.597739657143682, 3.6453587047627294, 3.690813250217275,
        3.73429151108684, 3.7759581777535067, 3.8159581777535068, 3.8544197162150455, 3.8914567532520823,
        3.927171038966368, 3.961653797587058, 3.994987130920391, 4.02724519543652
    };

    /// <summary>Computes sqrt(x^2 + y^2) without undue overflow or underflow.</summary>
    /// <param name="x">First value.</param>
    /// <param name="y">Second value.</param>
    /// <returns>The length of the hypotenuse.</returns>
    public static double Hypot(double x, double y)
    {
        // Dividing by the larger magnitude keeps the ratio at most 1, so squaring it cannot
        // overflow even when x*x would. Example: Hypot(3, 4) uses ratio 0.75 and returns 4 *
        // sqrt(1.5625) = 5.
        if (Math.Abs(x) > Math.Abs(y))
        {
            double ratio = y / x;
            return Math.Abs(x) * Math.Sqrt(1.0 + ratio * ratio);
        }

        if (y != 0.0)
        {
            double ratio = x / y;
            return Math.Abs(y) * Math.Sqrt(1.0 + ratio * ratio);
        }

        return 0.0;
    }

    /// <summary>
    /// Returns x power y.
    /// </summary>
    /// <param name="x">Base.</param>
    /// <param name="y">Exponent.</param>
    /// <returns>x^y</returns>
    public static long Power(long x, uint y)
    {
        // The power is computed in double and rounded to the nearest integer. It is exact only
        // while x^y stays within 2^53.
        return (long)Math.Round(Math.Pow((double)x, (double)y));
    }

    /// <summary>Computes 2^exp using bit wise operations.</summary>
    /// <param name="exponent">Power of 2 to compute. Must be between 0 and 30.</param>
    /// <returns>2^exp</returns>
    /// <exception cref="T:System.ArgumentOutOfRangeException">When exp is not between 0 and 30</exception>
    public static int PowerOfTwo(int exponent)
    {
        // 31 is excluded because 1 << 31 would set the sign bit and give a negative int.
        if (exponent < 0 || exponent >= 31)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301225950));
        }

        return 1 << exponent;
    }

    /// <summary>Computes ceil(log_2(x)) using bit wise operations.</summary>
    /// <param name="x">Number to compute log base 2</param>
    /// <returns>Ceiling(Log_2(x)) or 0 if x is less than or equal to one.</returns>
    public static int CeilLog2(int x)
    {
        // Zero and negative inputs also give 0.
        if (x <= 1) return 0;
        if (x <= 2) return 1;
        if (x <= 4) return 2;
        if (x <= 8) return 3;
        if (x <= 16) return 4;
        if (x <= 32) return 5;
        if (x <= 64) return 6;
        if (x <= 128) return 7;
        if (x <= 256) return 8;
        if (x <= 512) return 9;
        if (x <= 1024) return 10;
        if (x <= 2048) return 11;
        if (x <= 4096) return 12;
        if (x <= 8192) return 13;
        if (x <= 16384) return 14;
        if (x <= 32768) return 15;
        if (x <= 65536) return 16;
        if (x <= 131072) return 17;
        if (x <= 262144) return 18;
        if (x <= 524288) return 19;
        if (x <= 1048576) return 20;
        if (x <= 2097152) return 21;
        if (x <= 4194304) return 22;
        if (x <= 8388608) return 23;
        if (x <= 16777216) return 24;
        if (x <= 33554432) return 25;
        if (x <= 67108864) return 26;
        if (x <= 134217728) return 27;
        if (x <= 268435456) return 28;
        if (x <= 536870912) return 29;
        if (x <= 1073741824) return 30;
        // Anything above 2^30 gives 31, which PowerOfTwo rejects.
        return 31;
    }

    /// <summary>
    /// Computes the smallest power of two that is not less than x.
    /// </summary>
    /// <param name="x">Number to use</param>
    /// <returns>2^ceil(log_2(x)), or 0 if x is not positive.</returns>
    public static int NextPowerOfTwo(int x)
    {
        // For x above 2^30, PowerOfTwo throws. Example: x = 5 gives CeilLog2 = 3 and returns 8.
        if (x > 0)
            return PowerOfTwo(CeilLog2(x));
        return 0;
    }

    /// <summary>
    /// Computes the largest power of two that is not greater than x.
    /// </summary>
    /// <param name="x">Number to use</param>
    /// <returns>x itself when it is a power of two, otherwise 2^(ceil(log_2(x)) - 1).</returns>
    public static int PreviousPowerOfTwo(int x)
    {
        // Example: x = 6 gives exponent 3 and lower 4, and returns 4. x = 8 also gives lower 4,
        // which equals 8 >> 1, so it returns 8. Zero and negative x return 0.
        int exponent = CeilLog2(x);
        int lower = ((exponent == 0) ? 0 : PowerOfTwo(exponent - 1));
        // Equality means x is exactly twice lower, so x is itself a power of two (or 1).
        if (lower != (x >> 1))
        {
            return lower;
        }

        return x;
    }

    /// <summary>Computes the GCD (Euclidian algorithm) of x and y.</summary>
    /// <param name="x">Value, must be positive.</param>
    /// <param name="y">Value, must be positive.</param>
    /// <returns>GCD(x,y)</returns>
    public static long GreatestCommonDivisor(long x, long y)
    {
        long remainder;
        // Example: gcd(12, 18) passes through (18, 12), (12, 6), (6, 0) and returns 6. A zero
        // argument gives the absolute value of the other argument, and gcd(0, 0) is 0.
        while (y != 0)
        {
            remainder = x % y;
            x = y;
            y = remainder;
        }

        return Math.Abs(x);
    }

    /// <summary>Computes the extended gcd using Euclidian algorithm.</summary>
    /// <param name="a">Value, must be positive</param>
    /// <param name="b">Value, must be positive</param>
    /// <param name="x">x such that ax + bY = GCD(a,b)</param>
    /// <param name="y">y such that ax + bY = GCD(a,b)</param>
    /// <returns>GCD(a,b)</returns>
    public static long ExtendedGcd(long a, long b, out long x, out long y)
    {
        // Invariant: previousX * a0 + previousY * b0 equals the current a, where a0 and b0 are the
        // inputs. Example: (240, 46) returns 2 with x = -9 and y = 47.
        long previousX = 1L;
        long previousY = 0L;
        long currentX = 0L;
        long currentY = 1L;
        while (b != 0L)
        {
            long quotient = a / b;
            long remainder = a % b;
            a = b;
            b = remainder;
            long savedX = currentX;
            currentX = previousX - quotient * currentX;
            previousX = savedX;
            long savedY = currentY;
            currentY = previousY - quotient * currentY;
            previousY = savedY;
        }

        // Negative inputs can leave a negative final a. Negating a, x and y together keeps the
        // identity and makes the returned divisor non-negative.
        if (a >= 0L)
        {
            x = previousX;
            y = previousY;
            return a;
        }

        x = -previousX;
        y = -previousY;
        return -a;
    }

    /// <summary>
    /// Computes the lcm of two numbers.
    /// </summary>
    /// <param name="a">Value, must be positive</param>
    /// <param name="b">Value, must be positive</param>
    /// <returns>|ab| / GCD(a,b)</returns>
    public static long LeastCommonMultiple(long a, long b)
    {
        // Without this guard, gcd(0, 0) = 0 would be the divisor. A single zero argument still
        // returns 0. Example: lcm(4, 6) = 24 / 2 = 12.
        if (a == 0 && b == 0)
            return 0L;
        // The product is formed before the division, so |a * b| must fit in a long.
        return Math.Abs(a * b) / GreatestCommonDivisor(a, b);
    }

    /// <summary>Computes Sinc X.</summary>
    /// <param name="x">Number to compute the sinc of.</param>
    /// <returns>Sinc(x)</returns>
    public static double Sinc(double x)
    {
        if (double.IsNaN(x))
        {
            return double.NaN;
        }

        if (double.IsInfinity(x))
        {
            return 0.0;
        }

        // This is the normalised form, sin(pi x) / (pi x).
        double angle = Math.PI * x;
        double result = Math.Sin(angle) / angle;
        // At x = 0 the division is 0/0 and gives NaN, so the limit value 1 is returned instead.
        if (double.IsInfinity(result) || double.IsNaN(result))
        {
            return 1.0;
        }

        return result;
    }

    /// <summary>Computes the natural logarithm of the factorial, caching small values.</summary>
    /// <param name="n">Value to compute ln(n!) of</param>
    /// <returns>ln(n!)</returns>
    /// <exception cref="T:System.ArgumentOutOfRangeException">If n is negative.</exception>
    public static double LogFactorial(int n)
    {
        if (n < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301225953), StringTable.xjd(-301225964));
        }

        // ln(0!) = ln(1!) = 0.
        if (n <= 1)
        {
            return 0.0;
        }

        // Values beyond the 64-slot cache are recomputed on every call.
        if (n >= 64)
        {
            return SpecialFunctions.LogGamma(n + 1.0);
        }

        if (logFactorialCache == null)
            logFactorialCache = new double[64];
        // 0.0 can serve as the empty marker because ln(n!) > 0 for every n >= 2 that reaches this
        // point.
        if (logFactorialCache[n] == 0.0)
        {
            return logFactorialCache[n] = SpecialFunctions.LogGamma(n + 1.0);
        }

        return logFactorialCache[n];
    }

    /// <summary>
    /// Computes the factorial using a lookup table.
    /// </summary>
    /// <param name="n">Value to compute n! of</param>
    /// <returns>n!</returns>
    /// <exception cref="T:System.ArgumentOutOfRangeException">If n is negative.</exception>
    public static double Factorial(int n)
    {
        if (n < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301225859), StringTable.xjd(-301225964));
        }

        // The table covers 0! to 31!. Larger n go through exp(ln Gamma(n + 1)), which is not
        // exact, and the true value exceeds the double range past 170!.
        if (n >= 32)
        {
            return Math.Exp(SpecialFunctions.LogGamma(n + 1.0));
        }

        return FactorialTable[n];
    }

    /// <summary>Computes nCk</summary>
    /// <param name="n">Top.</param>
    /// <param name="k">Bottom.</param>
	/// <returns>nCk</returns>
	public static double Binomial(int n, int k)
	{
		// Out-of-range arguments give 0 rather than an exception.
		if (k < 0 || n < 0 || k > n)
		{
			return 0.0;
		}

		// Rounding to the nearest integer removes the error of applying exp to a log difference.
		// Example: C(5, 2) = exp(ln 120 - ln 2 - ln 6) = exp(ln 10) = 10.
		return Math.Floor(0.5 + Math.Exp(LogFactorial(n) - LogFactorial(k) - LogFactorial(n - k)));
	}

    /// <summary>
    /// Computes ln(nCk) as a difference of log-factorials.
    /// </summary>
    public static double LogBinomial(int n, int k)
    {
        if (k < 0 || n < 0 || k > n)
        {
            return double.NegativeInfinity;
        }

        return LogFactorial(n) - LogFactorial(k) - LogFactorial(n - k);
    }

    /// <summary>
    /// Computes the error function through the regularized incomplete gamma function.
    /// </summary>
    /// <param name="x">Value to compute erf of.</param>
    /// <returns>erf(x)</returns>
    public static double Erf(double x)
    {
        if (double.IsNegativeInfinity(x))
        {
            return -1.0;
        }

        if (double.IsPositiveInfinity(x))
        {
            return 1.0;
        }

        // For x >= 0, erf(x) = P(1/2, x^2). Negative x use erf(-x) = -erf(x).
        if (!(x < 0.0))
        {
            return SpecialFunctions.RegularizedGammaP(0.5, x * x);
        }

        return 0.0 - SpecialFunctions.RegularizedGammaP(0.5, x * x);
    }

    /// <summary>
    /// Computes the inverse error function of value x.
    /// </summary>
    /// <param name="x">Value to compute -1 &lt;= x &lt;= 1.</param>
    /// <returns>y such that erf(y) = x.</returns>
    /// <exception cref="T:System.ArgumentOutOfRangeException">When x is less than -1 or greater then 1. </exception>
    public static double InverseErf(double x)
    {
        if (x < -1.0 || x > 1.0)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301225878), x, StringTable.xjd(-301449470));
        }

        // Maps x to p = (x + 1) / 2 so that a standard-normal quantile approximation applies.
        // Every branch multiplies by 0.70710678 = 1/sqrt(2), because erf^-1(x) = z / sqrt(2),
        // where z is the normal quantile at p.
        x = 0.5 * (x + 1.0);
        // Below 0.02425 and above 0.97575 the tail formula in q = sqrt(-2 ln p) is used. Between
        // those bounds the central formula in r = (p - 0.5)^2 is used.
        double lowerTail = 0.02425;
        double upperTail = 1.0 - lowerTail;
        double q;
        if (x < lowerTail)
        {
            if (x == 0.0)
                return double.NegativeInfinity;
            q = Math.Sqrt(-2.0 * Math.Log(x));
            return (((((TailNumerator[0] * q + TailNumerator[1]) * q + TailNumerator[2]) * q + TailNumerator[3]) * q + TailNumerator[4]) * q + TailNumerator[5]) /
                   ((((TailDenominator[0] * q + TailDenominator[1]) * q + TailDenominator[2]) * q + TailDenominator[3]) * q + 1.0) * 0.7071067811865476;
        }

        if (upperTail < x)
        {
            // Mirrors the lower tail using 1 - p, and the result is negated because the quantile
            // is symmetric.
            if (x == 1.0)
                return double.PositiveInfinity;
            q = Math.Sqrt(-2.0 * Math.Log(1.0 - x));
            return -(((((TailNumerator[0] * q + TailNumerator[1]) * q + TailNumerator[2]) * q + TailNumerator[3]) * q + TailNumerator[4]) * q + TailNumerator[5]) /
                   ((((TailDenominator[0] * q + TailDenominator[1]) * q + TailDenominator[2]) * q + TailDenominator[3]) * q + 1.0) * 0.7071067811865476;
        }

        q = x - 0.5;
        double r = q * q;
        return (((((CentralNumerator[0] * r + CentralNumerator[1]) * r + CentralNumerator[2]) * r + CentralNumerator[3]) * r + CentralNumerator[4]) * r + CentralNumerator[5]) * q /
               (((((CentralDenominator[0] * r + CentralDenominator[1]) * r + CentralDenominator[2]) * r + CentralDenominator[3]) * r + CentralDenominator[4]) * r + 1.0) * 0.7071067811865476;
    }

    /// <summary>
    /// Computes the n-th harmonic number, from a table for small n and from the
    /// asymptotic expansion otherwise.
    /// </summary>
    /// <param name="n">Index of the harmonic number.</param>
    /// <returns>H(n)</returns>
    /// <exception cref="T:System.ArgumentOutOfRangeException">If n is negative.</exception>
    public static double HarmonicNumber(int n)
    {
        if (n < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301225886), StringTable.xjd(-301449425));
        }

        // Uses the asymptotic expansion H(n) ≈ gamma + ln n + 1/(2n) - 1/(12 n^2) + 1/(120 n^4).
        // The square is taken in double, so n * n cannot overflow int.
        if (n >= HarmonicTableSize)
        {
            double square = (double)n * (double)n;
            double fourth = square * square;
            double result = EulerMascheroni + Math.Log(n) + 0.5 / (double)n - 1.0 / (12.0 * square) + 1.0 / (120.0 * fourth);
            return result;
        }

        // Here n lies in 0..31, which matches the table length.
        return HarmonicTable[n];
    }
}
