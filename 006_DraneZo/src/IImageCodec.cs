/*
 * Disposable image service that renders a surface from bounds, an angle, color stops and a wrap
 * mode, and creates image canvases from bytes, byte ranges, streams, sources or blank dimensions.
 */
using System;
using System.Drawing;
using System.IO;

internal interface IImageCodec : IGraphicsContext3, IDisposable
{
    IFrameSurface Render(RectangleF bounds, float angle, bool flag, IColorStop[] stops, WrapMode wrapMode);
    IImageCanvas Load(byte[] data);
    /// <summary>
    /// LoadRange takes count bytes starting at offset within data instead of the whole array.
    /// </summary>
    IImageCanvas LoadRange(byte[] data, int offset, int count);
    IImageCanvas LoadStream(Stream stream);
    IImageCanvas LoadSource(iic source);
    IImageCanvas CreateImage(int width, int height);
    /// <summary>
    /// ReadHeader returns an IImageHeader rather than a canvas.
    /// </summary>
    IImageHeader ReadHeader(byte[] data);
    PointF[] GetPoints(object value);
}
