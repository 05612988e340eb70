/// <summary>
/// Indexed string list with get, insert, add and remove methods, an indexer, and export to a byte
/// array.
/// </summary>
internal interface IStringList
{
	string GetAt(int index);

	void InsertAt(string value, int index);

	void Add(string value);

	void RemoveAt(int index);

	string this[int index] { get; set; }

	byte[] GetBytes();
}
