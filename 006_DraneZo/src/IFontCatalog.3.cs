/*
 * Looks up a FontEntry by name and System.Drawing style, by style alone, or as the default.
 */
using System.Drawing;

interface IFontCatalog
{
    FontEntry GetFont(string name, FontStyle style, bool exactMatch);
    FontEntry GetFontByStyle(FontStyle style);
    FontEntry GetDefaultFont();
}
