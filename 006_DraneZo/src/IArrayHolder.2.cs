/// <summary>
/// Exposes indexed items by count, plus entry lookup and removal by ICacheProvider key.
/// </summary>
internal interface IArrayHolder
{
	aqc GetSchema();

	void SetContext(IContentBuilder newToken);

	string GetTitle();

	kga FindEntry(ICacheProvider key);

	void RemoveEntry(ICacheProvider key);

	int GetCount();

	yxw GetItem(int index);
}
