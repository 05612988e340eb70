/*
 * Disposable image factory layered on IGraphicsContext2. It builds IImageCanvas instances from
 * whole byte arrays, offset/count slices, streams, IImageSource2 sources or blank width-by-height
 * sizes. It renders an IGeometry for a rotated, optionally scaled region with strokes and a
 * WrapMode, and opens readers over raw bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal interface IImageRenderer : IGraphicsContext2, System.IDisposable {
    IGeometry RenderRegion(System.Drawing.RectangleF bounds, float angle, bool scale, IStrokeStyle[] strokes, WrapMode wrapMode);
    IImageCanvas CreateFromBytes(byte[] data);
    IImageCanvas CreateFromBytesRange(byte[] data, int offset, int count);
    IImageCanvas CreateFromStream(System.IO.Stream stream);
    IImageCanvas CreateFromSource(IImageSource2 source);
    IImageCanvas CreateBlank(int width, int height);
    IDisposableReader OpenReader(byte[] data);
    /// <summary>
    /// Takes the image as a plain object and returns its corner points as PointF values.
    /// </summary>
    System.Drawing.PointF[] GetCornerPoints(object image);
}
