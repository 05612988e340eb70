/// <summary>
/// Indexed string store with insert, append, removal, an indexer and a byte export.
/// </summary>
internal interface IItemStore
{
	string GetAt(int index);

	void Insert(string item, int index);

	void Add(string item);

	void RemoveAt(int index);

	string this[int index] { get; set; }

	byte[] GetBytes();
}
