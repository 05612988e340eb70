/// <summary>
/// Measures the distance between two clusters as the largest distance the wrapped metric reports
/// for any pair of their items.
/// </summary>
internal sealed class MaxPairDistance<T> : IDistanceMetric2<T>
{
    private readonly IDistanceMetric<T> metric;
    
    public MaxPairDistance(IDistanceMetric<T> metric)
    {
        this.metric = metric;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T> GetGraph()
    {
        return this.metric;
    }
    
    public double Distance(Cluster<T> first, Cluster<T> second)
    {
        T current = default(T);
        // If either cluster is empty, the inner comparison never runs and double.MinValue is
        // returned.
        double max = double.MinValue;
        foreach (T item in first)
        {
            current = item;
            foreach (T other in second)
            {
                double d = GetGraph().GetDistance(current, other);
                if (d > max)
                {
                    max = d;
                }
            }
        }
        return max;
    }
}
