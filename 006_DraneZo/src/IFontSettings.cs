/*
 * Wraps a font for drawing. It exposes a table of IGlyphMetrics keyed by name, the family names,
 * weight, size, a System.Drawing Font, line height, style and a transform Matrix. Clone and the
 * Derive methods return FontWrapper values that vary size, style or transform. A glyph outline
 * comes back as a GraphicsPath placed at the given x and y.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontSettings
{
    Dictionary<string, IGlyphMetrics> GetFontTable();
    string[] GetFamilies();
    string GetPrimaryFamily();
    int GetFontWeight();
    string GetFontName();
    int GetFontSize();
    Font GetFont();
    float GetLineHeight();
    FontStyle GetStyle();
    Matrix GetTransform();
    FontWrapper Clone();
    FontWrapper Derive(float size);
    FontWrapper DeriveWithStyle(float size, FontStyle style);
    FontWrapper DeriveStyle(FontStyle style);
    FontWrapper DeriveTransform(Matrix transform);
    float GetCharWidth(char character);
    GraphicsPath GetGlyphPath(char character, float x, float y);
}
