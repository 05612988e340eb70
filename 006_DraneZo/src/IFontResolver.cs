/// <summary>
/// Maps a font name to a resolved name, raw font bytes, embedded font bytes, or a StyledFont at a
/// given size and style.
/// </summary>
internal interface IFontResolver
{
	string ResolveName(string name);

	byte[] LoadFontData(string name);

	[ElementTagAttribute(true)]
	byte[] LoadEmbeddedFont(string name);

	StyledFont CreateFont(string name, float size, System.Drawing.FontStyle style);
}
