/// <summary>
/// Builds content through a fluent interface in which every method returns IContentBuilder, so
/// calls chain in the order the operations are issued. It covers path moves and lines, the
/// transformation matrix, line width, and text settings such as size, spacing, scale and rendering
/// mode. DrawText comes in overloads that take no font, a FontResource, a FontProgram or a font
/// name, with or without an explicit size.
/// </summary>
internal interface IContentBuilder : IObjectFactory2
{
    IContentBuilder Save();
    IContentBuilder Restore();
    IContentBuilder MoveTo(double x, double y);
    IContentBuilder LineTo(double x, double y);
    IContentBuilder MoveTo();
    IContentBuilder SetMatrix(double a, double b, double c, double d, double e, double f);
    IContentBuilder DrawText(string text, double x, double y, FontResource font);
    IContentBuilder DrawText(string text, double x, double y);
    IContentBuilder DrawText(string text, double x, double y, FontResource font, double size);
    IContentBuilder DrawTextWithFont(string text, double x, double y, string fontName, double size);
    IContentBuilder DrawText(string text, double x, double y, string fontName, double size);
    IContentBuilder DrawText(string text, double x, double y, FontProgram font, double size);
    IContentBuilder SetLineWidth(double width);
    IContentBuilder SetFontSize(double size);
    IContentBuilder SetCharSpacing(double spacing);
    IContentBuilder SetWordSpacing(double spacing);
    IContentBuilder SetFontName(string name, double size);
    IContentBuilder SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
    IContentBuilder SetHorizontalScale(double scale);
}
