/// <summary>
/// Bounded indexed collection whose set, insert and remove calls report success as a bool, and
/// which copies out to an array.
/// </summary>
internal interface IIndexedCollection
{
	int GetLowerBound();

	int GetUpperBound();

	hjc GetItem(int index);

	bool SetItem(int index, hjc item);

	bool InsertItem(int index, hjc item);

	bool RemoveAt(int index);

	IPdfElement[] ToArray();
}
