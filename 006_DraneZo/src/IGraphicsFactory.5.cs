/*
 * Factory contract for the font, geometry, brush, text and glyph objects used in rendering. Inputs
 * are mostly float coordinates, a Box bounds value, a font name, a System.Drawing.FontStyle and a
 * size. Overloads differ in how the position is given: as explicit corner points, as a Box, or as
 * a Point2D with a SizeF. Glyph operations work on sequences of ContentOperator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IGraphicsFactory
{
    /// <summary>
    /// Both LoadFont overloads take a placement rectangle; this one reads the font from a file and
    /// the next reads it from raw bytes.
    /// </summary>
    FontFile LoadFont(float x, float y, float width, float height, FileInfo file);
    FontFile LoadFont(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// Builds geometry from four points, or from three points in the next overload, each tied to a
    /// Box.
    /// </summary>
    Geometry CreateGeometry(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, Box box);
    Geometry CreateGeometry(float x1, float y1, float x2, float y2, float x3, float y3, Box box);
    /// <summary>
    /// Texture brush patterns are built within a Box from either float values or Point2D points.
    /// </summary>
    TextureBrush CreateBrushPattern(Box box, global::System.Single[] values);
    TextureBrush CreateBrushPattern(Box box, Point2D[] points);
    TextMeasure MeasureText(string text, float size, float width);
    FontFace DrawText(string text, Box box, float x, float y, string fontName, global::System.Drawing.FontStyle style, float size, TextAlignment2 alignment);
    TextRun CreateTextRun(string text, Box box, float x, float y, string fontName, global::System.Drawing.FontStyle style, float size);
    TextRun CreateTextRun(global::System.Collections.Generic.IList<ContentOperator> operators, float x, float y, string fontName, global::System.Drawing.FontStyle style, float size);
    TextOutline CreateTextOutline(string text, Box box, float x, float y, string fontName, global::System.Drawing.FontStyle style, float size);
    TextFrame CreateTextFrame(string text, Box box, float x, float y, string fontName, global::System.Drawing.FontStyle style, float size, TextAlignment2 alignment);
    /// <summary>
    /// The glyph methods down to GetGlyphIds take ContentOperator arrays; some overloads add an
    /// origin and size or explicit coordinates.
    /// </summary>
    GlyphRun ShapeGlyphs(ContentOperator[] operators);
    GlyphRun ShapeGlyphs(Point2D origin, SizeF size, ContentOperator[] operators);
    GlyphWidths GetGlyphWidths(ContentOperator[] operators);
    GlyphBounds CreateGlyphRun(float x, float y, ContentOperator[] operators);
    GlyphBounds CreateGlyphRun(float x, float y, float width, float height, ContentOperator[] operators);
    GlyphIdList CreateGlyphBounds(Box box, ContentOperator[] operators);
    GlyphIds GetGlyphIds(ContentOperator[] operators);
    /// <summary>
    /// Maps a CLR Type to an operator; IsFontOf checks an operator against a Type.
    /// </summary>
    ContentOperator GetFontFamily(global::System.Type type);
    bool IsFontOf(ContentOperator op, global::System.Type type);
    FontFace CreateFontFace(string fontName, System.Drawing.FontStyle style, float size, float ascent, float descent);
    /// <summary>
    /// Integer rectangle; the float overload further down takes a single size in place of width and
    /// height.
    /// </summary>
    Box CreateRect(int x, int y, int width, int height);
    FontSpec CreateFontSpec(string fontName, float size, global::System.Drawing.FontStyle style);
    Point2D CreatePoint(float x, float y);
    Box CreateRect(float x, float y, float size);
    Geometry CreateGeometry(Point2D[] points, Box box);
    global::System.Drawing.Color CreateRgbColor(int red, int green, int blue);
    /// <summary>
    /// ApplyScale applies a Scale to a float, and CreateTransform produces a Scale from a fill
    /// style and Box.
    /// </summary>
    ScaledValue ApplyScale(Scale scale, float value);
    Scale CreateTransform(FillStyle style, Box box);
}
