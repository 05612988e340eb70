/// <summary>
/// A document object that holds text and has a gettable and settable value and a string form.
/// </summary>
internal interface ITextRun : IDocumentObject
{
	string GetText();

	string GetValue();

	void SetValue(string value);

	string ToString();
}
