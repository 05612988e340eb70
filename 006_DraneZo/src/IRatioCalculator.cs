/// <summary>
/// Single method that maps a double value to a computed ratio.
/// </summary>
internal interface IRatioCalculator
{
	double ComputeRatio(double value);
}
