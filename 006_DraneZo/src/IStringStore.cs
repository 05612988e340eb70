/// <summary>
/// String map with a long count, indexed read, keyed lookup, set, remove and clear.
/// </summary>
internal interface IStringStore
{
	long Count();

	string Read(long index);

	string Lookup(string key);

	void Set(string key, string value);

	void Remove(string key);

	void Clear();
}
