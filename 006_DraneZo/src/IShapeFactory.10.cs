/*
 * Builds drawing shapes, colors, points, text styles and fill matrices from plain numbers and
 * strings. The ShapeColor from CreateColor or CreateColorRgb and the Timeline points from
 * CreatePoint feed most of the other methods, and CreateMatrix supplies the FillMatrix that
 * CreateShape takes.
 */
using System;
using System.Drawing;

internal interface IShapeFactory
{
    ImageShape CreateImageFromFile(float x, float y, float width, float height, System.IO.FileInfo file);
    ImageShape CreateImageFromBytes(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// Takes four points as eight floats, x then y for each, while CreatePath takes three points.
    /// </summary>
    PathShape CreateCurve(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, ShapeColor color);
    PathShape CreatePath(float x1, float y1, float x2, float y2, float x3, float y3, ShapeColor color);
    GradientShape CreateGradient(ShapeColor color, float[] offsets);
    GradientShape CreateGradientStops(ShapeColor color, Timeline[] stops);
    TextShape CreateText(string text, float x, float y);
    TextBoxShape CreateTextBox(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextAlignMode alignment);
    LabelShape CreateLabel(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    /// <summary>
    /// Takes a list of Keyframe runs in place of a single string and color.
    /// </summary>
    LabelShape CreateLabelRuns(System.Collections.Generic.IList<Keyframe> runs, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    StampShape CreateStamp(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    CaptionShape CreateCaption(string text, ShapeColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextAlignMode alignment);
    ShapeCollection CreateCollection(Keyframe[] items);
    /// <summary>
    /// Unlike CreateCollection, also takes an origin point and a SizeF.
    /// </summary>
    ShapeCollection CreateSizedCollection(Timeline origin, SizeF size, Keyframe[] items);
    BookmarkShape CreateBookmarks(Keyframe[] items);
    OutlineShape CreateOutline(float x, float y, Keyframe[] items);
    OutlineShape CreateOutlineBox(float x, float y, float width, float height, Keyframe[] items);
    FilledGroupShape CreateFilledGroup(ShapeColor color, Keyframe[] items);
    GroupShape CreateGroup(Keyframe[] items);
    Keyframe FindObject(System.Type type);
    bool IsOfType(Keyframe item, System.Type type);
    /// <summary>
    /// Font name, style and size come before x and y here, the reverse of CreateTextBox, so check
    /// the argument order on positional calls.
    /// </summary>
    TextBoxShape CreateStyledTextBox(string fontName, FontStyle fontStyle, float fontSize, float x, float y);
    /// <summary>
    /// Takes alpha first, then red, green and blue as ints, whereas CreateColorRgb takes floats and
    /// no alpha.
    /// </summary>
    ShapeColor CreateColor(int alpha, int red, int green, int blue);
    /// <summary>
    /// Size comes before style here, unlike in the other text methods.
    /// </summary>
    TextStyleInfo CreateTextStyle(string fontName, float fontSize, FontStyle fontStyle);
    Timeline CreatePoint(float x, float y);
    ShapeColor CreateColorRgb(float red, float green, float blue);
    PathShape CreatePolygon(Timeline[] points, ShapeColor color);
    /// <summary>
    /// Returns System.Drawing.Color, not ShapeColor.
    /// </summary>
    Color ToColor(int red, int green, int blue);
    ShapeElement CreateShape(FillMatrix matrix, float scale);
    FillMatrix CreateMatrix(FillStyle2 style, ShapeColor color);
}
