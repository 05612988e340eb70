/*
 * Font description that gives family names, size, weight, style, transform, per-character widths
 * and glyph outlines. The alias makes Font() return a System.Drawing.Font.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Font = System.Drawing.Font;
internal interface IFontDescriptor
{
    Dictionary<string, IScalarSource2> Fonts();
    string[] FamilyNames();
    string FamilyName();
    int Size();
    string Name();
    int Weight();
    Font Font();
    float FontSize();
    FontStyle Style();
    Matrix Transform();
    /// <summary>
    /// The Derive overloads produce a FontDescriptor2 from a size, a style, both, or a Matrix.
    /// </summary>
    FontDescriptor2 Derive();
    FontDescriptor2 Derive(float size);
    FontDescriptor2 Derive(float size, FontStyle style);
    FontDescriptor2 Derive(FontStyle style);
    FontDescriptor2 Derive(Matrix transform);
    float GetCharWidth(char value);
    GraphicsPath GetGlyphPath(char value, float x, float y);
}
