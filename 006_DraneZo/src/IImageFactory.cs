/*
 * Disposable image factory that builds bitmap canvases from bytes, a byte range, a stream, another
 * image source or a blank width and height, and also gradient frames, tile decoders and point
 * arrays.
 */
using System.Drawing;

internal interface IImageFactory : gnh, System.IDisposable
{
    IDrawingSurface2 CreateFrame(RectangleF rectangleF, float startAngle, bool close, IGradientStop2[] points, gxw matrix);
    IBitmapCanvas CreateFromBytes(byte[] data);
    IBitmapCanvas CreateFromBytesRange(byte[] data, int offset, int count);
    IBitmapCanvas CreateFromStream(System.IO.Stream stream);
    IBitmapCanvas CreateFromSource(IImageSource2 source);
    IBitmapCanvas CreateEmpty(int width, int height);
    ITileSource CreateDecoder(byte[] data);
    PointF[] GetPoints(object source);
}
