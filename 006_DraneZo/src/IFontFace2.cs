/// <summary>
/// Describes a font face: its FontProgramType, and its display, PostScript and full names, which
/// can be set. It also gives metrics, glyph and character maps, the glyph count, and related
/// tables. GetFontProgram returns the program for the requested format.
/// </summary>
internal interface IFontFace2
{
	FontProgramType GetFontKind();

	string GetDisplayName();

	void SetDisplayName(string name);

	FontMetrics GetMetrics();

	string GetPostScriptName();

	void SetPostScriptName(string name);

	string GetFullName();

	void SetFullName(string name);

	CharacterMap GetGlyphs();

	CharacterMap GetCharacterMap();

	int GetGlyphCount();

	IGeometryCalc GetGeometry();

	IObjectTable GetFeatures();

	IFontProvider GetHinting();

	FontInfo GetOutline();

	IStreamWriter GetMetadata();

	EventArgsA GetFontProgram(FontProgramType kind);
}
