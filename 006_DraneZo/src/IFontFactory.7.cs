/*
 * Creates font faces in three ways: from a name, style and embed flag, from a style alone, or as a
 * default.
 */
using System.Drawing;

internal interface IFontFactory
{
    IFontFace CreateFont(string name, FontStyle style, bool embed);
    IFontFace CreateStyledFont(FontStyle style);
    IFontFace CreateDefaultFont();
}
