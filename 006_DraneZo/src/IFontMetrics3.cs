/*
 * Font metrics contract over a System.Drawing Font: it reports family names, weight, style, size,
 * units per em, a glyph table and a transform, measures character widths and outlines, and derives
 * new FontMetrics by cloning or changing size, style or transform.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

internal interface IFontMetrics3
{
    Dictionary<string, IFloatRangeBounds> GetGlyphTable();
    string[] GetFamilyNames();
    string GetFamilyName();
    int GetWeight();
    string GetStyleName();
    int GetUnitsPerEm();
    Font GetFont();
    float GetSize();
    FontStyle GetFontStyle();
    Matrix GetTransform();
    FontMetrics Clone();
    FontMetrics WithSize(float size);
    FontMetrics WithSizeAndStyle(float size, FontStyle style);
    FontMetrics WithStyle(FontStyle style);
    FontMetrics WithTransform(Matrix transform);
    float GetCharWidth(char character);
    GraphicsPath GetCharPath(char character, float x, float y);

}
