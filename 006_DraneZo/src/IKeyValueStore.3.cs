/// <summary>
/// Minimal string-keyed store: it checks whether a key is present and sets an object value.
/// </summary>
internal interface IKeyValueStore
{
	bool ContainsKey(string key);

	void SetValue(string key, object value);
}
