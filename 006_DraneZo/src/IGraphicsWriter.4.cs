/*
 * Fluent writer of graphics and text state. Every method returns IGraphicsWriter, so calls can be
 * chained, for example SaveState().ApplyMatrix(1, 0, 0, 1, x, y).ShowText(s, x, y).RestoreState().
 * The ShowText overloads differ only in how the font is given: a FontInfo, a font name, an
 * ITextRun, or none at all.
 */
using DraneZo.Text;

#pragma warning disable 1591

internal interface IGraphicsWriter : IWorkspace
{
    /// <summary>
    /// SaveState and RestoreState come as a pair. Chained code usually brackets state changes
    /// between them.
    /// </summary>
    IGraphicsWriter SaveState();

    IGraphicsWriter RestoreState();

    IGraphicsWriter MoveTo(double x, double y);

    IGraphicsWriter MoveToAndSetLeading(double x, double y);

    IGraphicsWriter MoveTo();

    IGraphicsWriter ApplyMatrix(double a, double b, double c, double d, double e, double f);

    IGraphicsWriter ShowText(string text, double x, double y, FontInfo font);

    IGraphicsWriter ShowText(string text, double x, double y);

    IGraphicsWriter ShowText(string text, double x, double y, FontInfo font, double fontSize);

    /// <summary>
    /// This method has the same parameter list as the ShowText overload with a string font name
    /// below, and C# forbids two methods with one signature, so it needs its own name.
    /// </summary>
    IGraphicsWriter ShowTextWithFont(string text, double x, double y, string fontName, double fontSize);

    IGraphicsWriter ShowText(string text, double x, double y, string fontName, double fontSize);

    IGraphicsWriter ShowText(string text, double x, double y, ITextRun run, double fontSize);

    IGraphicsWriter SetCharacterSpacing(double value);

    IGraphicsWriter SetWordSpacing(double value);

    IGraphicsWriter SetTextRise(double value);

    IGraphicsWriter SetHorizontalScaling(double value);

    IGraphicsWriter SetFont(string fontName, double fontSize);

    IGraphicsWriter SetRenderingMode(TextRenderingMode mode);

    IGraphicsWriter SetLeading(double value);
}
