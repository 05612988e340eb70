using System;
using System.Collections.Generic;

/// <summary>
/// Class for merging clusters
/// </summary>
internal sealed class HierarchicalClusterer<T>
{
    private Cluster<T>[] _clusters;
    private int _lastIndex = 0; //last index in _clusters
    private double[][] _distances;
    private readonly IDistanceMetric2<T> _metric;

    public HierarchicalClusterer(IDistanceMetric2<T> distanceCalculator)
    {
        _metric = distanceCalculator;
    }

    /// <summary>
    /// Distance calculator
    /// </summary>
    public IDistanceMetric2<T> GetMetric()
    {
        return _metric;
    }

    /// <summary>
    /// Performs clusterisation of objects
    /// </summary>
    /// <param name="source">Source collection</param>
    /// <param name="partitionLevel">Level of the initial partition</param>
    /// <returns>Dendrogram</returns>
    public SampleCollection<T> Cluster(ICollection<T> source, double partitionLevel)
    {
        // An empty source must return here, since 2*0-1 would be a negative array size below.
        if (source.Count == 0)
        {
            return new SampleCollection<T>(0);
        }

        var clusters = new Cluster<T>[source.Count];

        var i = 0;

        foreach (var temp in source)
        {            
            clusters[i] = new Cluster<T>(temp, 0.0);
            i = i + 1;
        }

        //we need only half squared matrix without main diagonal (or half triangle matrix)
        var m = 0;
        // Each of the n leaves and each of the n-1 merged clusters gets its own slot, so 2n-1
        // slots are needed; 4 items give 7 slots.
        _clusters = new Cluster<T>[clusters.Length * 2 - 1];
        _distances = new double[clusters.Length * 2 - 1][];
        _lastIndex = 0;

        foreach (var cluster in clusters)
        {
            // Each cluster is stored before ComputeDistances runs, so its distances to every
            // earlier slot are filled in.
            _clusters[_lastIndex] = cluster;
            ComputeDistances();
            _lastIndex++;
        }

        var dendrogram = new SampleCollection<T>(clusters.Length);
        dendrogram[0] = new ClusterLevel<T>(clusters, partitionLevel);

        // n-1 merges are done, so level m holds n-m clusters and the last level holds a single
        // cluster.
        for (m = 1; m < source.Count; m++)
        {
            //get clusters with minimum distance
            //(x and y - indicies in clusters)

            var distance = FindClosestPair(out var x, out var y);

            //get terms cluster form array
            //and remove clusters from next mergence
            var xcluster = _clusters[x];
            var ycluster = _clusters[y];
            
            var t = 0;
            // Each level is one shorter: the two merged clusters are dropped and the new cluster
            // goes in the last place.
            var tempClusters = new Cluster<T>[clusters.Length - 1];
            foreach (var cluster in clusters)
            {
                if (cluster != xcluster && cluster != ycluster)
                {
                    tempClusters[t++] = cluster;
                }
            }

            // Clearing the merged slots keeps them out of later searches and distance rows.
            _clusters[x] = null;
            _clusters[y] = null;

            //create new cluster
            var newCluster = new Cluster<T>(xcluster, ycluster, distance);
            _clusters[_lastIndex] = newCluster;
            tempClusters[t] = newCluster;

            ComputeDistances(); //append row and column
            _lastIndex++;

            clusters = tempClusters;
            dendrogram[m] = new ClusterLevel<T>(clusters, distance);
        }

        //free resources
        _clusters = null;
        _distances = null;
        return dendrogram;
    }

    /// <summary>
    /// Performs clusterisation of objects
    /// </summary>
    /// <param name="source">Source collection</param>
    /// <returns>Dendrogram</returns>
    public SampleCollection<T> Cluster(ICollection<T> source)
    {
        return Cluster(source, 0.0);
    }

    /// <summary>
    /// Searches for two clusters with minimum inter-cluster distance
    /// </summary>
    /// <param name="x">Index of the first cluster</param>
    /// <param name="y">Index of the second cluster</param>
    /// <returns>Minimum distance</returns>
    private double FindClosestPair(out int x, out int y)
    {
        var v1 = 0;
        var v2 = 0;
        double dmin = double.MaxValue;
        // Only pairs with j < i are scanned, so x is always the larger slot index. Only a strictly
        // smaller distance replaces the current minimum, so on ties the first pair found is kept.
        for (var i = _lastIndex - 1; i > 0; i--)
        {
            if (_clusters[i] == null)
            {
                continue;
            }

            for (var j = 0; j < i; j++)
            {
                if (_clusters[j] == null)
                {
                    continue;
                }

                var distance = _distances[i][j];
                if (dmin <= distance)
                {
                    continue;
                }

                dmin = distance;
                v1 = i;
                v2 = j;
            }
        }

        x = v1;
        y = v2;
        return dmin;
    }

    /// <summary>
    /// Compute distance between new cluster and old clusters
    /// </summary>
    private void ComputeDistances()
    {
        // Row k holds only the distances to slots 0..k-1, so the matrix is a lower triangle.
        // Entries for null slots stay 0.0 and are never read, because the search skips null slots
        // too.
        _distances[_lastIndex] = new double[_lastIndex];

        for (var i = 0; i < _lastIndex; i++)
        {
            if (_clusters[i] == null)
            {
                continue;
            }

            _distances[_lastIndex][i] = GetMetric().Distance(_clusters[i], _clusters[_lastIndex]);
        }
    }
}
