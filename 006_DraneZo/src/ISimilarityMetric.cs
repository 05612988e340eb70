/// <summary>
/// Scores the similarity of two TransformInput&lt;T&gt; values as a double and exposes its distance
/// comparer.
/// </summary>
internal interface ISimilarityMetric<T> {
    IDistanceMeasure<T> GetComparer();
    double ComputeSimilarity(TransformInput<T> first, TransformInput<T> second);
}
