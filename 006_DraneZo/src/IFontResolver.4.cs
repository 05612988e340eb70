/*
 * Resolves a font name to a file path, to raw bytes, or to a font object at a given size and
 * System.Drawing style.
 */
using System.Drawing;

internal interface IFontResolver
{
    string ResolveFontPath(string fontName);

    byte[] LoadFontBytes(string fontName);

    [mfw(true)]
    byte[] LoadFontData(string fontName);

    gds ResolveFont(string fontName, float size, FontStyle style);
}
