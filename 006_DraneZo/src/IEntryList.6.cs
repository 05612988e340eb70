/// <summary>
/// Open and closed status queries, plus adding and removing entries by string.
/// </summary>
internal interface IEntryList
{
	bool IsOpen();

	bool IsClosed();

	void Add(string p0);

	void Remove(string p0);
}
