/*
 * Fluent drawing builder in which every member returns an IPathBuilder3, so calls can be chained.
 * It covers Push and Pop, MoveTo, LineTo with or without a point, and CurveTo taking three
 * coordinate pairs. Text can be drawn with a tbq font, a font name or an ITextContext. Setters
 * cover line width, character and word spacing, leading, font, rendering mode and rise.
 */
using System.Runtime.CompilerServices;
using System.Xml.XPath;

internal interface IPathBuilder3 : INodeFactory
{
    IPathBuilder3 Push();
    IPathBuilder3 Pop();
    IPathBuilder3 LineTo(double x, double y);
    IPathBuilder3 MoveTo(double x, double y);
    IPathBuilder3 LineTo();
    IPathBuilder3 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    IPathBuilder3 DrawText(string text, double x, double y, tbq font);
    IPathBuilder3 DrawText(string text, double x, double y);
    IPathBuilder3 DrawText(string text, double x, double y, tbq font, double fontSize);
    /// <summary>
    /// DrawTextWithFont has the same parameter list as the DrawText overload below it; the separate
    /// name is what lets both exist in one interface.
    /// </summary>
    IPathBuilder3 DrawTextWithFont(string text, double x, double y, string fontName, double fontSize);
    IPathBuilder3 DrawText(string text, double x, double y, string fontName, double fontSize);
    IPathBuilder3 DrawText(string text, double x, double y, ITextContext context, double fontSize);
    IPathBuilder3 SetLineWidth(double width);
    IPathBuilder3 SetCharSpacing(double spacing);
    IPathBuilder3 SetWordSpacing(double spacing);
    IPathBuilder3 SetLeading(double leading);
    IPathBuilder3 SetFont(string name, double size);
    IPathBuilder3 SetTextRenderingMode(DraneZo.Text.TextRenderingMode mode);
    IPathBuilder3 SetTextRise(double rise);
}
