/// <summary>
/// Reports a count, a double value and the index of a vo item.
/// </summary>
internal interface INumericSource
{
	int GetCount();

	double GetValue();

	int IndexOf(vo item);
}
