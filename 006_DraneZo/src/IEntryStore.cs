/// <summary>
/// Store of named entries read by long index, with rename, remove and clear.
/// </summary>
internal interface IEntryStore
{
	long GetCount();

	string GetNameAt(long index);

	string ResolveName(string name);

	void Rename(string oldName, string newName);

	void Remove(string name);

	void Clear();
}
