/// <summary>
/// Generic contract that returns a distance metric and measures an fpq range as a double.
/// </summary>
internal interface IRangeProvider<T>
{
	IDistanceMetric2<T> GetRange();

	double MeasureRange(fpq<T> range);
}
