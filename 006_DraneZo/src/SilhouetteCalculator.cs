/*
 * Computes silhouette scores for clustered items. For each item, a is its mean distance to the
 * other members of its cluster, and b is the smallest mean distance to any other cluster. The
 * score is (b − a) / max(a, b). Items in a singleton cluster, or in a lone cluster, score 0.
 * Measure averages all the scores.
 */
using System;
using System.Collections.Generic;

internal sealed class SilhouetteCalculator<T> : IProjector<T> {
    private readonly IDistanceMetric<T> metric;
    public SilhouetteCalculator(IDistanceMetric<T> metric) {
        this.metric = metric;
    }
    public IDistanceMetric<T> GetResult() {
        return metric;
    }
    public IDictionary<T, double> ComputeSilhouettes(WeightedList<T> clusters) {
        Dictionary<T, double> scores = new Dictionary<T, double>();
        for (int clusterIndex = 0; clusterIndex < clusters.Count(); clusterIndex++) {
            Rope<T> cluster = clusters[clusterIndex];
            for (int memberIndex = 0; memberIndex < cluster.GetCount(); memberIndex++) {
                T item = cluster[memberIndex];
                if (clusters.Count() == 1 || cluster.GetCount() == 1) {
                    // Dictionary.Add throws if the same item appears twice across the clusters.
                    scores.Add(item, 0d);
                } else {
                    double ownDistance = 0d;
                    for (int otherIndex = 0; otherIndex < cluster.GetCount(); otherIndex++) {
                        if (otherIndex != memberIndex) {
                            ownDistance += GetResult().Distance(item, cluster[otherIndex]);
                        }
                    }
                    ownDistance /= cluster.GetCount() - 1;
                    double nearestDistance = clusters.Count() == 1 ? 0d : double.MaxValue;
                    for (int otherCluster = 0; otherCluster < clusters.Count(); otherCluster++) {
                        if (otherCluster != clusterIndex) {
                            double distance = 0d;
                            double count = 0d;
                            // For an empty cluster the count stays 0, so distance becomes 0/0 =
                            // NaN. The comparison below is then false, and the cluster is ignored.
                            foreach (T other in clusters[otherCluster]) {
                                distance += GetResult().Distance(item, other);
                                count++;
                            }
                            distance /= count;
                            if (distance < nearestDistance) {
                                nearestDistance = distance;
                            }
                        }
                    }
                    double largest = Math.Max(nearestDistance, ownDistance);
                    // Example: with a = 2 and b = 6 the score is (6 − 2) / 6 ≈ 0.667. When both
                    // means are about zero the score is −1.
                    double score = Math.Abs(largest) < double.Epsilon ? -1d : (nearestDistance - ownDistance) / largest;
                    scores.Add(item, score);
                }
            }
        }
        return scores;
    }
    public double Measure(WeightedList<T> clusters) {
        // With fewer than two clusters, or no items at all, the result is NaN rather than 0.
        if (clusters.Count() < 2) {
            return double.NaN;
        }
        ICollection<double> scores = ComputeSilhouettes(clusters).Values;
        if (scores.Count == 0) {
            return double.NaN;
        }
        double sum = 0d;
        foreach (double score in scores) {
            sum += score;
        }
        return sum / scores.Count;
    }
}
