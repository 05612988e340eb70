/// <summary>
/// Factory for drawing primitives: images from a file or from bytes, paths from point sets, and
/// gradients from stops or points. It also provides text measurement, layouts and blocks, and
/// brushes, pens, regions, surfaces and options built from CommandResult arrays, along with colour,
/// font, size and transform helpers. Overloads can return different types: CreateTextLayout with an
/// alignment yields a GlyphBox, while the other overloads yield a NullVisitor.
/// </summary>
internal interface IGraphicsFactory {
    FontRecord3 CreateImage(float x, float y, float width, float height, System.IO.FileInfo file);
    FontRecord3 CreateImage(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// The eight floats form four x,y points, while the next overload takes six floats for three
    /// points; both also take a colour.
    /// </summary>
    CurveNode CreatePath(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3, Color2 color);
    CurveNode CreatePath(float x0, float y0, float x1, float y1, float x2, float y2, Color2 color);
    ImageElement6 CreateGradient(Color2 color, float[] stops);
    ImageElement6 CreateGradient(Color2 color, PointCoord[] points);
    TextMeasurement MeasureText(string text, float fontSize, float maxWidth);
    GlyphBox CreateTextLayout(string text, Color2 color, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize, Alignment4 alignment);
    NullVisitor CreateTextLayout(string text, Color2 color, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
    NullVisitor CreateTextLayout(System.Collections.Generic.IList<CommandResult> runs, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
    /// <summary>
    /// Without an alignment this returns a FixedTextNode; the overload that takes an Alignment4
    /// returns a TextBlock instead.
    /// </summary>
    FixedTextNode CreateTextBlock(string text, Color2 color, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize);
    TextBlock CreateTextBlock(string text, Color2 color, float x, float y, string fontName, System.Drawing.FontStyle style, float fontSize, Alignment4 alignment);
    GroupNode4 CreateBrush(CommandResult[] items);
    GroupNode4 CreateBrush(PointCoord origin, System.Drawing.SizeF size, CommandResult[] items);
    LayoutGroup CreatePen(CommandResult[] items);
    Size3 CreateRegion(float x, float y, CommandResult[] items);
    Size3 CreateRegion(float x, float y, float width, float height, CommandResult[] items);
    StyledNode CreateSurface(Color2 background, CommandResult[] items);
    OptionFlag2 CreateOptions(CommandResult[] items);
    /// <summary>
    /// ResolveFormat maps a System.Type to a CommandResult, and SupportsType tests an item against
    /// a type.
    /// </summary>
    CommandResult ResolveFormat(System.Type type);
    bool SupportsType(CommandResult item, System.Type type);
    GlyphBox CreateFontFromValues(string fontName, System.Drawing.FontStyle style, float size, float ascent, float descent);
    /// <summary>
    /// This overload takes integer alpha, red, green and blue, in that order; the float overload
    /// below takes only red, green and blue.
    /// </summary>
    Color2 CreateColor(int alpha, int red, int green, int blue);
    FontMetrics5 CreateFont(string fontName, float size, System.Drawing.FontStyle style);
    PointCoord CreateSize(float width, float height);
    Color2 CreateColor(float red, float green, float blue);
    CurveNode CreatePath(PointCoord[] points, Color2 color);
    System.Drawing.Color ToSystemColor(int red, int green, int blue);
    TransformNode CreateTransform(ValueHolder5 value, float angle);
    ValueHolder5 ApplyColor(FillKind kind, Color2 color);
}
