/*
 * Declares factory methods that build layout elements, shapes, text and styling values from
 * coordinates, colors and fonts. Images come from a FileInfo or a byte array with the same four
 * position and size floats. Text comes in formatted, styled, fixed and element forms that share
 * text, color, position, font name, style and size; only the formatted and element forms add
 * alignment. Containers, figures, canvases and element lists wrap ParseResult arrays.
 * CreateDefaultElement and IsElementOfType work from a System.Type.
 */
using System.Collections.Generic;
using System.IO;
internal interface ElementFactory {
    LayoutBlock CreateImageFromFile(float x0, float y0, float dx, float dy, FileInfo ellipsePath);
    LayoutBlock CreateImageFromBytes(float x0, float y0, float dx, float dy, byte[] ellipsePathData);
    /// <summary>
    /// CreateQuad takes four placement floats, then four more floats and a color; CreateTriangle
    /// takes only two extra floats.
    /// </summary>
    VisitableNode4 CreateQuad(float left, float top, float width, float height, float rotationTransformX, float rotationTransformY, float rotationTransformWidth, float rotationTransformHeight, RgbaColor rotationTransformColor);
    VisitableNode4 CreateTriangle(float left, float top, float width, float height, float rotationTransformX, float rotationTransformY, RgbaColor rotationTransformColor);
    PolylineShape CreatePolylineFromValues(RgbaColor color, float[] frameSizes);
    PolylineShape CreatePolylineFromPoints(RgbaColor color, FloatPoint2[] framePositions);
    TargetBinding CreateLabel(string content, float width, float height);
    BoxLayout CreateFormattedText(string txt, RgbaColor color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, TextAlignment2 align);
    NoOpStyleHandler CreateStyledText(string txt, RgbaColor color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    /// <summary>
    /// This overload builds styled text from existing ParseResult elements instead of a string, so
    /// it takes no color argument.
    /// </summary>
    NoOpStyleHandler CreateStyledText(System.Collections.Generic.IList<ParseResult> originalTextElements, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    FixedItem CreateFixedText(string txt, RgbaColor color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    ObjectElement CreateTextElement(string txt, RgbaColor color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, TextAlignment2 align);
    LayoutBox CreateFigure(ParseResult[] textElements);
    LayoutBox CreateFigureAt(FloatPoint2 location, System.Drawing.SizeF viewport, ParseResult[] textElements);
    ContainerElement CreateContainer(ParseResult[] textElements);
    Offset2 CreateCanvas(float x, float y, ParseResult[] textElements);
    Offset2 CreateCanvasWithOffset(float x, float y, float width, float height, ParseResult[] textElements);
    ItemListener CreateStyledPath(RgbaColor color, ParseResult[] pathElements);
    EnabledFlag2 CreateElementList(ParseResult[] textElements);
    ParseResult CreateDefaultElement(System.Type type);
    bool IsElementOfType(ParseResult element, System.Type type);
    BoxLayout CreateDefaultText(string text, System.Drawing.FontStyle fontStyle, float fontSize, float x, float y);
    /// <summary>
    /// Takes red, green, blue and alpha as ints, in that order.
    /// </summary>
    RgbaColor CreateColorArgb(int r, int g, int b, int a);
    FontSpec CreateFont(string attributeValue, float fontSize, System.Drawing.FontStyle fontStyle);
    FloatPoint2 CreatePoint(float x, float y);
    RgbaColor CreateColorFromRatios(float r, float g, float a);
    VisitableNode4 CreateRectangle(FloatPoint2[] rotationCenterAndAxis, RgbaColor rotationTransformColor);
    /// <summary>
    /// Returns a System.Drawing.Color rather than an RgbaColor, from three ints.
    /// </summary>
    System.Drawing.Color CreateSystemColor(int value0, int value1, int value2);
    /// <summary>
    /// CreateFilter turns a FillStyle2 and a color into a ResourceHolderBase2, which this method
    /// takes together with a width to produce a pen.
    /// </summary>
    PenStyle2 CreatePen(ResourceHolderBase2 value, float viewportWidth);
    ResourceHolderBase2 CreateFilter(FillStyle2 value, RgbaColor currentColor);
}
