/*
 * Builds a bottom-up cluster hierarchy: every item starts as its own leaf, and the two closest
 * live clusters are joined again and again into a new node, weighted by their distance, until one
 * remains. Cluster records the cluster set after each merge as one level of a Dendrogram.
 * AddDistances computes each node's distances once through the supplied metric and stores them as
 * one row of a lower-triangular table, which FindClosestPair scans. The nodes, distances and
 * nodeCount fields are scratch state for a single Cluster call and are cleared at its end.
 */
using System.Collections.Generic;

internal sealed class AgglomerativeClusterer<T>
{
    /// <summary>
    /// Every node created so far, leaves first and merged nodes after; a slot is set to null once
    /// its node is merged, which is how the scans tell live nodes apart.
    /// </summary>
    private Rope<T>[] nodes;

    private int nodeCount;

    private double[][] distances;

    private readonly IMetricComparer<T> metric;

    public AgglomerativeClusterer(IMetricComparer<T> metric)
    {
        this.metric = metric;
    }

    public IMetricComparer<T> DistanceMetric()
    {
        return metric;
    }

    public Dendrogram<T> Cluster(System.Collections.Generic.ICollection<T> items, double threshold)
    {
        if (items.Count == 0)
        {
            return new Dendrogram<T>(0);
        }
        Rope<T>[] clusters = new Rope<T>[items.Count];
        int index = 0;
        foreach (T item in items)
        {
            clusters[index] = new Rope<T>(item, 0d);
            index++;
        }
        // n items need n-1 merges, so at most 2n-1 nodes ever exist; 3 items need 5 slots.
        nodes = new Rope<T>[clusters.Length * 2 - 1];
        distances = new double[clusters.Length * 2 - 1][];
        nodeCount = 0;
        foreach (Rope<T> cluster in clusters)
        {
            nodes[nodeCount] = cluster;
            AddDistances();
            nodeCount++;
        }
        Dendrogram<T> result = new Dendrogram<T>(clusters.Length);
        result[0] = new WeightedList<T>(clusters, threshold);
        // Each pass drops two clusters and adds one, so level k holds n-k clusters and the last
        // level holds only the root.
        for (int level = 1; level < items.Count; level++)
        {
            int first, second;
            double distance = FindClosestPair(out first, out second);
            Rope<T> left = nodes[first];
            Rope<T> right = nodes[second];
            Rope<T>[] remaining = new Rope<T>[clusters.Length - 1];
            int count = 0;
            foreach (Rope<T> cluster in clusters)
            {
                // Compared as object references so that only the two chosen instances are dropped.
                if ((object)cluster != (object)left && (object)cluster != (object)right)
                {
                    remaining[count++] = cluster;
                }
            }
            // Both slots are cleared before AddDistances so the merged node gets no distances to
            // its own parts.
            nodes[first] = null;
            nodes[second] = null;
            Rope<T> merged = new Rope<T>(left, right, distance);
            nodes[nodeCount] = merged;
            remaining[count] = merged;
            AddDistances();
            nodeCount++;
            clusters = remaining;
            result[level] = new WeightedList<T>(clusters, distance);
        }
        nodes = null;
        distances = null;
        return result;
    }

    public Dendrogram<T> Cluster(System.Collections.Generic.ICollection<T> items)
    {
        return Cluster(items, 0d);
    }

    /// <summary>
    /// The strict comparison keeps the first pair found on ties, scanning from the newest node
    /// down; first is always the larger index.
    /// </summary>
    private double FindClosestPair(out int first, out int second)
    {
        second = 0;
        first = 0;
        double best = double.MaxValue;
        for (int i = nodeCount - 1; i > 0; i--)
        {
            if (nodes[i] != null)
            {
                for (int j = 0; j < i; j++)
                {
                    if (nodes[j] != null)
                    {
                        double distance = distances[i][j];
                        if (!(best <= distance))
                        {
                            best = distance;
                            first = i;
                            second = j;
                        }
                    }
                }
            }
        }
        return best;
    }

    private void AddDistances()
    {
        distances[nodeCount] = new double[nodeCount];
        for (int i = 0; i < nodeCount; i++)
        {
            if (nodes[i] != null)
            {
                distances[nodeCount][i] = DistanceMetric().Distance(nodes[i], nodes[nodeCount]);
            }
        }
    }
}
