/// <summary>
/// Text run contract, also a PdfObject, with an enabled state, name, text, label, per-character
/// access, flag tests, a replaceable style, length, bounds, a settable key and a redeclared
/// ToString.
/// </summary>
internal interface ITextRun : PdfObject
{
	bool IsEnabled();

	void SetEnabled(bool enabled);

	string GetName();

	string GetText();

	string GetLabel();

	char GetCharAt(int index);

	bool HasFlag(int flag);

	ITextTransformer GetStyle();

	void SetStyle(ITextTransformer style);

	int GetLength();

	IPixelDataProvider GetBounds();

	void Flush();

	string GetKey();

	void SetKey(string key);

	string ToString();
}
