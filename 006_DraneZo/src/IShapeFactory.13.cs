/*
 * Builds drawing primitives: images from files or bytes, paths, shapes, text, fonts, strokes,
 * outlines, gradients, meshes, patterns and sequences, plus text measurement and small values such
 * as points, rects and colors. Most builders take a Rect bounds or an x/y position, and the text
 * ones also take a font name, FontStyle and size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
internal interface IShapeFactory
{
    Image2 LoadImage(float x, float y, float width, float height, FileInfo file);
    Image2 LoadImage(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// Takes four x/y points in order, then the bounds; the next overload takes three.
    /// </summary>
    Path2 CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, Rect bounds);
    Path2 CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, Rect bounds);
    Shape3 CreateShape(Rect bounds, float[] points);
    /// <summary>
    /// Points here are Paint values, the type CreatePoint returns.
    /// </summary>
    Shape3 CreateShape(Rect bounds, Paint[] points);
    Text2 CreateText(string text, float x, float y);
    Font2 CreateFont(string text, Rect bounds, float x, float y, string fontName, FontStyle style, float size, Brush2 brush);
    TextLayout CreateTextLayout(string text, Rect bounds, float x, float y, string fontName, FontStyle style, float size);
    TextLayout CreateTextLayout(IList<Element3> elements, float x, float y, string fontName, FontStyle style, float size);
    Metrics MeasureText(string text, Rect bounds, float x, float y, string fontName, FontStyle style, float size);
    Stroke CreateStroke(string text, Rect bounds, float x, float y, string fontName, FontStyle style, float size, Brush2 brush);
    Outline2 CreateOutline(Element3[] elements);
    Outline2 CreateOutline(Paint origin, SizeF size, Element3[] elements);
    Gradient CreateGradient(Element3[] elements);
    Mesh CreateMesh(float x, float y, Element3[] elements);
    Mesh CreateMesh(float x, float y, float width, float height, Element3[] elements);
    Pattern2 CreatePattern(Rect bounds, Element3[] elements);
    Sequence CreateSequence(Element3[] elements);
    /// <summary>
    /// Returns an Element3 for a Type; IsOfType tests an element against a Type.
    /// </summary>
    Element3 GetGlyph(Type type);
    bool IsOfType(Element3 element, Type type);
    Font2 CreateFont(string fontName, FontStyle style, float size, float x, float y);
    /// <summary>
    /// Integer overload; the float overload below takes one size in place of width and height.
    /// </summary>
    Rect CreateRect(int x, int y, int width, int height);
    TextMetrics MeasureString(string text, float size, FontStyle style);
    Paint CreatePoint(float x, float y);
    Rect CreateRect(float x, float y, float size);
    Path2 CreatePath(Paint[] points, Rect bounds);
    Color CreateColor(int red, int green, int blue);
    /// <summary>
    /// Turns a Transform and a scale into a Mapping; the overload below builds a Transform from a
    /// BrushType and bounds.
    /// </summary>
    Mapping Transform(Transform transform, float scale);
    Transform Transform(BrushType brushType, Rect bounds);
}
