/*
 * Declares font contracts: a mapper that records font replacements, a glyph map exposing palette,
 * glyph index, metrics and bounds, an enum of cmap subtable formats whose values equal the format
 * numbers, a block of glyph indices with an offset, and a search callback delegate.
 */
using System.Drawing;

internal interface IFontMapper
{
    void ReplaceFont(DraneZo.Text.Font original, DraneZo.Text.Font replacement);
    bool HasReplacements();
    IGrid2 GetSequence();
}

internal interface IGlyphMap : IPainter2
{
    bool IsReady();
    ColorPalette GetPalette();
    ushort GetIndex();
    GlyphMetrics GetMetrics();
    RectangleF GetBounds(IDocumentSession3 session);
}

internal enum CmapFormat : int
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14,
}

internal struct GlyphIndexBlock
{
    public int[] Indices;
    public long Offset;
}

internal delegate int SearchCallback(int value, int[] values, int count);
