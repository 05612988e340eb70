/// <summary>
/// Scores two index values and gives access to the distance metric.
/// </summary>
internal interface ISimilarityScorer<T>
{
	IDistanceMetric<T> GetIndex();

	double Measure(IndexValue<T> first, IndexValue<T> second);
}
