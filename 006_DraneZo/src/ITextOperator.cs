/*
 * Fluent builder for path and text drawing operators, where every method returns an ITextOperator
 * so that calls can be chained. It covers saving and restoring the graphics state. It builds paths
 * with moves, lines, curves and closing. It places text with an optional state, size or font. It
 * also sets line width, miter limit, character and word spacing, font, rendering mode and leading.
 */
using DraneZo.Text;

internal interface ITextOperator : IElementBuilder
{
    ITextOperator Save();

    ITextOperator Restore();

    ITextOperator MoveTo(double x, double y);

    ITextOperator LineTo(double x, double y);

    ITextOperator ClosePath();

    ITextOperator CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    ITextOperator AddText(string text, double x, double y, TextState state);

    ITextOperator AddText(string text, double x, double y);

    ITextOperator AddTextSized(string text, double x, double y, TextState state, double fontSize);

    ITextOperator AddTextWithFont(string text, double x, double y, string fontName, double fontSize);

    ITextOperator AddTextWithFont2(string text, double x, double y, string fontName, double fontSize);

    ITextOperator AddTextWithFont(string text, double x, double y, IGraphicsContext font, double fontSize);

    ITextOperator SetLineWidth(double width);

    ITextOperator SetMiterLimit(double limit);

    ITextOperator SetCharacterSpacing(double spacing);

    ITextOperator SetWordSpacing(double spacing);

    ITextOperator SetFont(string fontName, double fontSize);

    ITextOperator SetRenderingMode(TextRenderingMode mode);

    ITextOperator SetLeading(double leading);
}
