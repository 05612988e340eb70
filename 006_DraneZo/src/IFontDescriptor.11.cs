/*
 * Describes a font: glyph metrics keyed by name, family and PostScript names, weight, descent,
 * size, style, transform and a System.Drawing Font, plus per-character width measurement and
 * outline paths. Clone and With methods return GlyphFont instances for a copy or a given size,
 * style or transform.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IFontDescriptor
{
    System.Collections.Generic.Dictionary<string, IGlyphMetrics3> GetGlyphMap();
    string[] GetFamilyNames();
    string GetFamilyName();
    int GetWeight();
    string GetPostScriptName();
    int GetDescent();
    System.Drawing.Font GetFont();
    float GetSize();
    System.Drawing.FontStyle GetStyle();
    System.Drawing.Drawing2D.Matrix GetTransform();
    GlyphFont CloneFont();
    GlyphFont WithSize(float size);
    GlyphFont WithSizeAndStyle(float size, System.Drawing.FontStyle style);
    GlyphFont WithStyle(System.Drawing.FontStyle style);
    GlyphFont WithTransform(System.Drawing.Drawing2D.Matrix transform);
    float MeasureChar(char character);
    System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
}
