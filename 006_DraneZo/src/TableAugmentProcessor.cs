/*
 * Defines two independent types. PairResultFactory reads one record from each of two readers for
 * the same session and joins them in a ChainedResolver2. ClusterIndexCalculator scores a
 * clustering as the negated ratio of squared within-cluster spread to item count times the
 * smallest squared centroid separation, so tighter and better separated clusters score higher.
 */
using System;
using System.Collections.Generic;

internal sealed class PairResultFactory : BuilderBase, IRecordReader2, IBuildable
{
    private readonly IDocumentReader primaryReader;
    private readonly INodeFactory nodeFactory;
    public PairResultFactory(IDocumentReader reader, INodeFactory factory)
    {
        primaryReader = reader;
        nodeFactory = factory;
    }
    public IDomImplementation ReadRecord(DocumentSession2 session)
    {
        // The primary reader runs before the node factory, and the resolver receives the two
        // records in that order.
        DocumentFactoryBase first = (DocumentFactoryBase)(object)primaryReader.ReadRecord(session);
        DocumentFactoryBase second = (DocumentFactoryBase)(object)nodeFactory.ReadRecord(session);
        return new ChainedResolver2(session, first, second);
    }
}

internal sealed class ClusterIndexCalculator<T> : IProjector<T>
{
    private readonly Selector2<T> centroidSelector;
    private readonly IDistanceMetric<T> metric;
    public ClusterIndexCalculator(IDistanceMetric<T> distanceMetric, Selector2<T> selector)
    {
        centroidSelector = selector;
        metric = distanceMetric;
    }
    public IDistanceMetric<T> GetResult()
    {
        return metric;
    }
    public double Measure(WeightedList<T> clusters)
    {
        if (clusters.Count() < 2)
        {
            // With fewer than two clusters there is no pair of centroids to compare, so the score
            // is NaN.
            return double.NaN;
        }
        int i;
        List<T> centroids = new List<T>();
        foreach (Rope<T> cluster in clusters)
        {
            // centroids[i] must line up with clusters[i], which relies on the list's enumeration
            // order matching its indexer order.
            centroids.Add(centroidSelector(cluster));
        }
        {
            int j;
            int totalCount = 0;
            {
                double spread = 0d;
                {
                    double minSeparation = double.MaxValue;
                    for (i = 0; i < clusters.Count(); i++)
                    {
                        totalCount += clusters[i].GetCount();
                        double separation;
                        foreach (T item in clusters[i])
                        {
                            double distance = GetResult().Distance(item, centroids[i]);
                            spread += distance * distance;
                        }
                        for (j = i + 1; j < clusters.Count(); j++)
                        {
                            separation = GetResult().Distance(centroids[i], centroids[j]);
                            minSeparation = Math.Min(minSeparation, separation * separation);
                        }
                    }
                    // With a metric returning |a - b|, clusters {0, 2} and {10} have centroids 1
                    // and 10. Spread is 1 + 1 + 0 = 2, there are 3 items, and the minimum squared
                    // separation is 81, so the result is -2/243 ≈ -0.0082. Two equal centroids
                    // make the divisor 0, which gives -Infinity, or NaN when spread is 0.
                    return -spread / (totalCount * minSeparation);
                }
            }
        }
    }
}
