/// <summary>
/// Computes a double from two strings, a double, a count and a flag.
/// </summary>
internal interface IMetricCalculator2
{
	double Calculate(string first, string second, double value, int count, bool flag);
}
