/*
 * Resolves font names, returns font bytes, and creates a font handle from family, size and style;
 * LoadFontData is marked hidden from the API.
 */
using System.Drawing;

internal interface IFontProvider
{
	string ResolveFontName(string name);

	byte[] GetFontData(string name);

	[ApiHidden(true)]
	byte[] LoadFontData(string name);

	FontHandle CreateFont(string family, float size, FontStyle style);
}
