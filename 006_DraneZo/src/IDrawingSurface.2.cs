/*
 * Adds a brush and a PointF location to the drawing, range and resource contracts.
 */
using System;
using System.Drawing;

interface IDrawingSurface : IRangeCollection, IGraphicsContext4, ITypedResource, IDisposable
{

    IPainter GetBrush();

    void SetBrush(IPainter brush);

    PointF GetLocation();

    void SetLocation(PointF location);
}
