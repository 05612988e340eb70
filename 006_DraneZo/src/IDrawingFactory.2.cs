/*
 * Factory for drawing primitives. It creates images from a file or from raw bytes, shapes and
 * polylines bound to a rectangle, measured and drawn text, groups, fills, line sets, transforms,
 * fonts, rectangles, points, colors, pens and brushes. The composite creators take an array of
 * existing items, and two members relate items to runtime types.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;

internal interface IDrawingFactory
{
    fqb CreateImage(float x, float y, float width, float height, System.IO.FileInfo file);
    fqb CreateImage(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// Builds a four-corner shape from eight coordinates given as x,y pairs.
    /// </summary>
    olx CreateShape(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, tkg rect);
    /// <summary>
    /// Three-point overload of the shape builder.
    /// </summary>
    olx CreateShape(float x1, float y1, float x2, float y2, float x3, float y3, tkg rect);
    /// <summary>
    /// Points arrive as a flat float array, while the next overload takes point objects instead.
    /// </summary>
    mla CreatePolyline(tkg rect, float[] points);
    mla CreatePolyline(tkg rect, qmo[] points);
    dqy MeasureText(string text, float width, float height);
    iya DrawText(string text, tkg rect, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, bku alignment);
    gsd DrawTextLine(string text, tkg rect, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    gsd DrawTextLine(System.Collections.Generic.IList<fwx> items, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    hzm CreateTextBlock(string text, tkg rect, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    paj CreateStyledText(string text, tkg rect, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, bku alignment);
    wle CreateGroup(fwx[] items);
    wle CreateGroup(qmo position, System.Drawing.SizeF size, fwx[] items);
    zct CreateFill(fwx[] items);
    xve CreateLines(float x, float y, fwx[] items);
    xve CreateLines(float x, float y, float width, float height, fwx[] items);
    ITextFont CreateTransform(tkg rect, fwx[] items);
    med CreateColorSet(fwx[] items);
    fwx ResolveType(System.Type type);
    bool IsTypeOf(fwx item, System.Type type);
    iya CreateFont(string fontName, System.Drawing.FontStyle fontStyle, float fontSize, float x, float y);
    tkg CreateRect(int x, int y, int width, int height);
    ixd CreateFontMetrics(string fontName, float fontSize, System.Drawing.FontStyle fontStyle);
    qmo CreatePoint(float x, float y);
    /// <summary>
    /// Takes one size value instead of the separate width and height used by the int overload.
    /// </summary>
    tkg CreateRect(float x, float y, float size);
    olx CreateShape(qmo[] points, tkg rect);
    System.Drawing.Color CreateColor(int red, int green, int blue);
    /// <summary>
    /// A pen is made from an existing brush and a stroke width.
    /// </summary>
    vho CreatePen(pd brush, float width);
    pd CreateBrush(FillKind kind, tkg rect);
}
