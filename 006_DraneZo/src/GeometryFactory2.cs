/*
 * Builds a fresh rotation matrix from the context's angle. The angle is read through GetScale and
 * converted to degrees, and the matrix turns either about the origin or about a given center
 * point.
 */
using System.Drawing;

internal sealed class GeometryFactory2
{
    public static TransformMatrix4 Create(RenderContext6 context)
    {
        TransformMatrix4 matrix = new TransformMatrix4();
        matrix.Rotate((float)AngleConverter.ToDegrees(context.GetScale()));
        return matrix;
    }

    public static TransformMatrix4 Create(RenderContext6 context, PointF center)
    {
        TransformMatrix4 matrix = new TransformMatrix4();
        matrix.RotateAt((float)AngleConverter.ToDegrees(context.GetScale()), center);
        return matrix;
    }
}
