using System;
using System.Collections.Generic;

/// <summary>
///     Scores a set of weighted series by their spread around their representatives.
/// </summary>
/// <typeparam name="T0">
///     The type of the elements.
/// </typeparam>
internal sealed class EntropyScorer<T0>
    : IRangeScorer<T0>
{
    private readonly Transformer<T0> transformer;
    private readonly IDistanceMetric<T0> metric;

    /// <summary>
    ///     Initializes the scorer from a distance metric and a representative transformer.
    /// </summary>
    /// <param name="metric">
    ///     The distance metric.
    /// </param>
    /// <param name="transformer">
    ///     The procedure that yields the representative of a series.
    /// </param>
    public EntropyScorer(IDistanceMetric<T0> metric, Transformer<T0> transformer)
    {
        this.transformer = transformer;
        this.metric = metric;
    }

    /// <summary>
    ///     Gets the distance metric.
    /// </summary>
    /// <returns>
    ///     The distance metric.
    /// </returns>
    public IDistanceMetric<T0> GetRange()
    {
        return metric;
    }

    /// <summary>
    ///     Calculates the score.
    /// </summary>
    /// <param name="series">
    ///     The weighted series of the data points.
    /// </param>
    /// <returns>
    ///     The score, or NaN for fewer than two series.
    /// </returns>
    public double Score(SeriesSet<T0> series)
    {
        if (series.GetCount() < 2)
        {
            return System.Double.NaN;
        }

        int index;
        var representatives = new List<T0>();
        double totalWeight;
        totalWeight = 0;
        foreach (WeightedSeries<T0> item in series)
        {
            totalWeight += item.GetWeight();

            representatives.Add(transformer(item));
        }

        {
            double sum;
            sum = 0;

            // representatives[index] must belong to series[index], so the indexer has to follow
            // the same order as the enumeration above.
            for (index = 0; index < series.GetCount(); index++)
            {
                foreach (T0 point in series[index])
                {
                    double distance;
                    distance = GetRange().Distance(point, representatives[index]);

                    // Squared distances are summed, so larger deviations count quadratically.
                    sum += distance * distance;
                }
            }

            // Result is -(log2(sqrt(sum / W²)) + ln(count)), where W is the total weight. For
            // example, sum 16, W 2 and 3 series give -(1 + 1.0986) ≈ -2.0986. A zero sum yields
            // positive infinity.
            return -(System.Math.Log(System.Math.Sqrt(sum / (totalWeight * totalWeight)), 2) + System.Math.Log(series.GetCount()));
        }
    }
}
