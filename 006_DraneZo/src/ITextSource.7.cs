/// <summary>
/// A PDF node that carries text in raw, display and decoded forms, with an encoded flag, a
/// formatter and character codes.
/// </summary>
internal interface ITextSource : IPdfNode
{
	bool IsEncoded();

	void SetEncoded(bool p0);

	string GetText();

	string GetRawText();

	string GetDisplayText();

	char GetChar(int p0);

	bool IsWhiteSpace(int p0);

	ITextFormatter3 GetFormatter();

	void SetFormatter(ITextFormatter3 p0);

	int GetLength();

	IUintSource GetCodes();

	void Decode();

	string GetValue();

	void SetValue(string p0);

	string GetFontName();

	string ToString();
}
