/// <summary>
/// Ward-style merge cost between two clusters: the squared distance between their selected values,
/// weighted by n1·n2/(n1+n2).
/// </summary>
sealed internal class WardDistance<T> : IMetricComparer<T>
{
    private readonly Selector2<T> selector;
    private readonly IDistanceMetric<T> kernel;
    public WardDistance(IDistanceMetric<T> metric, Selector2<T> valueSelector)
    {
        kernel = metric;
        selector = valueSelector;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T> Kernel()
    {
        return kernel;
    }
    public double Distance(Rope<T> first, Rope<T> second)
    {
        double distance = Kernel().Distance(selector(first), selector(second));
        // A distance of 2 with counts 3 and 1 gives 4 × 3/4 = 3.
        return (distance * distance) * (first.GetCount() * second.GetCount() / ((double)first.GetCount() + (double)second.GetCount()));
    }
}
