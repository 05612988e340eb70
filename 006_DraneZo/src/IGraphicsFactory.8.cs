/*
 * Factory for drawable items: images from a file or from bytes, gradients, paths, text shapes,
 * groups, regions, collections and sequences, plus the fonts, points, rectangles, colors and
 * brushes they use. The container creators take their children as IFormatRequest arrays or lists.
 * ResolveElement and IsElementOfType look up or test items by System.Type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal interface IGraphicsFactory
{
    IImageShape CreateImageFromFile(float x, float y, float width, float height, FileInfo file);
    IImageShape CreateImageFromBytes(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// The two CreateLinearGradient overloads take four or three x/y pairs, each followed by a
    /// style.
    /// </summary>
    IGradientShape CreateLinearGradient(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, IShapeStyle style);
    IGradientShape CreateLinearGradient(float x1, float y1, float x2, float y2, float x3, float y3, IShapeStyle style);
    /// <summary>
    /// Points can be passed either as a flat float array or as BrushSpec values, which CreatePoint
    /// produces.
    /// </summary>
    IPathShape CreatePathFromPoints(IShapeStyle style, float[] coordinates);
    IPathShape CreatePathFromPoints(IShapeStyle style, BrushSpec[] points);
    ITextMeasure MeasureString(string text, float fontSize, float maxWidth);
    /// <summary>
    /// CreateTextFormat and CreateTextBlock are the only text creators that take a TextWrapMode.
    /// </summary>
    IFontFormat CreateTextFormat(string text, IShapeStyle style, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextWrapMode wrapMode);
    ITextRunShape CreateTextRun(string text, IShapeStyle style, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    ITextRunShape CreateTextRun(IList<IFormatRequest> items, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    ITextLayoutShape CreateTextLayout(string text, IShapeStyle style, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    ITextBlockShape CreateTextBlock(string text, IShapeStyle style, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextWrapMode wrapMode);
    IGroupShape CreateGroup(IFormatRequest[] items);
    IGroupShape CreateGroup(BrushSpec origin, SizeF size, IFormatRequest[] items);
    ICollectionShape CreateCollection(IFormatRequest[] items);
    IRegionShape CreateRegion(float x, float y, IFormatRequest[] items);
    IRegionShape CreateRegion(float x, float y, float width, float height, IFormatRequest[] items);
    IShapeElement CreateShape(IShapeStyle style, IFormatRequest[] items);
    ISequenceShape CreateSequence(IFormatRequest[] items);
    IFormatRequest ResolveElement(Type type);
    bool IsElementOfType(IFormatRequest element, Type type);
    IFontFormat CreateFont(string fontName, FontStyle fontStyle, float fontSize, float ascent, float descent);
    /// <summary>
    /// CreateRectangle has an int overload with width and height and a float overload with a single
    /// size; both return IShapeStyle.
    /// </summary>
    IShapeStyle CreateRectangle(int x, int y, int width, int height);
    IFontSpec CreateFontSpec(string fontName, float fontSize, FontStyle fontStyle);
    BrushSpec CreatePoint(float x, float y);
    IShapeStyle CreateRectangle(float x, float y, float size);
    IGradientShape CreateCurve(BrushSpec[] points, IShapeStyle style);
    Color CreateColor(int red, int green, int blue);
    /// <summary>
    /// Wraps a stroke brush, such as one returned by CreatePen, with a float opacity.
    /// </summary>
    IOpacityBrush CreateBrushWithOpacity(IStrokeBrush brush, float opacity);
    IStrokeBrush CreatePen(BrushStyle brushStyle, IShapeStyle style);
}
