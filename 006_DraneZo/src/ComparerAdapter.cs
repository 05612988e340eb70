/*
 * Turns a distance between single elements into a distance between two ropes: the largest element
 * distance over every pair, with the first rope in the outer loop.
 */
using System.Numerics;

internal sealed class ComparerAdapter<T> : IMetricComparer<T>
{
    private readonly IDistanceMetric<T> kernel;

    public ComparerAdapter(IDistanceMetric<T> payloadDistance) { kernel = payloadDistance; }

    [System.Runtime.CompilerServices.SpecialName]
    public IDistanceMetric<T> Kernel() => kernel;

    public double Distance(Rope<T> first, Rope<T> second)
    {
        // Returned unchanged when either rope is empty; with pair distances 1, 4 and 2 the result
        // is 4.
        double maxDistance = double.MinValue;
        foreach (T vector1 in first)
        {
            foreach (T vector in second)
            {
                double distance = Kernel().Distance(vector1, vector);
                if (distance > maxDistance)
                    maxDistance = distance;
            }
        }

        return maxDistance;
    }
}
