/// <summary>
/// Reports a count, a double ratio and the index of an efc item.
/// </summary>
internal interface IMetricsProvider
{
	int GetCount();

	double GetRatio();

	int GetIndexOf(efc item);
}
