/*
 * Text output contract that appends text or codes and draws indexed strings, optionally at a
 * point. It also collects rectangles per index, which GetBounds returns as lists keyed by that
 * int.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextRenderer2
{
    void Append(string text);
    void Append(int code);
    void DrawString(int index, string text);
    void DrawString(PointF location, int index, string text);
    void AddBounds(int index, RectangleF bounds);
    IDictionary<int, List<RectangleF>> GetBounds();
}
