/// <summary>
/// PDF node contract with a double size and a font name, each readable and writable.
/// </summary>
internal interface IMeasuredText : IPdfNode
{
	double GetSize();

	void SetSize(double size);

	string GetFontName();

	void SetFontName(string fontName);
}
