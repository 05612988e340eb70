/// <summary>
/// Computes silhouette scores for items grouped into clusters, using the supplied distance metric.
/// ComputeSilhouettes gives each item a score in a dictionary keyed by item. Measure averages those
/// scores into one number for the whole clustering.
/// </summary>
internal sealed class SilhouetteCalculator<T0> : IMeasurable<T0> {
    private readonly IDistanceMetric<T0> metric;
    public SilhouetteCalculator(IDistanceMetric<T0> metric) {
        this.metric = metric;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T0> GetSource() {
        return metric;
    }
    /// <summary>
    /// For each item, inner is its mean distance to the other members of its own cluster, and
    /// nearest is the smallest mean distance to any other cluster. The score is (nearest - inner) /
    /// max(nearest, inner), so inner 2 and nearest 5 give 3 / 5 = 0.6. An item that appears twice
    /// makes Add throw, because items are dictionary keys.
    /// </summary>
    public System.Collections.Generic.IDictionary<T0, double> ComputeSilhouettes(jzl<T0> clusters) {
        System.Collections.Generic.Dictionary<T0, double> scores = new System.Collections.Generic.Dictionary<T0, double>();
        for (int clusterIndex = 0; clusterIndex < clusters.cqes(); clusterIndex++) {
            woy<T0> cluster = clusters[clusterIndex];
            for (int itemIndex = 0; itemIndex < cluster.flop(); itemIndex++) {
                T0 item = cluster[itemIndex];
                // An item alone in its cluster scores 0, and so does every item when there is only
                // one cluster.
                if (clusters.cqes() == 1 || cluster.flop() == 1) {
                    scores.Add(item, 0d);
                } else {
                    double inner = 0d;
                    for (int otherIndex = 0; otherIndex < cluster.flop(); otherIndex++) {
                        if (otherIndex != itemIndex) {
                            inner += GetSource().__nf9c95621a2280ac880b2d8d1(item, cluster[otherIndex]);
                        }
                    }
                    inner /= cluster.flop() - 1;
                    double nearest = clusters.cqes() == 1 ? 0d : double.MaxValue;
                    for (int otherCluster = 0; otherCluster < clusters.cqes(); otherCluster++) {
                        if (otherCluster != clusterIndex) {
                            double distance = 0d;
                            double count = 0d;
                            foreach (T0 other in clusters[otherCluster]) {
                                distance += GetSource().__nf9c95621a2280ac880b2d8d1(item, other);
                                count++;
                            }
                            // An empty other cluster gives 0 / 0, which is NaN. NaN never compares
                            // as less, so that cluster is ignored.
                            distance /= count;
                            if (distance < nearest) {
                                nearest = distance;
                            }
                        }
                    }
                    double scale = System.Math.Max(nearest, inner);
                    // double.Epsilon is the smallest positive double, so -1 is returned only when
                    // the larger of the two means is effectively zero.
                    double score = System.Math.Abs(scale) < double.Epsilon ? -1d : (nearest - inner) / scale;
                    scores.Add(item, score);
                }
            }
        }
        return scores;
    }
    public double Measure(jzl<T0> clusters) {
        // Fewer than two clusters, or clusters holding no items, give NaN rather than an average.
        if (clusters.cqes() < 2) {
            return double.NaN;
        }
        System.Collections.Generic.ICollection<double> values = ComputeSilhouettes(clusters).Values;
        if (values.Count == 0) {
            return double.NaN;
        }
        double sum = 0d;
        foreach (double value in values) {
            sum += value;
        }
        return sum / values.Count;
    }
}
