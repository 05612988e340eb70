/*
 * Compares two ropes by reducing each to one value with the center function and measuring the
 * distance between those values with the wrapped metric.
 */
using System;

internal sealed class MeanDistanceMetric<T> : IMetricComparer<T>
{
    private readonly Func<Rope<T>, T> center;
    private readonly IDistanceMetric<T> metric;
    public MeanDistanceMetric(IDistanceMetric<T> defs, Func<Rope<T>, T> center)
    {
        this.metric = defs;
        this.center = center;
    }
    public IDistanceMetric<T> Kernel()
    {
        return this.metric;
    }
    public double Distance(Rope<T> a, Rope<T> b)
    {
        return this.Kernel().Distance(this.center(a), this.center(b));
    }
}
