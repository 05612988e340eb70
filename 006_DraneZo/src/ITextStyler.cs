/*
 * Sets a font attribute from a string or int, draws text on numbered lines, records bounds per
 * line, and returns rectangles grouped by line number.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextStyler
{
    void SetFontAttribute(string value);

    void SetFontAttribute(int value);

    void DrawText(int line, string text);

    void DrawText(PointF location, int line, string text);

    void SetBounds(int line, RectangleF bounds);

    IDictionary<int, List<RectangleF>> GetLines();
}
