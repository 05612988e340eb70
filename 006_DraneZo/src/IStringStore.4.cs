/// <summary>
/// String store contract with a length, lookup by index, keyed get, set and remove, and clearing.
/// </summary>
internal interface IStringStore
{
	long GetLength();

	string GetString(long index);

	string GetKey(string key);

	void SetString(string key, string value);

	void Remove(string key);

	void Clear();
}
