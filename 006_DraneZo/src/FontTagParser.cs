/*
 * Parses tagged text: it removes the first eight characters and splits the rest on braces,
 * dropping empty pieces. The first four pieces give the font name, family, bold and italic values,
 * which set the context's font family and style. The text after the fourth brace delimiter becomes
 * the content, and Parse returns null.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontTagParser : LocalizedParser
{
    public override bool CanParse(string text)
    {
        return text.StartsWith(StringDecoder2.GetString(1579452611));
    }

    public override ParseResult Parse(string text)
    {
        // Fewer than four non-empty brace groups make the parts indexing throw.
        text = text.Substring(8).Trim();
        char[] braces = new char[] { '{', '}' };
        string[] parts = LayoutUtils.RemoveEmptyStrings(text.Split(braces));
        string fontName = parts[0].Trim();
        string family = parts[1].Trim();
        string bold = parts[2].Trim();
        string italic = parts[3].Trim();
        Context.SetFontFamily(LayoutUtils.LookupTranslation(family, fontName), true);
        FontStyle style = LayoutUtils.ParseBoldStyle(bold) | LayoutUtils.ParseItalicStyle(italic);
        Context.SetFontStyle(style, true);
        int index = LayoutUtils.IndexOfNthDelimiter(text, LayoutUtils.DelimiterPair.Braces, 4);
        SetContent(LayoutUtils.TrimAfterMarker(text.Substring(index)));
        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> parsers)
    {
        // Dictionary.Add throws if this key is already registered.
        parsers.Add(StringDecoder2.GetString(1579452611), this);
    }
}
