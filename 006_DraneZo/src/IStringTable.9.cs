/// <summary>
/// Gives a count, label, key, value and string lookups by index, and a string lookup by key.
/// </summary>
internal interface IStringTable
{
	int GetCount();

	string GetLabelAt(int index);

	string GetKeyAt(int index);

	string GetValueAt(int index);

	string GetString(int index);

	string GetString(string key);
}
