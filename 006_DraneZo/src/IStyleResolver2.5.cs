/*
 * Resolves style, font and color names through a locale table, with a settable culture and font
 * name and a cache that can be cleared.
 */
using System.Globalization;

internal interface IStyleResolver2
{
    void SetCulture(System.Globalization.CultureInfo culture);
    vas ResolveStyle(string name, ILocaleTable table);
    void SetFontName(string fontName);
    vas ResolveFont(string name, ILocaleTable table);
    vas ResolveColor(string name, ILocaleTable table);
    void ClearCache();
}
