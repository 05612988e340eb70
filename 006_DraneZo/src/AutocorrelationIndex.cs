/*
 * Scores how well a set of weighted groups is separated, as the ratio of spread between group
 * centres to spread within groups, each scaled by its degrees of freedom. The selector turns a
 * group or the combined rope into a centre value, and the metric given at construction measures
 * every deviation.
 */
using System;
using System.Collections.Generic;

internal sealed class AutocorrelationIndex<T> : IProjector<T>
{
    private readonly Selector2<T> selector;
    private readonly IDistanceMetric<T> metric;
    public AutocorrelationIndex(IDistanceMetric<T> defs, Selector2<T> defTemp)
    {
        this.selector = defTemp;
        this.metric = defs;
    }
    public IDistanceMetric<T> GetResult()
    {
        return this.metric;
    }
    public double Measure(WeightedList<T> seq)
    {
        // Fewer than two groups give NaN, since the k - 1 divisor below would be zero.
        if (seq.Count() < 2)
        {
            return double.NaN;
        }
        List<T> clusterMeans = new();
        Rope<T> overallMean = null;
        for (int i = 0; i < seq.Count(); i++)
        {
            // overallMean is built by folding each group into one Rope starting from the first,
            // while clusterMeans keeps each group's centre in the same order as seq.
            overallMean = ((overallMean == null) ? new Rope<T>(seq[i]) : new Rope<T>(overallMean, seq[i], 0.0));
            clusterMeans.Add(this.selector.Invoke(seq[i]));
        }
        T overallMeanVal = this.selector.Invoke(overallMean);
        double systematicDeviance = 0.0;
        double internalDeviance = 0.0;
        for (int i = 0; i < seq.Count(); i++)
        {
            double systematicDeviation = this.GetResult().Distance(clusterMeans[i], overallMeanVal);
            // Between-group term: squared distance from a group centre to the overall centre,
            // weighted by that group's item count.
            systematicDeviance += systematicDeviation * systematicDeviation * seq[i].GetCount();
            foreach (T item in seq[i])
            {
                // Within-group term: squared distance of each item to its own group centre, with
                // no weighting.
                double internalDeviation = this.GetResult().Distance(item, clusterMeans[i]);
                internalDeviance += internalDeviation * internalDeviation;
            }
        }
        // A within-group sum below double.Epsilon would make the ratio unbounded, so NaN is
        // returned; otherwise with 2 groups, 4 items, between 6 and within 3 the result is 6 * (4
        // - 2) / (3 * (2 - 1)) = 4.
        if (!(Math.Abs(internalDeviance) < double.Epsilon))
        {
            return systematicDeviance * (overallMean.GetCount() - seq.Count())
                 / (internalDeviance * (seq.Count() - 1));
        }
        return Double.NaN;
    }
}
