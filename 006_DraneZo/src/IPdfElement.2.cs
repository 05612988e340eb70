/// <summary>
/// PDF element with settable name, title and label, font and text formats, colors, index, style,
/// destination, section, target and flags; Resolve maps a FontFormat to a parser.
/// </summary>
internal interface IPdfElement
{
	FontFormat GetFontFormat();

	string GetName();

	void SetName(string name);

	ilm GetDestination();

	string GetTitle();

	void SetTitle(string title);

	string GetLabel();

	void SetLabel(string label);

	fge GetBorderColor();

	fge GetColor();

	int GetIndex();

	INumericState2 GetStyle();

	IHandleTable GetSection();

	IPathProvider GetTarget();

	FontFile2 GetTextFormat();

	tlp GetFlags();

	FontNameParser Resolve(FontFormat format);
}
