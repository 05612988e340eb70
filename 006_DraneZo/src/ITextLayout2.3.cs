/*
 * Text sink with Write overloads for plain text, integers, line-tagged text and positioned text.
 * It also collects rectangles per line, returned grouped by int line key.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextLayout2
{
    void Write(string text);
    void Write(int value);
    void Write(int line, string text);
    void Write(PointF position, int line, string text);
    void AddLineRect(int line, RectangleF rect);
    IDictionary<int, List<RectangleF>> GetLineRects();
}
