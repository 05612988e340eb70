/*
 * Factory for shape objects: images from a file or a byte array, polygons, polylines, several
 * kinds of text shape, groups, stacks, canvases and layers. It also builds values for colors,
 * fonts, points, pens and brushes. Positions and sizes are float throughout, and containers are
 * built from ShapeElement arrays or lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IGraphicsFactory2
{
    ImageShape CreateImage(float x, float y, float width, float height, FileInfo file);
    ImageShape CreateImage(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// The fixed-arity overloads take four or three corners as flat coordinates; the PointValue[]
    /// overload takes any number of points.
    /// </summary>
    PolygonShape CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, ColorValue color);
    PolygonShape CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, ColorValue color);
    /// <summary>
    /// Polyline points come either as a flat float array or as PointValue objects.
    /// </summary>
    PolylineShape CreatePolyline(ColorValue color, float[] coordinates);
    PolylineShape CreatePolyline(ColorValue color, PointValue[] points);
    SimpleText CreateSimpleText(string text, float x, float y);
    TextShape CreateTextShape(string text, ColorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextAlignment alignment);
    TextBlock CreateTextBlock(string text, ColorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextBlock CreateTextBlock(IList<ShapeElement> elements, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextPath CreateTextPath(string text, ColorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    TextBox CreateTextBox(string text, ColorValue color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextAlignment alignment);
    ShapeGroup CreateGroup(ShapeElement[] elements);
    /// <summary>
    /// This overload also sets an origin point and a SizeF.
    /// </summary>
    ShapeGroup CreateGroup(PointValue origin, SizeF size, ShapeElement[] elements);
    ShapeStack CreateStack(ShapeElement[] elements);
    ShapeCanvas CreateCanvas(float width, float height, ShapeElement[] elements);
    ShapeCanvas CreateCanvas(float x, float y, float width, float height, ShapeElement[] elements);
    FilledGroup CreateFilledGroup(ColorValue color, ShapeElement[] elements);
    ShapeLayer CreateLayer(ShapeElement[] elements);
    /// <summary>
    /// The shape kind is chosen here by a runtime Type rather than by a dedicated method.
    /// </summary>
    ShapeElement CreateShape(Type shapeType);
    bool IsShapeOfType(ShapeElement element, Type shapeType);
    TextShape CreateStyledText(string text, FontStyle fontStyle, float fontSize, float x, float y);
    /// <summary>
    /// This integer overload includes alpha; the float RGB overload does not. ToSystemColor
    /// converts integer RGB to a System.Drawing.Color.
    /// </summary>
    ColorValue CreateColor(int alpha, int red, int green, int blue);
    FontSpec CreateFont(string fontName, float fontSize, FontStyle fontStyle);
    PointValue CreatePoint(float x, float y);
    ColorValue CreateColor(float red, float green, float blue);
    PolygonShape CreatePolygon(PointValue[] points, ColorValue color);
    Color ToSystemColor(int red, int green, int blue);
    PenStyle CreatePen(PaintBrush brush, float width);
    PaintBrush CreateBrush(BrushKind kind, ColorValue color);
}
