/// <summary>
/// Index-addressed tsp collection with a count and a capacity, whose set, insert and remove calls
/// report success as a bool.
/// </summary>
internal interface IIndexedCollection
{
	int Count();

	int Capacity();

	tsp GetItem(int index);

	bool TrySetItem(int index, tsp item);

	bool TryInsertItem(int index, tsp item);

	bool RemoveAt(int index);

	IElement[] ToArray();
}
