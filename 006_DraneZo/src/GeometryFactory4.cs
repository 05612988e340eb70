/*
 * Implements the graphics factory interfaces by building one new object per call. The objects
 * include matrices, a solid brush, image resources, gradient fills, bitmaps, colour stops and an
 * archive reader, most of them built directly from the arguments. The factory holds no state, so
 * Dispose has nothing to release. GetPathPoints does its own work: it reduces a path to its
 * on-curve points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class GeometryFactory4 : IGraphicsContext, IGraphicsFactory, IDisposable
{
    /// <summary>
    /// Copies the first six values of the argument's GetDashes array into a new TransformMatrix, in
    /// SetMatrix's parameter order. No multiplication takes place, and an array shorter than six
    /// throws IndexOutOfRangeException.
    /// </summary>
    public IPathBuilder4 MultiplyMatrix(IPathBuilder4 matrix)
    {
        float[] array = matrix.GetDashes();
        return new TransformMatrix(array[0], array[1], array[2], array[3], array[4], array[5]);
    }

    public IPathBuilder4 SetMatrix(float m11, float m12, float m21, float m22, float dx, float dy)
    {
        return new TransformMatrix(m11, m12, m21, m22, dx, dy);
    }

    public IPathBuilder4 GetMatrix()
    {
        return new TransformMatrix();
    }

    public IColorProvider CreateSolidBrush(Color color)
    {
        return new TintBrush(color);
    }

    public IRasterImage CreateFromBytes(byte[] data, TileMode mode, float scale, IPathBuilder4 matrix)
    {
        return new ImageResource3(data, mode, scale, matrix);
    }

    public IRasterImage CreateFromBytesSimple(byte[] data)
    {
        return new ImageResource3(data);
    }

    public IRasterImage CreateFromLayout(PointF origin, IPathBuilder4 matrix, IColorSetting[] colors, RectangleF bounds, float radius, RectangleF clip)
    {
        // Passes this factory to VignetteRenderer along with the other arguments and returns the
        // image it renders.
        return VignetteRenderer.RenderVignette(origin, matrix, colors, this, bounds, radius, clip);
    }

    public IBoundedElement CreateShape(RectangleF bounds, float angle, bool scalable, IColorSetting[] colors, TileMode mode)
    {
        return new LinearGradientFill2(bounds, angle, scalable, colors, mode);
    }

    public IBoundedElement CreateGradientBrush(RectangleF bounds, IColorSetting[] colors)
    {
        return new LinearGradientFill2(bounds, colors);
    }

    public IBitmapContext CreateImage(byte[] data)
    {
        return new ManagedBitmap(data);
    }

    public IBitmapContext CreateImageFromStream(Stream stream)
    {
        return new ManagedBitmap(stream);
    }

    public IBitmapContext CreateImageFromSegment(byte[] data, int offset, int length)
    {
        return new ManagedBitmap(data, offset, length);
    }

    public IBitmapContext CreateBlankImage(int width, int height)
    {
        return new ManagedBitmap(width, height);
    }

    public IColorSetting CreatePen(Color color, float position)
    {
        return new ColorStop3(color, position);
    }

    public IImageDecoder2 CreateFont(byte[] data)
    {
        return new ArchiveReader3(data);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// The argument must be an IGraphicsState3, otherwise the cast throws InvalidCastException.
    /// </summary>
    public PointF[] GetPathPoints(object path)
    {
        GraphicsPath graphicsPath = DrawingConverter.ToGraphicsPath((IGraphicsState3)path);
        List<PointF> list = new List<PointF>();
        for (int i = 0; i < graphicsPath.PointCount; i++)
        {
            // A type of 3 marks a cubic Bézier point, and these come in runs of three: two control
            // points, then an end point. The index therefore skips ahead by two so that only the
            // end point is kept. Example: types Start, Bezier, Bezier, Bezier yield points 0 and
            // 3.
            if ((graphicsPath.PathTypes[i] & 3) == 3)
            {
                i += 2;
            }
            list.Add(graphicsPath.PathPoints[i]);
        }
        return list.ToArray();
    }

    public IBitmapContext CreateImageFromPath(IRasterImage image)
    {
        return new ManagedBitmap(image);
    }
}
