/*
 * Font description contract covering identity and metrics (family, PostScript name, weight, units
 * per em, feature list and a table of character metrics). It also covers a System.Drawing Font
 * with its size, style and transform, derived copies, and per-character width and outline.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontProperties
{
    Dictionary<string, ICharMetrics> GetFontTable();
    string[] GetFeatures();
    string GetFamilyName();
    int GetWeight();
    string GetPostScriptName();
    int GetUnitsPerEm();
    Font GetFont();
    float GetSize();
    FontStyle GetStyle();
    Matrix GetTransform();
    FontInfoBase Clone();
    FontInfoBase WithSize(float size);
    FontInfoBase WithSizeAndStyle(float size, FontStyle style);
    FontInfoBase WithStyle(FontStyle style);
    FontInfoBase WithTransform(Matrix transform);
    float MeasureChar(char character);
    /// <summary>
    /// Returns a GraphicsPath for one character placed at the given x and y.
    /// </summary>
    GraphicsPath GetGlyphPath(char character, float x, float y);
}
