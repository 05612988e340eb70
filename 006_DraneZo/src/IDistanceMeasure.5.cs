/// <summary>
/// Generic measure that gives a double distance between two data points and creates a score
/// comparer index.
/// </summary>
internal interface IDistanceMeasure<T>
{
	IScoreComparer<T> CreateIndex();

	double Distance(DataPoint<T> first, DataPoint<T> second);
}
