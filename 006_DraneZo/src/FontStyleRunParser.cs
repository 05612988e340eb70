/*
 * Handles a style or font-family control word inside text. It finds the marker whose prefix starts
 * the word, reads the token that follows, and parses that token again through the owner with a
 * font built from the marker's family and style at the current font size. IsMatch tells the caller
 * whether any marker applies, and BuildItems stores the advanced position in currentDepth.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class FontStyleRunParser : ContentProcessor4
{
    public override List<ParseResult> BuildItems(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int position)
    {
        // FindMarker returns null for an unknown word, so callers are expected to check IsMatch
        // first.
        FontStyleMarker marker = FindMarker(RtfParser.ReadControlWord(text[position..]));
        position += marker.GetPrefix().Length;
        string rest = text[position..];
        StringBuilder builder = new StringBuilder();
        int length = RtfParser.ReadToken(rest, builder, false);
        string name = marker.GetFontFamily();
        FontStyle style = marker.GetStyle();
        FontDescriptor styledFont = new FontDescriptor(name, style, font.GetFontSize());
        List<ParseResult> result = owner.ParseText(builder.ToString(), styledFont, cursor, true);
        builder.Remove(0, builder.Length);
        // Position ends on the last character of the token, not one past it. For example, with the
        // run at 10, a 3-character prefix and a token length of 5, position becomes 13 and then
        // 17.
        position += length - 1;
        currentDepth = position;
        return result;
    }

    /// <summary>
    /// The first marker in list order whose prefix starts the text wins, so where prefixes overlap,
    /// the order of AllMarkers decides the result.
    /// </summary>
    private static FontStyleMarker FindMarker(string text)
    {
        FontStyleMarker result = null;
        foreach (FontStyleMarker marker in FontStyleMarker.GetAll())
        {
            if (!text.StartsWith(marker.GetPrefix()))
            {
                continue;
            }
            result = marker;
            break;
        }
        return result;
    }

    public override bool IsMatch(string text)
    {
        return FindMarker(text) != null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsContainer()
    {
        return false;
    }

    private sealed class FontStyleMarker
    {
        private readonly string prefix;

        private readonly string fontFamily;

        private readonly FontStyle style;

        private FontStyleMarker(string prefix, string fontFamily, FontStyle style)
        {
            this.prefix = prefix;
            this.fontFamily = fontFamily;
            this.style = style;
        }

        /// <summary>
        /// The first four markers share one family string and differ only in style, and
        /// ItalicMarker and EmphasisMarker both give italic.
        /// </summary>
        private static readonly FontStyleMarker ItalicMarker = new FontStyleMarker(StringDecoder2.GetString(1579459877), StringDecoder2.GetString(1579504415), FontStyle.Italic);

        private static readonly FontStyleMarker RegularMarker = new FontStyleMarker(StringDecoder2.GetString(1579459895), StringDecoder2.GetString(1579504415), FontStyle.Regular);

        private static readonly FontStyleMarker EmphasisMarker = new FontStyleMarker(StringDecoder2.GetString(1579460037), StringDecoder2.GetString(1579504415), FontStyle.Italic);

        private static readonly FontStyleMarker BoldMarker = new FontStyleMarker(StringDecoder2.GetString(1579460059), StringDecoder2.GetString(1579504415), FontStyle.Bold);

        /// <summary>
        /// Family markers switch the font family and set the style to regular.
        /// </summary>
        private static readonly FontStyleMarker FamilyMarkerA = new FontStyleMarker(StringDecoder2.GetString(1579460073), StringDecoder2.GetString(1579460095), FontStyle.Regular);

        private static readonly FontStyleMarker FamilyMarkerB = new FontStyleMarker(StringDecoder2.GetString(1579459998), StringDecoder2.GetString(1579460012), FontStyle.Regular);

        private static readonly FontStyleMarker FamilyMarkerC = new FontStyleMarker(StringDecoder2.GetString(1579459663), StringDecoder2.GetString(1579459676), FontStyle.Regular);

        private static readonly FontStyleMarker FamilyMarkerD = new FontStyleMarker(StringDecoder2.GetString(1579459705), StringDecoder2.GetString(1579459593), FontStyle.Regular);

        private static readonly FontStyleMarker FamilyMarkerE = new FontStyleMarker(StringDecoder2.GetString(1579459612), StringDecoder2.GetString(1579459602), FontStyle.Regular);

        /// <summary>
        /// This array order is the matching order that FindMarker uses.
        /// </summary>
        private static readonly FontStyleMarker[] AllMarkers = new FontStyleMarker[9] { ItalicMarker, RegularMarker, EmphasisMarker, BoldMarker, FamilyMarkerA, FamilyMarkerB, FamilyMarkerC, FamilyMarkerD, FamilyMarkerE };

        public string GetPrefix()
        {
            return prefix;
        }

        public string GetFontFamily()
        {
            return fontFamily;
        }

        public FontStyle GetStyle()
        {
            return style;
        }

        public static IEnumerable<FontStyleMarker> GetAll()
        {
            return AllMarkers;
        }
    }
}
