/// <summary>
/// Disposable holder for a DateTime, its time offset and a text form.
/// </summary>
internal interface IDateHolder : System.IDisposable
{
	System.DateTime GetValue();

	void SetValue(System.DateTime value);

	System.TimeSpan GetOffset();

	void SetOffset(System.TimeSpan offset);

	IBookmarkItem GetText();

	void SetText(IBookmarkItem text);
}
