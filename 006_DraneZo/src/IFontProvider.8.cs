/*
 * Contract that supplies a FontHandle by name and System.Drawing FontStyle, by style alone, or as
 * a default.
 */
using System.Drawing;

internal interface IFontProvider
{
	FontHandle GetFont(string name, FontStyle style, bool exact);

	FontHandle GetFontByStyle(FontStyle style);

	FontHandle GetDefaultFont();
}
