/*
 * Disposable graphics factory that builds raster images from bytes, bytes with size, a stream, an
 * image source or blank dimensions, plus gradient layouts, masks and point arrays.
 */
using System.Drawing;

internal interface IImageFactory : IGraphicsFactory2, System.IDisposable
{
    GradientObject CreateLayout(System.Drawing.RectangleF bounds, float angle, bool scale, IStrokeStyle[] styles, TileMode tileMode);

    IRasterImage CreateImage(byte[] data);

    IRasterImage CreateImage(byte[] data, int width, int height);

    IRasterImage CreateImage(System.IO.Stream stream);

    IRasterImage CreateImage(IImageSource source);

    IRasterImage CreateBlankImage(int width, int height);

    IGlyphMetrics CreateMask(byte[] data);

    PointF[] GetPoints(object source);
}
