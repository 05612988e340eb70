/*
 * Fluent drawing context: each operation returns an IGraphicsContext2, so calls can be chained. It
 * covers saving and restoring state, building paths with moves, lines and six-value curves, text
 * drawing in several overloads, and settings for line width, font, font size, spacing, rendering
 * mode and opacity. It also extends IResourceFactory.
 */
using DraneZo.Text;

internal interface IGraphicsContext2 : IResourceFactory
{
    IGraphicsContext2 Save();
    IGraphicsContext2 Restore();
    IGraphicsContext2 MoveTo(double p0, double p1);
    IGraphicsContext2 LineTo(double p0, double p1);
    /// <summary>
    /// This MoveTo overload takes no coordinates, unlike the two-argument one above.
    /// </summary>
    IGraphicsContext2 MoveTo();
    IGraphicsContext2 CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);
    IGraphicsContext2 DrawText(string p0, double p1, double p2, lak p3);
    IGraphicsContext2 DrawText(string p0, double p1, double p2);
    IGraphicsContext2 DrawText(string p0, double p1, double p2, lak p3, double p4);
    IGraphicsContext2 DrawTextRun(string p0, double p1, double p2, string p3, double p4);
    IGraphicsContext2 DrawText(string p0, double p1, double p2, string p3, double p4);
    /// <summary>
    /// The only text overload that takes an IExpressionEvaluator in place of an lak or a string.
    /// </summary>
    IGraphicsContext2 DrawText(string p0, double p1, double p2, IExpressionEvaluator p3, double p4);
    IGraphicsContext2 SetLineWidth(double p0);
    IGraphicsContext2 SetFontSize(double p0);
    IGraphicsContext2 SetCharacterSpacing(double p0);
    IGraphicsContext2 SetWordSpacing(double p0);
    IGraphicsContext2 SetFont(string p0, double p1);
    IGraphicsContext2 SetTextRenderingMode(TextRenderingMode p0);
    IGraphicsContext2 SetOpacity(double p0);
}
