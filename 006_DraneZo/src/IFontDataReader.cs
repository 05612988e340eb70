/// <summary>
/// Reads a font stream as raw bytes, an object, font data or a font name; the last two also take a
/// name and a size.
/// </summary>
internal interface IFontDataReader
{
	byte[] ReadBytes(FontStream stream);

	object ReadObject(FontStream stream);

	FontData ReadFont(FontStream stream, string name, double size);

	string ReadFontName(FontStream stream, string name, double size);
}
