/*
 * Factory for drawing elements. It loads images from a file or a byte array, draws text runs from
 * three or four points, and builds layouts and measured or formatted strings. It also combines
 * DrawElement arrays into groups, batches, shapes, paths and stacks. Most text builders take a
 * FontSpec2 with a position, font name, style and size. The composite builders take ready
 * DrawElement arrays, so single elements must be made first and then passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IGraphicsFactory
{
    IImage LoadImage(float x, float y, float width, float height, FileInfo file);
    IImage LoadImage(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// This overload takes four corner points; the next one takes three.
    /// </summary>
    ITextRun DrawText(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, FontSpec2 font);
    ITextRun DrawText(float x1, float y1, float x2, float y2, float x3, float y3, FontSpec2 font);
    ITextLayout CreateLayout(FontSpec2 font, float[] widths);
    ITextLayout CreateLayout(FontSpec2 font, PaintStyle[] styles);
    TextExtent MeasureString(string text, float fontSize, float maxWidth);
    FormattedText2 DrawFormattedString(string text, FontSpec2 font, float x, float y, string fontName, FontStyle style, float size, TextFormat format);
    TextFace DrawString(string text, FontSpec2 font, float x, float y, string fontName, FontStyle style, float size);
    TextFace DrawString(IList<DrawElement> elements, float x, float y, string fontName, FontStyle style, float size);
    TextBlock DrawTextBlock(string text, FontSpec2 font, float x, float y, string fontName, FontStyle style, float size);
    FormattedBlock CreateFormattedBlock(string text, FontSpec2 font, float x, float y, string fontName, FontStyle style, float size, TextFormat format);
    ElementGroup CreateGroup(DrawElement[] elements);
    ElementGroup CreateGroup(PaintStyle style, SizeF size, DrawElement[] elements);
    ElementBatch CreateBatch(DrawElement[] elements);
    ShapeElement AddShape(float x, float y, DrawElement[] elements);
    ShapeElement AddShape(float x, float y, float width, float height, DrawElement[] elements);
    PathElement CreatePath(FontSpec2 font, DrawElement[] elements);
    ElementStack CreateStack(DrawElement[] elements);
    DrawElement CreateElement(Type type);
    /// <summary>
    /// Tests an element against a runtime Type, the counterpart of CreateElement(Type).
    /// </summary>
    bool IsElementOfType(DrawElement element, Type type);
    /// <summary>
    /// Returns a FormattedText2 built from a font name, style and size plus a width and height.
    /// </summary>
    FormattedText2 CreateFontWithSize(string fontName, FontStyle style, float size, float width, float height);
    /// <summary>
    /// The integer overload describes a rectangle; the float overload below takes a point and a
    /// size.
    /// </summary>
    FontSpec2 CreateBounds(int x, int y, int width, int height);
    /// <summary>
    /// Returns a ColorValue built from a font name, size and style.
    /// </summary>
    ColorValue CreateFontOf(string fontName, float size, FontStyle style);
    PaintStyle CreateSize(float width, float height);
    FontSpec2 CreateBounds(float x, float y, float size);
    ITextRun DrawText(PaintStyle[] styles, FontSpec2 font);
    /// <summary>
    /// Builds a Color from red, green and blue integers; there is no alpha parameter.
    /// </summary>
    Color CreateColor(int red, int green, int blue);
    /// <summary>
    /// Transform scales a MatrixValue into a ScaledMatrix. Project yields a MatrixValue from a
    /// brush type and a FontSpec2, so its result can be passed to Transform.
    /// </summary>
    ScaledMatrix Transform(MatrixValue matrix, float scale);
    MatrixValue Project(BrushType brushType, FontSpec2 font);
}
