/*
 * Drawing device for strings, lines, images and yit elements, with a settable font and clip and
 * BeginDraw and EndDraw calls.
 */
using System.Drawing;

internal interface IGraphicsDevice
{
    void DrawString(string p0, ade p1, PointF p2, float p3);
    void DrawLine(string p0, IDocumentEntry p1, IDocumentEntry p2);
    void DrawImage(byte[] p0, aoc p1, RectangleF p2, gid p3);
    void DrawElement(yit p0);
    void BeginDraw();
    void SetClip(ssv p0);
    void EndDraw();
    void SetFont(ade p0);
}
