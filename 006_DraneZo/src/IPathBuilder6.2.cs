/*
 * Fluent builder for vector drawing in which every method returns the builder, so path, paint and
 * text calls chain. The path calls are MoveTo, LineTo, CurveTo4 and ClosePath, with Stroke and
 * Fill for painting. The ShowText overloads name the font as an object, a string or a font
 * program.
 */
using DraneZo.Text;

internal interface IPathBuilder6 : IGraphicsFactory
{
    IPathBuilder6 ClosePath();
    IPathBuilder6 Stroke();
    IPathBuilder6 MoveTo(double x, double y);
    IPathBuilder6 LineTo(double x, double y);
    IPathBuilder6 Fill();
    /// <summary>
    /// Takes two control points and an end point, six coordinates in all.
    /// </summary>
    IPathBuilder6 CurveTo4(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder6 ShowText(string text, double x, double y, ITextFont font);
    IPathBuilder6 ShowText(string text, double x, double y);
    IPathBuilder6 ShowText(string text, double x, double y, ITextFont font, double fontSize);
    IPathBuilder6 ShowTextWithFont2(string text, double x, double y, string fontName, double fontSize);
    IPathBuilder6 ShowTextWithFont(string text, double x, double y, string fontName, double fontSize);
    IPathBuilder6 ShowTextWithProgram(string text, double x, double y, IFontProgram font, double fontSize);
    IPathBuilder6 SetLineWidth(double width);
    IPathBuilder6 SetMiterLimit(double limit);
    IPathBuilder6 SetFlatness(double flatness);
    IPathBuilder6 SetCharSpacing(double spacing);
    IPathBuilder6 SetFont(string fontName, double fontSize);
    IPathBuilder6 SetTextRendering(TextRenderingMode mode);
    IPathBuilder6 SetWordSpacing(double spacing);
}
