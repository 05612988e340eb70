/*
 * Turns an elliptical arc given in endpoint form (start and end points, two radii, a rotation in
 * degrees, and large-arc and sweep flags) into cubic Bezier pieces added to a ShapePath2.
 * AddArcToPath calls Calc. Calc moves the chord into a unit-circle frame and finds the center. It
 * then has PipeAngles split the arc into one to four equal pieces, sizes the control handles with
 * ArcTan, and maps the points back through one Matrix. FillEllipseBezierPoints and ScaleRectangle
 * are standalone helpers for whole ellipses and for scaling rectangles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcGeometry
{
    /// <summary>
    /// prev and cur are the start and end vectors, both of length 1, so cs and sn begin as the
    /// cosine and sine of the angle between them. dim is the piece count: 1 for a small arc with cs
    /// ≥ 0, 2 for a small arc with cs &lt; 0, 3 for a large arc with cs &lt; 0 and 4 for a large
    /// arc with cs ≥ 0. For dim 1 the raw cosine and sine are returned; otherwise they are replaced
    /// by the cosine and sine of one piece's step.
    /// </summary>
    private static void PipeAngles(PointF prev, PointF cur, bool largeArc, bool sweep, out float cs, out float sn, out int dim)
    {
        cs = prev.X * cur.X + prev.Y * cur.Y;
        sn = prev.X * cur.Y - prev.Y * cur.X;

        if (cs >= 0)
        {
            if (largeArc)
            {
                dim = 4;
            }
            else
            {
                dim = 1;
                return;
            }
        }
        else
        {
            dim = largeArc ? 3 : 2;
        }

        float ang = (float)Math.Atan2(sn, cs);
        // The angle is forced into the sweep direction, into [0, 2π) when sweep is set and
        // negative otherwise, and then split evenly. Example: a large arc whose endpoints are 60°
        // apart has cs = 0.5 and dim 4; if Atan2 gives −60° and sweep is set, it becomes 300°, so
        // each piece turns 75°.
        if (sweep)
        {
            if (ang < 0) ang += 2 * (float)Math.PI;
        }
        else
        {
            if (ang > 0) ang -= 2 * (float)Math.PI;
        }

        ang = ang / dim;
        cs = (float)Math.Cos(ang);
        sn = (float)Math.Sin(ang);
    }

    /// <summary>
    /// Returns the control-handle length for a Bezier piece of a unit circle, with x the cosine of
    /// the piece's angle θ and y = 1 as Calc passes it. g and f become cos²(θ/2) and sin²(θ/2), and
    /// after the roots the result is 4(1 − cos(θ/2)) / (3 sin(θ/2)). For a quarter turn, x = 0: g =
    /// f = 0.5, both roots are 0.7071, and the result is 4 × 0.2929 / 0.7071 / 3 ≈ 0.5523. x = 1, a
    /// zero-length piece, gives f = 0 and returns 0.
    /// </summary>
    private static float ArcTan(float x, float y)
    {
        float csx = y * y;
        float res = 0;

        float g = (csx + x) / 2f;
        if (g < 0)
        {
            return res;
        }

        float f = csx - g;
        if (f <= 0)
        {
            return res;
        }

        f = (float)Math.Sqrt(f);
        g = (float)Math.Sqrt(g);

        res = 4 * (y - g) / 3;

        // The numerator is checked against 1e-6 × f before dividing, so any handle that would come
        // out at or below 1e-6 is returned as exactly 0.
        if (res <= 1e-6f * f)
        {
            res = 0;
        }
        else
        {
            res = 4 * (y - g) / f / 3;
        }

        return res;
    }

    /// <summary>
    /// The dim value from Calc selects the output. −1 means start and end coincide, and a
    /// degenerate BoundsGeometry at startPos is added. 0 means a radius was unusable, and a
    /// straight BoundsGeometry from start to end is added. Otherwise Calc returned three points per
    /// Bezier piece.
    /// </summary>
    internal static void AddArcToPath(PointF startPos, PointF endPos, SizeF ptRadius, float angle, bool largeArcFlag,
        bool sweepFlag, ShapePath2 path)
    {
        int dim;
        ArrayList points = Calc(startPos.X, startPos.Y, ptRadius.Width, ptRadius.Height, angle,
            largeArcFlag, sweepFlag, endPos.X, endPos.Y, out dim);

        if (dim == -1)
        {
            path.Add(new BoundsGeometry(new PointF[] { startPos, startPos }));
            return;
        }

        if (dim == 0)
        {
            path.Add(new BoundsGeometry(new PointF[] { startPos, endPos }));
            return;
        }

        for (int i = 0; i < points.Count; i += 3)
        {
            // Each triple is (first control, second control, end). The first piece starts at
            // startPos and each later one at the previous triple's end, points[i − 1].
            BezierSegment2 crv = new BezierSegment2(i == 0 ? startPos : (PointF)points[i - 1], (PointF)points[i],
                (PointF)points[i + 1], (PointF)points[i + 2]);

            path.Add(crv);
        }
    }

    /// <summary>
    /// Accepts the radius only when its square exceeds distance × epsilon, where distance is the
    /// squared half-chord. An accepted negative radius is set to 0, which the zero check in Calc
    /// then turns into the straight-line case.
    /// </summary>
    private static bool CheckAndCorrect(float distance, float epsilon, ref float radius)
    {
        bool valid = radius * radius > distance * epsilon;
        if (valid && radius < 0)
        {
            radius = 0;
        }
        return valid;
    }

    /// <summary>
    /// Returns the Bezier points for the arc from (x0, y0) to (x, y) and sets dim to the piece
    /// count. It returns null with dim −1 for coincident endpoints and with dim 0 for unusable
    /// radii. On success the list holds 3 × dim points and ends exactly at (x, y).
    /// </summary>
    private static ArrayList Calc(float x0, float y0, float rx, float ry, float angle,
        bool largeArcFlag, bool sweepFlag, float x, float y, out int dim)
    {
        // (x1, y1) is half the chord; measured from the chord midpoint, the start sits at −(x1,
        // y1) and the end at +(x1, y1).
        float x1 = (x - x0) / 2.0f;
        float y1 = (y - y0) / 2.0f;

        float rxpx = rx;
        float rypx = ry;

        dim = -1;

        float x2px = x1 * x1 + y1 * y1;

        if (x2px < 1e-12f)
        {
            return null;
        }

        //Check if the enter data is corect
        if (!CheckAndCorrect(x2px, 1e-12f, ref rxpx) ||
          !CheckAndCorrect(x2px, 1e-12f, ref rypx))
        {
            dim = 0;
            return null;
        }

        if (rxpx == 0 || rypx == 0)
        {
            dim = 0;
            return null;
        }

        // Multiplying by 0.017453292 (π/180) converts degrees to radians; the sign is flipped so
        // the chord is rotated into the ellipse's own axes.
        angle = -angle * 0.017453292f;
        float ca = (float)Math.Cos(angle);
        float sa = (float)Math.Sin(angle);

        float t;

        t = x1 * ca - y1 * sa;
        y1 = x1 * sa + y1 * ca;
        x1 = t;

        //All parameters are correct we can correct radiuses now
        x1 /= rxpx;
        y1 /= rypx;
        // After dividing by the radii the ellipse is a unit circle, so a squared half-chord above
        // 1 means the chord is longer than the diameter.
        x2px = x1 * x1 + y1 * y1;

        float cx, cy;
        bool tooSmall = false;
        // Radii too small to span the chord are scaled up until they just reach, and the center
        // goes to the chord midpoint. Example: start (0, 0), end (4, 0), rx = ry = 1, angle 0
        // gives x1 = 2 and x2px = 4, so t = 2, the radii become 2, x1 becomes 1, and the center
        // stays at (2, 0).
        if (x2px > 1.0f)
        {
            t = (float)Math.Sqrt(x2px);
            rxpx *= t;
            rypx *= t;
            cx = 0;
            cy = 0;
            tooSmall = true;
            x1 /= t;
            y1 /= t;
        }
        else
        {
            // Otherwise the center lies on the chord's perpendicular at t × half-chord from the
            // midpoint, where t² = (1 − d²)/d² with d² = x2px, which puts both endpoints on the
            // unit circle. Equal flags pick one side and differing flags the other.
            t = (float)Math.Sqrt((1.0f - x2px) / x2px);
            if (sweepFlag != largeArcFlag)
            {
                cx = -t * y1;
                cy = t * x1;
            }
            else
            {
                cx = t * y1;
                cy = -t * x1;
            }
        }

        PointF a1 = new PointF(-x1 - cx, -y1 - cy);
        PointF a2 = new PointF(x1 - cx, y1 - cy);

        // Maps the unit frame back to page space: it scales by the final radii, rotates by the
        // arc's rotation and moves to the chord midpoint. When the center is off the midpoint, the
        // (cx, cy) offset is prepended so that it is applied before scaling.
        Matrix mtrx = new Matrix(ca * rxpx, -sa * rxpx,
                              sa * rypx, ca * rypx,
                              (x0 + x) / 2f, (y0 + y) / 2f);

        if (!tooSmall)
        {
            mtrx.Translate(cx, cy, MatrixOrder.Prepend);
        }

        float cs, sn;
        PipeAngles(a1, a2, largeArcFlag, sweepFlag, out cs, out sn, out dim);
        float handle = ArcTan(cs, 1);
        // With sweep unset the step angle is negative, so the handle is negated to keep the
        // control points along the direction of travel.
        if (!sweepFlag) handle = -handle;

        // (−y, x) is the tangent at a unit-circle point. Scaled by handle, it is added at a
        // piece's start to get the outgoing control point and subtracted at its end to get the
        // incoming one.
        float anchorDx = -handle * a1.Y;
        float anchorDy = handle * a1.X;

        ArrayList list = new ArrayList();
        // Rotates a1 by the step (cs, sn) dim − 1 times to get the interior joints. With dim 1 the
        // loop is skipped, and cs is then the cosine of the whole arc, which matches the single
        // piece.
        for (int k = 1; k < dim; k++)
        {
            PointF tmp = new PointF(a1.X * cs - a1.Y * sn, a1.X * sn + a1.Y * cs);

            float nextAnchorDx = -handle * tmp.Y;
            float nextAnchorDy = handle * tmp.X;

            PointF[] points = new PointF[3];
            points[0] = new PointF(a1.X + anchorDx, a1.Y + anchorDy);
            points[1] = new PointF(tmp.X - nextAnchorDx, tmp.Y - nextAnchorDy);
            points[2] = tmp;

            //Transform
            mtrx.TransformPoints(points);
            list.Add(points[0]);
            list.Add(points[1]);
            list.Add(points[2]);

            a1 = tmp;
            anchorDx = nextAnchorDx;
            anchorDy = nextAnchorDy;
        }

        {
            float nextAnchorDx = -handle * a2.Y;
            float nextAnchorDy = handle * a2.X;

            PointF[] points = new PointF[2];
            points[0] = new PointF(a1.X + anchorDx, a1.Y + anchorDy);
            points[1] = new PointF(a2.X - nextAnchorDx, a2.Y - nextAnchorDy);

            //Transform
            mtrx.TransformPoints(points);
            list.Add(points[0]);
            list.Add(points[1]);
            // The last end point is the exact (x, y) rather than a transformed a2, so matrix
            // rounding cannot move the path's end.
            list.Add(new PointF(x, y));
        }

        return list;
    }

    /// <summary>
    /// Fills rgt[0] to rgt[12] in place with four cubic Beziers around the ellipse in rect. The
    /// on-curve points are left-middle (0 and 12), top-center (3), right-middle (6) and
    /// bottom-center (9), with two control points between each pair. rgt must hold at least 13
    /// entries.
    /// </summary>
    internal static void FillEllipseBezierPoints(RectangleF rect, PointF[] rgt)
    {
        // 0.2761424 × width equals 0.5522848 × half-width, the quarter-turn handle length from
        // ArcTan scaled to this ellipse.
        SizeF offset = new SizeF(rect.Width * 0.2761424f, rect.Height * 0.2761424f);
        PointF center = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);

        rgt[0].X = rect.Left;
        rgt[1].X = rect.Left;
        rgt[11].X = rect.Left;
        rgt[12].X = rect.Left;
        rgt[5].X = rect.Right;
        rgt[6].X = rect.Right;
        rgt[7].X = rect.Right;
        rgt[2].X = center.X - offset.Width;
        rgt[10].X = center.X - offset.Width;
        rgt[4].X = center.X + offset.Width;
        rgt[8].X = center.X + offset.Width;
        rgt[3].X = center.X;
        rgt[9].X = center.X;

        rgt[2].Y = rect.Top;
        rgt[3].Y = rect.Top;
        rgt[4].Y = rect.Top;
        rgt[8].Y = rect.Bottom;
        rgt[9].Y = rect.Bottom;
        rgt[10].Y = rect.Bottom;
        rgt[7].Y = center.Y + offset.Height;
        rgt[11].Y = center.Y + offset.Height;
        rgt[1].Y = center.Y - offset.Height;
        rgt[5].Y = center.Y - offset.Height;
        rgt[0].Y = center.Y;
        rgt[12].Y = center.Y;
        rgt[6].Y = center.Y;
    }

    /// <summary>
    /// Every coordinate is scaled by ratio / 96; for example, xRatio 72 maps Left 96 to 72 and
    /// Width 192 to 144.
    /// </summary>
    internal static RectangleF ScaleRectangle(float xRatio, float yRatio, RectangleF rc)
    {
        return new RectangleF(xRatio * rc.Left / 96f, yRatio * rc.Top / 96f,
          xRatio * rc.Width / 96f, yRatio * rc.Height / 96f);
    }
}
