/*
 * A disposable pattern builder that creates render targets from bytes, a byte slice, a stream, a
 * surface or blank dimensions, and also builds layouts, contexts and point arrays.
 */
using System;
using System.Drawing;
using System.IO;

internal interface IImageFactory
    : IPatternBuilder, IDisposable
{
    IRectangleBounds CreateLayout(RectangleF bounds, float angle, bool scale, IFillColor[] colors, ImageTileMode tileMode);

    IRenderTarget3 Create(byte[] data);

    /// <summary>
    /// This overload reads only length bytes of data, starting at offset.
    /// </summary>
    IRenderTarget3 Create(byte[] data, int offset, int length);

    IRenderTarget3 Create(Stream stream);

    IRenderTarget3 Create(IImageSurface surface);

    IRenderTarget3 CreateEmpty(int width, int height);

    IRenderContext CreateContext(byte[] data);

    PointF[] ToPoints(object source);
}
