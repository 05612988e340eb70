/*
 * Adds to IGraphicsContext2 angled, tiled gradient fills and image loading from bytes (with
 * optional width and height), from a stream or from an IImageBuffer. It also creates blank images,
 * wraps image data and extracts points from an object.
 */
using System.Drawing;

interface IImageGraphicsContext : IGraphicsContext2, System.IDisposable
{
    IBoundedElement FillGradient(RectangleF bounds, float angle, bool scale, IBorderStyle[] stops, TileMode2 mode);
    IBitmapSurface LoadImage(byte[] data);
    IBitmapSurface LoadImage(byte[] data, int width, int height);
    IBitmapSurface LoadImage(System.IO.Stream stream);
    IBitmapSurface LoadImageFrom(IImageBuffer buffer);
    IBitmapSurface CreateImage(int width, int height);
    ImageData CreateImageData(byte[] data);
    PointF[] GetPoints(object source);
}
