/// <summary>
/// Extends IFontFace2 with a FontFile, a font program getter that takes no format, and a font name
/// that can be set.
/// </summary>
internal interface IFontSource3 : IFontFace2
{
	FontFile GetFontFile();

	EventArgsA GetFontProgram();

	string GetFontName();

	void SetFontName(string name);
}
