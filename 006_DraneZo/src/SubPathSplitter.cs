/*
 * Groups OrderedElement paths by agglomerative clustering and returns one level of the result as
 * SubPathGroup entries, each holding a cluster's bounding rectangle and the items from
 * GetPreviousItems. The constructor builds every scorer around one shared OrderedElement distance
 * metric. SplitAtRatio picks the level from a fraction of the level count, while GetPrimaryGroups
 * lets separation, silhouette and cluster-index scores vote. ToElement and GetBounds let a
 * multi-member cluster be measured as one small element.
 */
using System;
using System.Collections.Generic;
using DraneZo.Vector;
using DraneZo;

internal sealed class SubPathSplitter
{
    private readonly IMetricComparer<OrderedElement> distanceMetric;
    private readonly SilhouetteCalculator<OrderedElement> silhouette;
    private readonly ClusterSeparation<OrderedElement> separation;
    private readonly ClusterIndexCalculator<OrderedElement> clusterIndexCalculator;
    public SubPathSplitter()
    {
        // One default OrderedElement serves as the distance metric for all four helpers, so
        // clustering and scoring measure distance the same way.
        IDistanceMetric<OrderedElement> element = new OrderedElement();
        distanceMetric = new KernelAverager<OrderedElement>(element);
        silhouette = new SilhouetteCalculator<OrderedElement>(element);
        separation = new ClusterSeparation<OrderedElement>(element);
        // The index calculator needs one element per cluster, which ToElement supplies.
        clusterIndexCalculator = new ClusterIndexCalculator<OrderedElement>(element, new Selector2<OrderedElement>(ToElement));
    }
    public List<SubPathGroup> SplitAtRatio(ICollection<OrderedElement> paths, double portion)
    {
        var algo = new AgglomerativeClusterer<OrderedElement>(distanceMetric);
        var clusters = algo.Cluster(paths);
        // With 5 levels and portion 0.5 the index is 2; values above 1 select the last level and
        // negative values the first.
        int clusterIndex = GetClusterIndex(portion, clusters.Count());
        var densestCluster = clusters[clusterIndex];
        return BuildGroups(densestCluster);
    }
    public List<SubPathGroup> GetPrimaryGroups(ICollection<OrderedElement> paths)
    {
        // Empty input returns an empty list before any clusterer is built.
        if (paths.Count == 0)
        {
            return new List<SubPathGroup>(0);
        }
        var algo = new AgglomerativeClusterer<OrderedElement>(distanceMetric);
        var clusters = algo.Cluster(paths);
        int clusterIndex;
        // A last level whose weight IsWithinTolerance accepts against 0 with tolerance 1 is used
        // directly, skipping the scoring.
        if (CommonHelpers.IsWithinTolerance(clusters[clusters.Count() - 1].Weight(), 0, 1))
            clusterIndex = clusters.Count() - 1;
        else
            clusterIndex = SelectBestCluster(clusters);
        var densestCluster = clusters[clusterIndex];
        return BuildGroups(densestCluster);
    }
    private int GetClusterIndex(double portion, int clustersCount)
    {
        while (portion > 1.0)
        {
            return clustersCount - 1;
        }
        while (portion < 0)
        {
            return 0;
        }
        // Math.Round rounds halves to even: 2 levels with portion 0.5 give round(0.5) = 0, while 4
        // levels give round(1.5) = 2.
        return (int)Math.Round((clustersCount - 1) * portion);
    }
    private List<SubPathGroup> BuildGroups(WeightedList<OrderedElement> cluster)
    {
        Rope<OrderedElement> curve = default;
        var curves = new List<SubPathGroup>();
        foreach (Rope<OrderedElement> item in cluster)
        {
            curve = item;
            var newItem = new SubPathGroup(GetBounds(curve), curve.GetPreviousItems());
            curves.Add(newItem);
        }
        return curves;
    }
    private static OrderedElement ToElement(Rope<OrderedElement> cluster)
    {
        // A single-member cluster is its own element; larger ones become a 1x1 rectangle centred
        // on their bounds, e.g. bounds (0,0)-(10,4) give (4.5,1.5)-(5.5,2.5).
        if (cluster.GetCount() == 1)
            return cluster[0];
        var b = GetBounds(cluster);
        double cX = b.LLX + (b.URX - b.LLX) / 2;
        double cY = b.LLY + (b.URY - b.LLY) / 2;
        return new OrderedElement(new Rectangle(cX - 0.5, cY - 0.5, cX + 0.5, cY + 0.5, true));
    }
    internal static Rectangle GetBounds(IEnumerable<OrderedElement> paths)
    {
        // With no paths the rectangle keeps MaxValue lows and MinValue highs.
        double x1 = double.MaxValue, y1 = double.MaxValue, x2 = double.MinValue, y2 = double.MinValue;
        foreach (var path in paths)
        {
            if (path.GetBoundingBox().LLX < x1)
                x1 = path.GetBoundingBox().LLX;
            if (path.GetBoundingBox().LLY < y1)
                y1 = path.GetBoundingBox().LLY;
            if (path.GetBoundingBox().URX > x2)
                x2 = path.GetBoundingBox().URX;
            if (path.GetBoundingBox().URY > y2)
                y2 = path.GetBoundingBox().URY;
        }
        return new Rectangle(x1, y1, x2, y2, true);
    }
    private int SelectBestCluster(Dendrogram<OrderedElement> clusters)
    {
        int idx;
        // Each list scores the levels, with the level count as the limit passed to FindNeighbors.
        var separations = clusters.FindNeighbors((IProjector<OrderedElement>)separation, (uint)clusters.Count());
        var silhouettes = clusters.FindNeighbors((IProjector<OrderedElement>)silhouette, (uint)clusters.Count());
        var indices = clusters.FindNeighbors((IProjector<OrderedElement>)clusterIndexCalculator, (uint)clusters.Count());
        // Separation and silhouette favour their highest score, the cluster index its smallest
        // absolute value.
        GetMaxIndex(separations, out int sIndex);
        GetMaxIndex(silhouettes, out int hIndex);
        GetMinIndex(indices, AbsoluteValue, out int aIndex);
        var sCluster = new IndexedGroup(sIndex, separations[sIndex].GetItem());
        var aCluster = new IndexedGroup(aIndex, indices[aIndex].GetItem());
        var hCluster = new IndexedGroup(hIndex, silhouettes[hIndex].GetItem());
        var bestCluster = SelectConsensus(sCluster, aCluster, hCluster);
        idx = -1;
        // The winner is located again by reference in the dendrogram rather than by its score-list
        // position; if no level is that same object, -1 is returned.
        for (int i = 0; i < clusters.Count(); i++)
        {
            if (object.ReferenceEquals(clusters[i], bestCluster.Group))
            {
                idx = i;
                break;
            }
        }
        return idx;
    }
    private IndexedGroup SelectConsensus(IndexedGroup item1, IndexedGroup item2, IndexedGroup item3)
    {
        // When two of the three agree on an index, that choice wins, e.g. indices 4, 1, 4 return
        // item1 and 1, 4, 4 return item2.
        if (item1.Index == item2.Index || item1.Index == item3.Index)
            return item1;
        if (item1.Index == item2.Index || item1.Index == item3.Index)
            return item1;
        if (item2.Index == item3.Index)
            return item2;
        // With three different indices the median wins: 2, 5, 3 give max 5, min 2, mid 10 - 5 - 2
        // = 3, so item3.
        var maxIndex = Math.Max(Math.Max(item1.Index, item2.Index), item3.Index);
        var minIndex = Math.Min(Math.Min(item1.Index, item2.Index), item3.Index);
        var mid = item1.Index + item2.Index + item3.Index - maxIndex - minIndex;
        if (item1.Index == mid)
            return item1;
        if (item2.Index == mid)
            return item2;
        if (item3.Index == mid)
            return item3;
        return item1;
    }
    private void GetMaxIndex(IList<ScoredValue<OrderedElement>> list, out int index)
    {
        // The strict comparison keeps the first of equal maxima; an empty list leaves index 0.
        index = 0;
        var max = double.MinValue;
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (item.GetWeight() > max)
            {
                max = item.GetWeight();
                index = i;
            }
        }
    }
    private void GetMinIndex(IList<ScoredValue<OrderedElement>> list, Func<double, double> selector, out int index)
    {
        // The selector is applied before comparing, and ties keep the earliest position.
        index = 0;
        var min = double.MaxValue;
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            var val = selector(item.GetWeight());
            if (val < min)
            {
                min = val;
                index = i;
            }
        }
    }
    private static double AbsoluteValue(double val)
    {
        return Math.Abs(val);
    }
    private sealed class IndexedGroup
    {
        public int Index;
        public WeightedList<OrderedElement> Group;
        public IndexedGroup(int index, WeightedList<OrderedElement> group)
        {
            Index = index;
            Group = group;
        }
    }
}
