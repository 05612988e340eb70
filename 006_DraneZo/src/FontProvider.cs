/*
 * Creates fonts through an IFontCatalog and memoizes them per RunProperties, so repeated requests
 * for equal run properties return the same TextFont instance.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontProvider : IStreamFactory
{
    private readonly IFontCatalog _fontCatalog;
    private Dictionary<RunProperties, TextFont> _cache = new Dictionary<RunProperties, TextFont>();

    public FontProvider(IFontCatalog editorApi)
    {
        this._fontCatalog = editorApi;
    }

    public TextFont GetFont(RunProperties textState)
    {
        TextFont font;

        // Cache hits depend on how RunProperties implements equality and hashing. On a miss, the
        // family name, the size converted to float and the style are passed to the catalog, and
        // the result is stored.
        if (_cache.ContainsKey(textState))
        {
            font = _cache[textState];
        }
        else
        {
            string fontFamily = textState.GetLatinFont().GetName();
            var size = (float)textState.GetFontSize().GetValue();
            FontStyle style = textState.GetFontStyle();

            font = _fontCatalog.CreateFont(fontFamily, size, style);
            _cache[textState] = font;
        }

        return font;
    }
}
