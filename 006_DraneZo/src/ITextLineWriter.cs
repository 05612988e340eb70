/*
 * Writes text or integers, optionally tied to a line number and position, and records bounds for
 * each line. It returns all recorded bounds as lists keyed by line.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextLineWriter
{
    void WriteText(string text);
    void WriteText(int value);
    void WriteLine(int line, string text);
    void WriteLine(PointF position, int line, string text);
    void SetBounds(int line, RectangleF bounds);
    IDictionary<int, List<RectangleF>> GetLineBounds();
}
