/*
 * Finds the largest or smallest double in a list or array with one linear scan and returns the
 * value and, if asked, its position. The overloads without an index pass a dummy out variable and
 * return only the value.
 */
using System.Collections.Generic;

internal sealed class ExtremaFinder
{
    /// <summary>
    /// Null or empty input gives negative infinity and index -1. The strict &gt; keeps the first of
    /// equal values, so [3, 7, 7] gives 7 at index 1. NaN never compares greater, and input holding
    /// only NaN or negative infinity also returns negative infinity with index -1.
    /// </summary>
    internal static double FindMaximum(List<double> values, out int index)
    {
        if (values == null || values.Count == 0)
        {
            index = -1;
            return double.NegativeInfinity;
        }
        index = -1;
        double max = double.NegativeInfinity;
        for (int i = 0; i < values.Count; i++)
        {
            if (values[i] > max)
            {
                max = values[i];
                index = i;
            }
        }
        return max;
    }

    internal static double FindMaximum(double[] values, out int index)
    {
        if (values == null || values.Length == 0)
        {
            index = -1;
            return double.NegativeInfinity;
        }
        index = -1;
        double max = double.NegativeInfinity;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > max)
            {
                max = values[i];
                index = i;
            }
        }
        return max;
    }

    internal static double FindMaximum(List<double> values)
    {
        int index;
        return FindMaximum(values, out index);
    }

    internal static double FindMinimum(List<double> values)
    {
        int index;
        return FindMinimum(values, out index);
    }

    /// <summary>
    /// Mirrors FindMaximum. Null or empty input gives positive infinity and -1, and the strict &lt;
    /// keeps the first of equal minima. Values that never fall below positive infinity leave the
    /// index at -1.
    /// </summary>
    internal static double FindMinimum(List<double> values, out int index)
    {
        if (values == null || values.Count == 0)
        {
            index = -1;
            return double.PositiveInfinity;
        }
        index = -1;
        double min = double.PositiveInfinity;
        for (int i = 0; i < values.Count; i++)
        {
            if (values[i] < min)
            {
                min = values[i];
                index = i;
            }
        }
        return min;
    }

    internal static double FindMinimum(double[] values, out int index)
    {
        if (values == null || values.Length == 0)
        {
            index = -1;
            return double.PositiveInfinity;
        }
        index = -1;
        double min = double.PositiveInfinity;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] < min)
            {
                min = values[i];
                index = i;
            }
        }
        return min;
    }
}
