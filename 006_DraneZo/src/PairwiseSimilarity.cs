/// <summary>
/// Gives the distance between two clusters as the sum of the metric's distance over every pair of
/// members, one from each cluster, divided by the product of the two clusters' fsfo() values; for
/// example, values of 2 and 3 give six pair distances whose sum is divided by 6.
/// </summary>
internal sealed class PairwiseSimilarity<T> : IDistanceMetric2<T>
{
    private readonly IDistanceMetric<T> metric;
    
    public PairwiseSimilarity(IDistanceMetric<T> metric)
    {
        this.metric = metric;
    }

    public IDistanceMetric<T> GetGraph() => this.metric;

    public double Distance(Cluster<T> one, Cluster<T> two)
    {
        T current = default(T);

        double totalScore = 0.0;

        foreach (var v1 in one)
        {
            current = v1;

            foreach (var v2 in two)
            {
                totalScore += GetGraph().GetDistance(current, v2);
            }
        }

        return totalScore / (one.fsfo() * two.fsfo());
    }
}
