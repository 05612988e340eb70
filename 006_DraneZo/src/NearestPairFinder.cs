/// <summary>
/// Measures the distance between two ropes as the smallest metric distance over every pair, with
/// one item from each rope. For example, with absolute difference as the metric, {0, 5} and {3, 9}
/// give 2.
/// </summary>
internal sealed class NearestPairFinder<T0> : IMetricComparer<T0>
{
    private readonly IDistanceMetric<T0> metric;

    public NearestPairFinder(IDistanceMetric<T0> distanceMetric)
    {
        metric = distanceMetric;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T0> Kernel()
    {
        return metric;
    }

    public double Distance(Rope<T0> item1, Rope<T0> item2)
    {
        // Starting at double.MaxValue lets any real distance replace it; if either rope is empty,
        // MaxValue is returned.
        var distMatrix = double.MaxValue;

        T0 tmpItem = default(T0);
        var __pnvarCheckForHausdorff0__ = item1

                                          ;



        foreach (var tmpItem2 in __pnvarCheckForHausdorff0__)
        {
            tmpItem = tmpItem2;
            var __pnvarCheckForHausdorff1__ = item2

                                              ;



            foreach (var tmpItem3 in __pnvarCheckForHausdorff1__)
            {
                // Every item of item1 is compared with every item of item2, so the cost grows with
                // the product of their lengths.
                var tmpVal2 = Kernel().Distance(tmpItem, tmpItem3);
                if (tmpVal2 < distMatrix)
                {
                    distMatrix = tmpVal2;
                }
            }
        }

        return distMatrix;
    }
}
