/// <summary>
/// Loads a FontFile from a path string.
/// </summary>
internal interface IFontLoader
{
	FontFile LoadFont(string path);
}
