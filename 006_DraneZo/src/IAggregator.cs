/// <summary>
/// Creates a distance-measure accumulator for T and scores a Clusters&lt;T&gt; grouping as a
/// double.
/// </summary>
internal interface IAggregator<T>
{
    IDistanceMeasure<T> CreateAccumulator();

    double Measure(Clusters<T> clusters);
}
