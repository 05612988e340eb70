/*
 * Declares rendering between a start and an end with a style, a location and a size.
 */
using System.Drawing;

internal interface IPathRenderer
{
    void Render(tm start, tm end, ydm style, PointF location, SizeF size);
}
