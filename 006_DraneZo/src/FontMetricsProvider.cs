/*
 * Exposes a TextFont's metrics through the GuessGame interface. Each font-unit value is multiplied
 * by the requested size and divided by the font's units per em over 1000. Character lookups go
 * through the font's symbol map, which supplies a fallback entry for unknown characters. The
 * word-game members return fixed values: no hidden word, and never ready.
 */
using System.Collections.Generic;

internal sealed class FontMetricsProvider : GuessGame
{
    private TextFont _font;
    private float _unitsScale;
    private string _name;

    public FontMetricsProvider(TextFont font, string name)
    {
        _font = font;
        // For a font with 2048 units per em this is 2.048, so an ascender of 1900 at size 12 gives
        // 1900 * 12 / 2.048 = 11132.8, which GetIndex truncates to 11132.
        _unitsScale = _font.GetFont().GetUnitsPerEm() / 1000f;
        _name = name;
    }

    public override string GetHiddenWord()
    {
        return null;
    }

    public override char NormalizeChar(char c)
    {
        SymbolMap map = _font.GetFont().GetSymbolMap();
        return map.GetEntryOrFallback(c).GetUnicode();
    }

    public override bool IsAllowed(char c)
    {
        SymbolMap map = _font.GetFont().GetSymbolMap();
        return map[c] != null;
    }

    public override string GetName()
    {
        return _name;
    }

    public override string GetValue()
    {
        return _font.GetFont().GetFamilyName();
    }

    public override List<string> GetNames()
    {
        var names = new List<string>();
        names.Add(_font.GetFont().GetFontName());
        return names;
    }

    public override string GetTitle()
    {
        return GetName();
    }

    public override int GetIndex(int size)
    {
        int ascender = _font.GetFont().GetAscender();
        return (int)(ascender * size / _unitsScale);
    }

    public override int GetCount(int size)
    {
        int capHeight = _font.GetFont().GetCapHeight();
        return (int)(capHeight * size / _unitsScale);
    }

    public override int GetLevel(int size)
    {
        int xHeight = _font.GetFont().GetXHeight();
        // Scaled by an extra 0.75, while GetDepth uses 1.5; the other metrics use no extra factor.
        return (int)(xHeight * size * 0.75 / _unitsScale);
    }

    public override int GetDepth(int size)
    {
        int lineGap = _font.GetFont().GetLineGap();
        return (int)(lineGap * size * 1.5 / _unitsScale);
    }

    public override int GetRank(int size)
    {
        // Negated so that a negative descender gives a positive result.
        int descender = -_font.GetFont().GetDescender();
        return (int)(descender * size / _unitsScale);
    }

    public override int GetCode(int size)
    {
        int averageWidth = _font.GetFont().GetAverageWidth();
        return (int)(averageWidth * size / _unitsScale);
    }

    public override int GetCharWidth(int code, int size)
    {
        SymbolMap map = _font.GetFont().GetSymbolMap();
        int width = map.GetEntryOrFallback((char)code).GetWidth();
        return (int)(width * size / _unitsScale);
    }

    public override bool IsReady()
    {
        return false;
    }
}
