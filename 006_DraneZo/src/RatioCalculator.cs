using System.Collections.Generic;

/// <summary>
/// Scores a grouping by relating the spread inside the groups to the spread between them.
/// </summary>
/// <typeparam name="T">The item type.</typeparam>
internal sealed class RatioCalculator<T> : IProjector<T>
{
    /// <summary>
    /// The selector of a group's center.
    /// </summary>
    private readonly Selector2<T> selector;

    /// <summary>
    /// The distance metric.
    /// </summary>
    private readonly IDistanceMetric<T> metric;

    /// <summary>
    /// The constructor of RatioCalculator.
    /// </summary>
    /// <param name="metric">The distance metric.</param>
    /// <param name="selector">The selector of a group's center.</param>
    public RatioCalculator(IDistanceMetric<T> metric, Selector2<T> selector)
    {
        this.selector = selector;
        this.metric = metric;
    }

    /// <summary>
    /// Get the distance metric.
    /// </summary>
    /// <returns>The distance metric.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T> GetResult()
    {
        return this.metric;
    }

    /// <summary>
    /// Measure the grouping.
    /// </summary>
    /// <param name="groups">The groups.</param>
    /// <returns>The negated ratio of the inner spread to the outer spread, or NaN for fewer than two groups.</returns>
    public double Measure(WeightedList<T> groups)
    {
        // With fewer than two groups there is no spread between groups, so NaN is returned.
        if (groups.Count() < 2)
        {
            return double.NaN;
        }

        List<T> centers = new List<T>();
        Rope<T> combined = null;
        foreach (Rope<T> group in groups)
        {
            // Each group is appended to the running rope so the overall center is taken from all
            // items together.
            combined = combined == null ? new Rope<T>(group) : new Rope<T>(combined, group, 0d);
            centers.Add(this.selector.Invoke(group));
        }

        T overallCenter = this.selector.Invoke(combined);
        double outerSpread = 0d;
        double innerSpread = 0d;
        for (int index = 0; index < groups.Count(); index++)
        {
            foreach (T item in groups[index])
            {
                double itemDistance = this.GetResult().Distance(item, centers[index]);
                innerSpread += itemDistance * itemDistance;
            }

            double centerDistance = this.GetResult().Distance(centers[index], overallCenter);
            // Each center's squared distance is weighted by its group's item count.
            outerSpread += centerDistance * centerDistance * groups[index].GetCount();
        }

        // Negated so a higher result means a better grouping. Example: 2 groups, inner 4, outer 8
        // gives -2 * 0.5 = -1. Outer 0, as when all centers coincide, divides by zero.
        return -groups.Count() * (innerSpread / outerSpread);
    }
}
