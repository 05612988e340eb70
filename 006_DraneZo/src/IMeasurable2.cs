/// <summary>
/// For items of type T, returns an ordering comparer and measures a sample as a double.
/// </summary>
internal interface IMeasurable2<T>
{
	IOrderComparer<T> GetItems();
	double Measure(Sample<T> sample);
}
