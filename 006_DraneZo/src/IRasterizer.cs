/*
 * Disposable graphics factory. It creates linear gradients from a bounds, an angle, stops and a
 * tiling mode. It loads images from encoded bytes, raw pixel bytes with a size, a Stream or image
 * data, creates blank bitmaps, opens byte streams and returns a path's points.
 */
using System;
using System.Drawing;
internal interface IRasterizer : IGraphicsFactory2, IDisposable
{
	IDisposableShape CreateLinearGradient(RectangleF bounds, float angle, bool scalable, IGradientStop2[] stops, ImageTilingMode tilingMode);
	IGraphicsContext5 LoadImage(byte[] data);
	IGraphicsContext5 LoadRawImage(byte[] data, int width, int height);
	IGraphicsContext5 LoadImage(System.IO.Stream stream);
	IGraphicsContext5 FromImageData(IImageData imageData);
	IGraphicsContext5 CreateBitmap(int width, int height);
	IStreamSource2 OpenStream(byte[] data);
	PointF[] GetPoints(object path);
}
