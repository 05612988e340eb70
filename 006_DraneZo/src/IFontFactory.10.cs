/*
 * Creates msu fonts from a name, style and flag, from a style alone, or with defaults.
 */
using DraneZo;
using System.Drawing;

internal interface IFontFactory
{
    msu CreateFont(string p0, FontStyle p1, bool p2);

    msu CreateFontWithStyle(FontStyle p0);

    msu CreateDefaultFont();
}
