/*
 * Applies a horizontal skew by an angle in degrees. TransformPoint shifts X by Y times the tangent
 * of the angle and leaves Y unchanged. TransformRectangle skews the four corners and returns their
 * bounding box. GetDefaultMode reports AnchorKind.Skew.
 */
using System;
using System.Drawing;

sealed class SkewTransform2 : IBoundsProvider
{
    private float angle;

    [System.Runtime.CompilerServices.SpecialName]
    public AnchorKind GetDefaultMode()
    {
        return AnchorKind.Skew;
    }

    public SkewTransform2()
    {
    }

    public float GetAngle()
    {
        return this.angle;
    }

    public void SetAngle(float value)
    {
        this.angle = value;
    }

    public PointF TransformPoint(PointF point)
    {
        // For example, angle 45 and point (1,2): tan is about 1, giving (3,2).
        double num = (double)this.angle * 3.1415926535897931 / 180.0;
        float num2 = point.X + point.Y * (float)Math.Tan(num);
        return new PointF(num2, point.Y);
    }

    public RectangleF TransformRectangle(RectangleF rect)
    {
        PointF pointF = this.TransformPoint(new PointF(rect.X, rect.Y));
        PointF pointF2 = this.TransformPoint(new PointF(rect.X + rect.Width, rect.Y));
        PointF pointF3 = this.TransformPoint(new PointF(rect.X, rect.Y + rect.Height));
        PointF pointF4 = this.TransformPoint(new PointF(rect.X + rect.Width, rect.Y + rect.Height));
        // Min and max cover both skew directions. For example, rect (0,0,10,10) at 45° gives
        // corners (0,0), (10,0), (10,10), (20,10), so the result is (0,0,20,10).
        float single = Math.Min(Math.Min(pointF.X, pointF2.X), Math.Min(pointF3.X, pointF4.X));
        float num = Math.Min(Math.Min(pointF.Y, pointF2.Y), Math.Min(pointF3.Y, pointF4.Y));
        float single2 = Math.Max(Math.Max(pointF.X, pointF2.X), Math.Max(pointF3.X, pointF4.X));
        float num2 = Math.Max(Math.Max(pointF.Y, pointF2.Y), Math.Max(pointF3.Y, pointF4.Y));
        return new RectangleF(single, num, single2 - single, num2 - num);
    }
}
