/// <summary>
/// Scores a level of clusters by comparing within-cluster scatter with between-cluster scatter
/// around the centroid of all items, using the injected metric and centroid selector.
/// </summary>
internal sealed class GroupScorer<T0> : IGenericTransform<T0> {
    private readonly CentroidSelector<T0> centroidSelector;
    private readonly IDistanceMetric<T0> metric;
    public GroupScorer(IDistanceMetric<T0> metric, CentroidSelector<T0> centroidSelector) {
        this.centroidSelector = centroidSelector;
        this.metric = metric;
    }
    public IDistanceMetric<T0> GetData() {
        return metric;
    }
    public double ComputeScore(ClusterLevel<T0> level) {
        // A score needs at least two clusters; one or none gives NaN.
        if (level.ekma() < 2) {
            return double.NaN;
        }
        int index;
        Cluster<T0> merged;
        System.Collections.Generic.List<T0> centroids = new System.Collections.Generic.List<T0>();
        merged = null;
        foreach (Cluster<T0> cluster in level) {
            // merged grows into one cluster holding every item, whose centroid becomes the overall
            // centroid.
            merged = merged == null ? new Cluster<T0>(cluster) : new Cluster<T0>(merged, cluster, 0d);
            centroids.Add(centroidSelector(cluster));
        }
        {
            double betweenSum;
            double withinSum;
            double distance;
            double centroidDistance;
            T0 overallCentroid = centroidSelector(merged);
            betweenSum = 0d;
            withinSum = 0d;
            for (index = 0; index < level.ekma(); index++) {
                foreach (T0 item in level[index]) {
                    distance = GetData().GetDistance(item, centroids[index]);
                    withinSum += distance * distance;
                }
                centroidDistance = GetData().GetDistance(centroids[index], overallCentroid);
                // Each centroid's squared distance to the overall centroid is weighted by that
                // cluster's fsfo() value.
                betweenSum += centroidDistance * centroidDistance * level[index].fsfo();
            }
            // Example: 3 clusters, withinSum 6, betweenSum 12 give -3 * 0.5 = -1.5; tighter,
            // better-separated clusters score closer to zero.
            return -level.ekma() * (withinSum / betweenSum);
        }
    }
}
