/*
 * Disposable image factory. It draws a rectangle with brushes and a tile mode, loads canvases from
 * bytes, streams or render surfaces, resizes, decodes bytes and converts an object to points.
 */
using System.Drawing;
using System.IO;

interface IImageFactory : IGraphicsFactory, System.IDisposable
{
    IBoundedBuffer Draw(RectangleF p0, float p1, bool p2, IBrushStyle[] p3, TileMode p4);
    IImageCanvas Load(byte[] p0);
    IImageCanvas Load(byte[] p0, int p1, int p2);
    IImageCanvas Load(Stream p0);
    IImageCanvas Load(IRenderSurface p0);
    IImageCanvas Resize(int p0, int p1);
    IStreamCursor Decode(byte[] p0);
    PointF[] ToPoints(object p0);
}
