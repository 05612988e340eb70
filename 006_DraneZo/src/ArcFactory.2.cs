using System;
using System.Drawing;

/// <summary>Builds arcs on an ellipse from start and end points</summary>
internal sealed class ArcFactory
{
    #region Public Methods

    /// <summary>
    /// Calculates the arc from given rectangle and start, end Points
    /// </summary>
    public ArcGeometry2 ComputeArc(System.Drawing.RectangleF rectangle, System.Drawing.PointF startPoint, System.Drawing.PointF endPoint)
    {
        return ComputeArc(rectangle, startPoint, endPoint, ArcDirection.Shortest);
    }

    /// <summary>Calculates the arc from given rectangle, start and end points and direction.</summary>
    /// <param name="circleRect">The bounding rectangle.</param>
    /// <param name="startPoint">The start point.</param>
    /// <param name="endPoint">The end point.</param>
    /// <param name="direction">The direction.</param>
    /// <returns></returns>
    public ArcGeometry2 ComputeArc(System.Drawing.RectangleF circleRect, System.Drawing.PointF startPoint, System.Drawing.PointF endPoint, ArcDirection direction)
    {
        double alpha1, alpha2, angle;

        System.Drawing.SizeF halfSize = new System.Drawing.SizeF(circleRect.Width / 2, circleRect.Height / 2);
        System.Drawing.PointF midPoint = new System.Drawing.PointF(circleRect.X + halfSize.Width, circleRect.Y + halfSize.Height);

        alpha1 = System.Math.Atan2(startPoint.Y - midPoint.Y, startPoint.X - midPoint.X);
        alpha2 = System.Math.Atan2(endPoint.Y - midPoint.Y, endPoint.X - midPoint.X);

        angle = SweepAngle(alpha1, alpha2, direction);

        alpha1 = AngleHelper.ToDegrees(alpha1);

        return new ArcGeometry2(circleRect, alpha1, angle);
    }

    #endregion

    #region Methods

    /// <summary>Gets the sweep angle in degrees.</summary>
    /// <param name="xAngle">The start angle.</param>
    /// <param name="yAngle">The end angle.</param>
    /// <param name="direction">The direction.</param>
    /// <returns></returns>
    private static double SweepAngle(double xAngle, double yAngle, ArcDirection direction)
    {
        double delta = DeltaAngle(xAngle, yAngle, direction);
        if (delta == 0d)
        {
            return 360d;
        }

        if (direction == ArcDirection.Shortest)
        {
            delta = NormalizeAngle(delta);
        }

        return AngleHelper.ToDegrees(delta);
    }

    /// <summary>Brings the angle into the range from -PI to PI.</summary>
    /// <param name="angle">The angle.</param>
    /// <returns></returns>
    private static double NormalizeAngle(double angle)
    {
        if (angle > System.Math.PI)
        {
            angle -= 2.0 * System.Math.PI;
        }
        else if (angle < -System.Math.PI)
        {
            angle += 2.0 * System.Math.PI;
        }

        return angle;
    }

    /// <summary>Gets the difference between the angles.</summary>
    /// <param name="xAngle">The start angle.</param>
    /// <param name="yAngle">The end angle.</param>
    /// <param name="direction">The direction.</param>
    /// <returns></returns>
    private static double DeltaAngle(double xAngle, double yAngle, ArcDirection direction)
    {
        switch (direction)
        {
            case ArcDirection.AntiClockwise:
                if (yAngle < xAngle)
                {
                    yAngle += 2.0 * System.Math.PI;
                }
                break;
            case ArcDirection.Clockwise:
                if (yAngle > xAngle)
                {
                    xAngle += 2.0 * System.Math.PI;
                }
                break;
            default:
                break;
        }

        return (yAngle - xAngle);
    }

    #endregion
}
