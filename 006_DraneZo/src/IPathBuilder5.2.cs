/*
 * Builds a wpk path from a move-to point and drawn font transform data.
 */
using System.Drawing.Drawing2D;
internal interface IPathBuilder5
{
    void MoveTo(double x, double y);
    void Draw(FontTransformData data);
    wpk Path();
}
