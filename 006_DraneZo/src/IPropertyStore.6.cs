/// <summary>
/// Keyed store of zqi values by lah key, with presence checks and access to the underlying store.
/// </summary>
internal interface IPropertyStore
{
	whh GetStore();

	void SetValue(lah key, zqi value);

	bool HasValue(lah key);

	zqi GetValue(lah key);
}
