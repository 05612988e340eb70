/*
 * Disposable factory for image canvases made from raw bytes, sized bytes, a stream, IImageData or
 * blank dimensions. It also makes a render surface from bounds, angle, repeat flag and colors, and
 * a byte reader.
 */
using System.Drawing;
using System.IO;
internal interface IImageFactory : IGraphicsFactory, System.IDisposable {
    IRenderSurface CreateImage(RectangleF bounds, float angle, bool repeat, IColorStyle[] colors, rp mode);
    IImageCanvas CreateFromBytes(byte[] data);
    IImageCanvas CreateFromBytes(byte[] data, int width, int height);
    IImageCanvas CreateFromStream(Stream stream);
    IImageCanvas CreateFromData(IImageData data);
    IImageCanvas CreateBlank(int width, int height);
    IImageReader CreateReader(byte[] data);
    PointF[] GetPoints(object source);
}
