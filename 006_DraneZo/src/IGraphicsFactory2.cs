/// <summary>
/// Builds drawing objects from coordinates, egp colors, font parameters and shk glyph arrays.
/// Images come from a FileInfo or a byte array, placed in an x, y, width, height box. Radial
/// gradients take two centers with their radii, linear gradients take two points, and both take
/// width and height. Pens take either a float dash pattern or nmj points. Text builders share text,
/// color, position, font name, FontStyle and size, and some add kqz options. Colors come from ARGB
/// ints (alpha first), RGB floats with no alpha, or plain RGB ints as System.Drawing.Color. A shape
/// from CreateShapeFromPath can be passed to CreateScaledShape.
/// </summary>
internal interface IGraphicsFactory2 {
    hjl CreateImageFromFile(float x, float y, float width, float height, System.IO.FileInfo file);
    hjl CreateImageFromBytes(float x, float y, float width, float height, byte[] data);
    xxu CreateRadialGradient(float x0, float y0, float radius0, float x1, float y1, float radius1, float width, float height, egp color);
    xxu CreateLinearGradient(float x0, float y0, float x1, float y1, float width, float height, egp color);
    vbx CreatePen(egp color, float[] dashPattern);
    vbx CreatePen(egp color, nmj[] points);
    ngk CreateTextMetrics(string text, float fontSize, float width);
    lmb CreateTextBlock(string text, egp color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, kqz options);
    fjs CreateTextRun(string text, egp color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    fjs CreateTextRunFromGlyphs(System.Collections.Generic.IList<shk> glyphs, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    mbw CreateTextPath(string text, egp color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize);
    mxa CreateTextPathWithOptions(string text, egp color, float x, float y, string fontName, System.Drawing.FontStyle fontStyle, float fontSize, kqz options);
    nia CreateGlyphRun(shk[] items);
    nia CreateGlyphRunAtSize(nmj origin, System.Drawing.SizeF size, shk[] items);
    zgd CreateGlyphBox(shk[] items);
    cut CreateGlyphSpan(float x, float y, shk[] items);
    cut CreateGlyphArea(float x, float y, float width, float height, shk[] items);
    rvj CreateGlyphPaint(egp color, shk[] items);
    lyq CreateGlyphIndex(shk[] items);
    shk GetTypeConverter(System.Type type);
    bool IsConvertible(shk item, System.Type type);
    lmb CreateFontMetrics(string fontName, System.Drawing.FontStyle fontStyle, float fontSize, float ascent, float descent);
    egp CreateColorFromInts(int alpha, int red, int green, int blue);
    aahh CreateFont(string fontName, float fontSize, System.Drawing.FontStyle fontStyle);
    nmj CreatePoint(float x, float y);
    egp CreateColorFromFloats(float red, float green, float blue);
    xxu CreatePolygonGradient(nmj[] points, egp color);
    System.Drawing.Color CreateRgbColor(int red, int green, int blue);
    yll CreateScaledShape(aazr shape, float scale);
    aazr CreateShapeFromPath(FillStyle fillStyle, egp color);
}
