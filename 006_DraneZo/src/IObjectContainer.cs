/// <summary>
/// Page cursor exposing entries and children by position, content, a text cursor, filters, locking,
/// key formatting and item setting.
/// </summary>
internal interface IObjectContainer : IPageCursor
{
	object GetEntry(int cur);

	object GetContent();

	ITextRangeCursor GetCursor();

	IValueConverter2 GetFilters();

	void SetLocked(bool value);

	object GetChild(int pos);

	string FormatKey(object startmark, object endmark);

	void SetItem(object index, int startpos, int endpos, object data);
}
