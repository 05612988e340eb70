/// <summary>
/// Generic container of reference types that reports a count, removes an item by index or clears
/// everything.
/// </summary>
internal interface IContainer2<T> where T : class
{
	int GetCount();

	void RemoveAt(int index);

	void Clear();
}
