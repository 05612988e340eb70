/// <summary>
/// Indexed string list with an Item indexer and conversion to bytes; SetString takes the value
/// before the index, the reverse of the indexer's order.
/// </summary>
internal interface IStringTable
{
	string GetString(int index);

	void SetString(string value, int index);

	void AddString(string value);

	void RemoveAt(int index);

	[System.Runtime.CompilerServices.IndexerName("Item")]
	string this[int index]
	{
		get;
		set;
	}

	byte[] ToBytes();
}
