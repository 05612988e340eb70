/*
 * Both Decode overloads first turn the dash-and-dot string into plain text through the injected
 * IMorseDecoder. One overload then maps the text to glyph ids through the font's GlyphAccessor.
 * The other renders the text to a stream with RenderingUtils.DrawText.
 */
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Renderers;
using Aspose.Font.TextUtils;
using System.IO;

internal sealed class MorseTextDecoder
    : IFontMorseDecoder
{
    private readonly IMorseDecoder morseDecoder;

    private readonly FontSettingsProvider settingsProvider;

    public MorseTextDecoder(IMorseDecoder morseDecoder, FontSettingsProvider settingsProvider)
    {
        this.morseDecoder = morseDecoder;
        this.settingsProvider = settingsProvider;
    }

    public GlyphId[] Decode(string value, IFont font, MorseAlphabets morseAlphabet, char dashSymbol, char dotSymbol)
    {
        var text = this.morseDecoder.Decode(value, morseAlphabet, dashSymbol, dotSymbol);
        return font.GlyphAccessor.GetGlyphsForText(text);
    }

    public Stream Decode(string value, IFont font, double emHeight, RenderingUtils.LineSpacingType lineSpacingType, int lineLength, int lineCount, MorseAlphabets morseAlphabet, char dashSymbol, char dotSymbol)
    {
        var text = this.morseDecoder.Decode(value, morseAlphabet, dashSymbol, dotSymbol);
        // When fxp(morseAlphabet).dko() returns false, the text is reversed character by character
        // before drawing, so "ABC" becomes "CBA". The glyph-id overload never reverses.
        if (!this.settingsProvider.fxp(morseAlphabet).dko())
        {
            var chars = text.ToCharArray();
            var rev = new char[chars.Length];
            System.Array.Copy(chars, rev, chars.Length);
            System.Array.Reverse(rev);
            text = new string(rev);
        }

        // The cast requires font to be the library's Font class; any other IFont implementation
        // throws InvalidCastException here.
        return RenderingUtils.DrawText((Aspose.Font.Font)font, text, emHeight, lineSpacingType, lineLength, lineCount);
    }
}
