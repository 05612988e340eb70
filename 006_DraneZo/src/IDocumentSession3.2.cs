/// <summary>
/// Registers named, typed values and exposes them by count, by index or through a query.
/// </summary>
internal interface IDocumentSession3 : IValueAccessor
{
	int GetCount();

	void Register(string name, string type, string source, ParsedValue value);

	cll GetItem(int index);

	ResultSource<object> Query(bool includeAll);
}
