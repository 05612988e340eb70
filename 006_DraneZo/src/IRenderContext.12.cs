/*
 * Extends a disposable graphics context. It adds layout over a rectangle and angle with color
 * styles and a PatternExtend mode, opening raster canvases from bytes, streams, pixel sources or a
 * blank size, and decoding.
 */
using System;
using System.Drawing;
using System.IO;

internal interface IRenderContext : IGraphicsContext, IDisposable
{
    IRenderableSurface Layout(RectangleF bounds, float angle, bool scale, IColorStyle[] colors, PatternExtend extend);

    IRasterCanvas Open(byte[] data);

    IRasterCanvas Open(byte[] data, int width, int height);

    IRasterCanvas Open(Stream stream);

    IRasterCanvas Open(IPixelSource source);

    IRasterCanvas Open(int width, int height);

    IResultSource Decode(byte[] data);

    PointF[] GetPoints(object source);
}
