/*
 * Scales points and rectangles by separate X and Y factors. Both factors start at 0, so every
 * result collapses to the origin with zero size until they are set. For example, point (10, 4)
 * with ScaleX 2 and ScaleY 0.5 becomes (20, 2). Rectangles scale position and size alike, with
 * width following X and height following Y.
 */
using System.Drawing;
using Aspose.Diagram;

internal sealed class ScaleTransform : IBoundsProvider

{
    private float scaleX;
    private float scaleY;
    public ScaleTransform()
    {
    }


    public float ScaleX()
    {
        return scaleX;
    }

    public void ScaleX(float value)
    {
        scaleX = value;
    }

    public float ScaleY()
    {
        return scaleY;
    }

    public void ScaleY(float value)
    {
        scaleY = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public AnchorKind GetDefaultMode()
    {
        return AnchorKind.Append;
    }

    public System.Drawing.PointF TransformPoint(PointF point)
    {
        return new PointF(point.X * scaleX, point.Y * scaleY);
    }

    public System.Drawing.RectangleF TransformRectangle(RectangleF rectangle)
    {
        return new RectangleF(rectangle.X * scaleX, rectangle.Y * scaleY, rectangle.Width * scaleX, rectangle.Height * scaleY);
    }
}
