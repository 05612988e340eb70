/// <summary>
/// Container of reference-type items with a settable count and Clear.
/// </summary>
internal interface IBoundedList<T> where T : class
{
	int GetCount();

	void SetCount(int count);

	void Clear();
}
