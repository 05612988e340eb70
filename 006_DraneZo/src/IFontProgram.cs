/*
 * Represents a loaded font program with ascent, descent and leading metrics, matrices, glyph and
 * kerning data, style flags and names. Text is measured either from a string or from a glyph run.
 * Glyph runs can be measured whole or over a slice given by start and count. Overloads with an out
 * parameter also return a bounds array, and some take a bool named applyKerning. Glyph lookup goes
 * through Try methods that report failure through their bool result. The Has methods tell which
 * tables are present.
 */
using System.Diagnostics.CodeAnalysis;

internal interface IFontProgram : IListNode, IPdfObject, INodeInfo
{
    INamedValue Ascent();
    INamedValue Descent();
    INamedValue Leading();
    IDocumentNode Descriptor();
    IPdfElement Matrix();
    FontFile2 Glyphs();
    IPdfElement InverseMatrix();
    FontFile2 Kerning();
    bool IsFixedPitch();
    bool IsSerif();
    bool IsSymbolic();
    bool IsItalic();
    void SetItalic(bool value);
    bool IsExternal();
    bool IsEmbedded();
    string FontName();
    string FamilyName();
    string Subtype();
    double MeasureText(string text, double fontSize);
    double MeasureTextWithBounds(string text, double fontSize, out wpy[] bounds);
    double MeasureGlyph(IBookmarkItem glyphs, double fontSize);
    double MeasureGlyphWithBounds(IBookmarkItem glyphs, double fontSize, out wpy[] bounds);
    /// <summary>
    /// Returns width, height, bounds and a clipped flag from a single call.
    /// </summary>
    void ComputeGlyphMetrics(IBookmarkItem glyphs, double fontSize, out double width, out double height, out wpy[] bounds, out bool clipped, bool applyKerning);
    double MeasureRange(IBookmarkItem glyphs, int start, int count, double fontSize);
    double MeasureRangeWithBounds(IBookmarkItem glyphs, int start, int count, double fontSize, out wpy[] bounds);
    double MeasureRangeWithBoundsFlag(IBookmarkItem glyphs, int start, int count, double fontSize, out wpy[] bounds, bool applyKerning);
    double MeasureChar(char character, double fontSize);
    double GetDefaultWidth();
    string GetGlyphName(IBookmarkItem glyph, bool strict);
    string GetGlyphName(IBookmarkItem glyph);
    double ScaleHorizontal(double value);
    double ScaleVertical(double value);
    double Normalize(double value);
    double Denormalize(double value);
    bool TryGetGlyph(xwn code, out IBookmarkItem glyph, IActivatable context);
    bool TryGetGlyphByName(string name, out IBookmarkItem glyph, IActivatable context);
    ITextBuffer2 GetCharMap();
    void Load();
    void Save();
    void Reset();
    bool HasCharMap();
    bool HasWidths();
    bool HasKerning();
    bool HasGlyphs();
}
