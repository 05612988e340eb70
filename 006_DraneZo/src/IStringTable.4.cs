/// <summary>
/// Indexed string table with get, set, add and remove; SetString takes the value before the index,
/// and GetBytes returns a byte form.
/// </summary>
internal interface IStringTable
{
	string GetString(int index);

	void SetString(string value, int index);

	void AddString(string value);

	void RemoveString(int index);

	string this[int index]
	{
		get;
		set;
	}

	byte[] GetBytes();
}
