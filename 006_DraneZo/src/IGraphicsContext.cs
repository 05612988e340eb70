/*
 * Disposable graphics factory that builds gradient brushes, creates bitmap contexts from byte
 * arrays, pixel arrays with two int dimensions, streams, raster images or bare sizes, decodes
 * images and extracts points.
 */
using System;
using System.Drawing;
using System.IO;

#nullable disable
internal interface IGraphicsContext : IGraphicsFactory, IDisposable
{
  IBoundedElement CreateGradientBrush(RectangleF p0, float p1, bool p2, IColorSetting[] p3, TileMode p4);

  IBitmapContext CreateBitmapFromBytes(byte[] p0);

  IBitmapContext CreateBitmapFromPixels(byte[] p0, int p1, int p2);

  IBitmapContext CreateBitmapFromStream(Stream p0);

  IBitmapContext CreateBitmapFromImage(IRasterImage p0);

  IBitmapContext CreateBitmap(int p0, int p1);

  IImageDecoder2 DecodeImage(byte[] p0);

  PointF[] GetPoints(object p0);
}
