/// <summary>
/// A fluent path and text builder in which every call returns the builder, so path, text and
/// text-state calls can be chained.
/// </summary>
internal interface IPathBuilder3 : IDocumentBuilder {
    IPathBuilder3 Close();
    IPathBuilder3 Stroke();
    IPathBuilder3 LineTo(double x, double y);
    IPathBuilder3 MoveTo(double x, double y);
    IPathBuilder3 Reset();
    IPathBuilder3 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    /// <summary>
    /// The ShowText overloads place text at x and y with no font, a fuj font, an IPageElement or a
    /// font name, with or without a size.
    /// </summary>
    IPathBuilder3 ShowText(string text, double x, double y, fuj font);
    IPathBuilder3 ShowText(string text, double x, double y);
    IPathBuilder3 ShowText(string text, double x, double y, fuj font, double fontSize);
    /// <summary>
    /// Takes the same parameter types as the font-name ShowText overload below, and only the method
    /// name differs.
    /// </summary>
    IPathBuilder3 ShowTextWithFont(string text, double x, double y, string fontName, double fontSize);
    IPathBuilder3 ShowText(string text, double x, double y, string fontName, double fontSize);
    IPathBuilder3 ShowText(string text, double x, double y, IPageElement font, double fontSize);
    /// <summary>
    /// These text-state setters also return the builder and take a double, except SetFont and
    /// SetRenderingMode.
    /// </summary>
    IPathBuilder3 SetCharacterSpacing(double spacing);
    IPathBuilder3 SetWordSpacing(double spacing);
    IPathBuilder3 SetHorizontalScaling(double scaling);
    IPathBuilder3 SetLeading(double leading);
    IPathBuilder3 SetFont(string fontName, double fontSize);
    IPathBuilder3 SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
    IPathBuilder3 SetRise(double rise);
}
