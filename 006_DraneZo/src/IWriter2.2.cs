/*
 * Writer of text and ints, with text placed by index or by point and index, rectangles written by
 * index, and an int-keyed map of rectangle lists returned by GetBlocks.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface IWriter2
{
    void Write(string text);

    void Write(int value);

    void WriteAt(int index, string text);

    void WriteAt(PointF position, int index, string text);

    void WriteRect(int index, RectangleF rect);

    IDictionary<int, List<RectangleF>> GetBlocks();
}
