/*
 * Describes a font: its names, family, weight, size, style, transform and the table of its measure
 * sources.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontMetrics
{
    Dictionary<string, IMeasureSource> GetFontTable();
    string[] GetNames();
    string GetName();
    int GetKind();
    string GetFamilyName();
    int GetWeight();
    Font GetFont();
    float GetSize();
    FontStyle GetStyle();
    Matrix GetTransform();
    /// <summary>
    /// Clone and the With methods return a FontDescriptor2 instead of changing this object.
    /// </summary>
    FontDescriptor2 Clone();
    FontDescriptor2 WithSize(float size);
    FontDescriptor2 WithSizeAndStyle(float size, FontStyle style);
    FontDescriptor2 WithStyle(FontStyle style);
    FontDescriptor2 WithTransform(Matrix transform);
    /// <summary>
    /// Glyph width and glyph outline are read one char at a time.
    /// </summary>
    float GetCharWidth(char c);
    /// <summary>
    /// The x and y give the position where the char outline is placed.
    /// </summary>
    GraphicsPath GetCharPath(char c, float x, float y);
}
