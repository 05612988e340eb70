/*
 * Creates font handles by family name and style, by style alone, or as a fallback.
 */
using System.Drawing;

internal interface IFontFactory2
{
    FontHandle CreateFont(string familyName, FontStyle style, bool embed);
    FontHandle CreateDefault(FontStyle style);
    FontHandle CreateFallback();
}
