/*
 * Static numeric helpers over the half-open range [start, end) of a double array; n below means
 * end - start. Mean and SumSquaredDeviations feed the deviation functions. Skewness and kurtosis
 * return ErrorValue.agrw instead of a number when n is too small or every value in the range is
 * equal.
 */
using System;

internal abstract class Statistics
{
    public static double Sum(double[] values, int start, int end)
    {
        double sum = 0d;
        for (; start < end; start++)
        {
            sum += values[start];
        }
        return sum;
    }

    public static double Mean(double[] values, int start, int end)
    {
        // An empty range gives 0 instead of dividing by zero.
        if (end == start)
        {
            return 0d;
        }
        return Sum(values, start, end) / (end - start);
    }

    /// <summary>
    /// Divides by n - 1: for 2, 4, 4, 4, 5, 5, 7, 9 the squared deviations sum to 32, giving
    /// sqrt(32 / 7), about 2.14; a single value gives 0 / 0, which is NaN.
    /// </summary>
    public static double SampleStdDev(double[] values, int start, int end)
    {
        return Math.Sqrt(SumSquaredDeviations(values, start, end) / (end - start - 1));
    }

    /// <summary>
    /// Divides by n: the same eight values give sqrt(32 / 8) = 2, and an empty range gives NaN.
    /// </summary>
    public static double PopulationStdDev(double[] values, int start, int end)
    {
        return Math.Sqrt(SumSquaredDeviations(values, start, end) / (end - start));
    }

    public static double SumSquaredDeviations(double[] values, int start, int end)
    {
        double mean = Mean(values, start, end);
        double sum = 0d;
        for (; start < end; start++)
        {
            sum += (values[start] - mean) * (values[start] - mean);
        }
        return sum;
    }

    /// <summary>
    /// The mean of absolute distances from the mean: those eight values give 12 / 8 = 1.5.
    /// </summary>
    public static double MeanAbsoluteDeviation(double[] values, int start, int end)
    {
        double mean = Mean(values, start, end);
        double sum = 0d;
        for (int i = start; i < end; i++)
        {
            sum += Math.Abs(values[i] - mean);
        }
        return sum / (end - start);
    }

    /// <summary>
    /// Adjusted sample skewness: n / ((n - 1)(n - 2)) times the sum of cubed z-scores, with z based
    /// on the sample standard deviation. For 1, 1, 4 the mean is 2 and the deviation sqrt(3); the
    /// cubes sum to about 1.155, and times 3 / 2 that gives about 1.732.
    /// </summary>
    public static FormulaValue2 Skewness(double[] values, int start, int end)
    {
        if (end - start < 3)
        {
            return ErrorValue.agrw;
        }
        double mean = Mean(values, start, end);
        double deviation = 0d;
        for (int i = start; i < end; i++)
        {
            deviation += (values[i] - mean) * (values[i] - mean);
        }
        deviation = Math.Sqrt(deviation / (end - start - 1));
        // Equal values give a zero deviation, and the z-scores would divide by it, so the error
        // value is returned first.
        if (deviation == 0d)
        {
            return ErrorValue.agrw;
        }
        double sum = 0d;
        for (int i = start; i < end; i++)
        {
            double standardized = (values[i] - mean) / deviation;
            sum += standardized * standardized * standardized;
        }
        // The denominator is multiplied in double, so a very large n does not overflow it.
        return new NumberValue(sum * (end - start) / ((double)(end - start - 1) * (end - start - 2)));
    }

    /// <summary>
    /// Excess kurtosis: n(n + 1) / ((n - 1)(n - 2)(n - 3)) times the sum of fourth powers of z,
    /// minus 3(n - 1)² / ((n - 2)(n - 3)); it needs at least four values and a nonzero deviation.
    /// </summary>
    public static FormulaValue2 Kurtosis(double[] values, int start, int end)
    {
        if (end - start < 4)
        {
            return ErrorValue.agrw;
        }
        double mean = Mean(values, start, end);
        double deviation = 0d;
        for (int i = start; i < end; i++)
        {
            deviation += (values[i] - mean) * (values[i] - mean);
        }
        deviation = Math.Sqrt(deviation / (end - start - 1));
        if (deviation == 0d)
        {
            return ErrorValue.agrw;
        }
        double sum = 0d;
        for (int i = start; i < end; i++)
        {
            double standardized = (values[i] - mean) / deviation;
            sum += standardized * standardized * standardized * standardized;
        }
        double n = end - start;
        return new NumberValue(n * (n + 1d) / ((n - 1d) * (n - 2d) * (n - 3d)) * sum - 3d * (n - 1d) * (n - 1d) / ((n - 2d) * (n - 3d)));
    }

    /// <summary>
    /// Euclid's algorithm; a zero argument returns the other one, so Gcd(0, 0) is 0. Gcd(12, 18)
    /// swaps to 18 and 12, then steps to 12 and 6, then to 6 and 0, giving 6. With negative inputs,
    /// % keeps the dividend's sign, so the result can be negative.
    /// </summary>
    internal static int Gcd(int a, int b)
    {
        if (a == 0)
        {
            return b;
        }
        if (b == 0)
        {
            return a;
        }
        if (a < b)
        {
            int swap = a;
            a = b;
            b = swap;
        }
        while (b != 0)
        {
            int remainder = a % b;
            a = b;
            b = remainder;
        }
        return a;
    }

    /// <summary>
    /// Multiplies n × (n - 2) × … down to 2 or 3: 7 gives 7 × 5 × 3 = 105, and n of 1 or less gives
    /// 1.
    /// </summary>
    internal static double DoubleFactorial(int n)
    {
        double result = 1d;
        for (int i = n; i > 1; i -= 2)
        {
            result *= i;
        }
        return result;
    }

    /// <summary>
    /// n below 2 gives 1; in double, 170! is the largest finite result and 171! becomes infinity.
    /// </summary>
    internal static double Factorial(int n)
    {
        double result = 1d;
        for (int i = 2; i <= n; i++)
        {
            result *= i;
        }
        return result;
    }
}
