using System;
using System.Collections.Generic;

internal sealed class StatisticsHelper
{
    /// <summary>
    /// Max value in list.
    /// </summary>
    ///  <param name="values">
    /// List of values.
    /// </param>
    /// <param name="maxIndex">
    /// Index of the maximum value, if the list is not empty, otherwise, -1.
    /// </param>
    /// <returns>
    /// The maximum value within the passed list.If the list is empty, <see cref="double.NegativeInfinity">NegativeInfinity</see> 
    /// is returned. 
    /// </returns>
    internal static double Maximum(List<double> values, out int maxIndex)
    {
        if (values == null || values.Count == 0)
        {
            maxIndex = -1;
            return double.NegativeInfinity;
        }

        // NaN never compares greater, so NaN entries are skipped; if all are NaN or -Infinity, the
        // index stays -1 with -Infinity returned.
        maxIndex = -1;
        double result = double.NegativeInfinity;
        for (int i = 0; i < values.Count; i++)
        {
            // Strict comparison keeps the first index when the maximum repeats.
            if (values[i] > result)
            {
                result = values[i];
                maxIndex = i;
            }
        }

        return result;
    }

    ///<inheritdoc cref="Maximum(List{double}, out int)"/>
    internal static double Maximum(double[] values, out int maxIndex)
    {
        if (values == null || values.Length == 0)
        {
            maxIndex = -1;
            return double.NegativeInfinity;
        }

        maxIndex = -1;
        double result = double.NegativeInfinity;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > result)
            {
                result = values[i];
                maxIndex = i;
            }
        }

        return result;
    }

    /// <summary>
    /// Max value in list.
    /// </summary>
    /// <param name="values">
    /// List of values.
    /// </param>
    /// <returns>
    /// The maximum value within the passed list.  
    /// </returns>
    internal static double Maximum(System.Collections.Generic.List<double> values)
    {
        // The index is discarded; a null or empty list gives -Infinity.
        int i;

        return Maximum(values, out i);
    }

    /// <summary>
    /// Min value in list.
    /// </summary>
    /// <param name="values">
    /// List of values.
    /// </param>
    /// <returns>
    /// The minimum value within the passed list.  
    /// </returns>
    internal static double Minimum(System.Collections.Generic.List<double> values)
    {
        // The index is discarded; a null or empty list gives +Infinity.
        int i;

        return Minimum(values, out i);
    }

    /// <summary>
    /// Min value in list.
    /// </summary>
    ///  <param name="values">
    /// List of values.
    /// </param>
    /// <param name="minIndex">
    /// Index of the minimum value in the passed list.
    /// </param>
    /// <returns>
    /// The minimum value within the passed list.If the list is empty, <see cref="double.PositiveInfinity">PositiveInfinity</see> 
    /// is returned. 
    /// </returns>
    internal static double Minimum(List<double> values, out int minIndex)
    {
        if (values == null || values.Count == 0)
        {
            minIndex = -1;
            return double.PositiveInfinity;
        }

        // NaN never compares less, so NaN entries are skipped; if all are NaN or +Infinity, the
        // index stays -1 with +Infinity returned.
        minIndex = -1;
        double result = double.PositiveInfinity;
        for (int i = 0; i < values.Count; i++)
        {
            // Strict comparison keeps the first index when the minimum repeats.
            if (values[i] < result)
            {
                result = values[i];
                minIndex = i;
            }
        }

        return result;
    }

    ///<inheritdoc cref="Minimum(List{double}, out int)"/>
    internal static double Minimum(double[] values, out int minIndex)
    {
        if (values == null || values.Length == 0)
        {
            minIndex = -1;
            return double.PositiveInfinity;
        }

        minIndex = -1;
        double result = double.PositiveInfinity;
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] < result)
            {
                result = values[i];
                minIndex = i;
            }
        }

        return result;
    }
}
