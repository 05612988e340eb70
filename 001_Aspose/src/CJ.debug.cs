/*
 * Renders a picture as a three-dimensional beveled slab. The constructor first draws the source
 * image and a horizontally mirrored copy side by side into one double-width texture. It then
 * scales the target rectangle so its longer side spans -1 to 1, and chooses a tessellation routine
 * from the format's top bevel type. Both Init methods fill a TextureQuad array with four vertices
 * per quad: the sloped straight strips first, then the rounded corners, then any inner faces. Each
 * quad goes to the base class through BuildScene(ref quadIndex, ...), and every back face samples
 * the mirrored half of the texture. The format's rotation angles are passed to the base class
 * last, after all the geometry exists.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;

/// <summary>
/// Sets the width, height, threeDFormat and interpolators members, which it inherits from
/// SceneRenderer because this class declares none of them.
/// </summary>
internal sealed class BevelImageRenderer : SceneRenderer
{
    /// <summary>
    /// rect gives the output size, and also its position when it differs from srt; srt sets the
    /// normalization, and cornerSize is divided by the same dMax.
    /// </summary>
    public BevelImageRenderer(float cornerSize, RectangleF rect, RectangleF srt, System.Drawing.Bitmap origimage, ThreeDFormat format)
    {
        // Adding 0.5 before truncating rounds positive sizes to the nearest pixel; the Init
        // methods later compare width and height to decide which texture axis gets the stretched
        // scale.
        width = (int)(rect.Width + 0.5);
        height = (int)(rect.Height + 0.5);
        threeDFormat = format;
        // The bitmap handed to the base class is twice the source width, so u 0..0.5 addresses the
        // original and u 0.5..1 the mirrored copy drawn below.
        BuildScene(new System.Drawing.Bitmap(origimage.Width * 2, origimage.Height));

        double left, right, bottom, top, back, front, dMax, shift;

        // Bitmap() is drawn into here, so this must follow the BuildScene(bitmap) call above; the
        // using block disposes the Graphics afterwards.
        using (Graphics g = Graphics.FromImage(Bitmap()))
        {
            g.DrawImage(origimage, 0, 0, origimage.Width, origimage.Height);
            // A negative destination width flips the image horizontally: drawn leftward from x =
            // 2W, it fills the right half, and original column 0 lands at the far right.
            g.DrawImage(origimage, origimage.Width + origimage.Width, 0, -origimage.Width, origimage.Height);
        }

        // Bevel width and height come from the format through EmuToPixelsScaled, and are divided
        // by dMax below.
        float bevelWidth = (float)UnitConverter3.EmuToPixelsScaled(format.GetBevelWidth());
        float bevelHeight = (float)UnitConverter3.EmuToPixelsScaled(format.GetBevelHeight());
        float offset = 0f;

        dMax = Math.Max(srt.Width, srt.Height);

        // offset is 0 here, so shift is 0 and the six additions below leave the bounds unchanged.
        shift = offset / dMax;
        // tb1 and tbr are the bevel sizes as fractions of dMax; the Init methods receive them as
        // bevelWidth and bevelHeight. For example, a 20 px bevel with dMax 200 gives 0.1.
        double tb1 = bevelWidth / dMax;
        double tbr = bevelHeight / dMax;
        PointF point = new PointF();

        // point stays at the origin unless srt and rect differ, in which case rect's position
        // shifts every bound.
        if (srt != rect)
        {
            point.X = rect.X;
            point.Y = rect.Y;
        }

        // The longer srt side maps to -1..1 and the shorter side is centred. With srt = rect =
        // 200x100 at the origin, dMax = 200, right = (200-100)/100 = 1, left = -1, top =
        // (100-100+50)/100 = 0.5 and bottom = (-100+50)/100 = -0.5.
        right = (point.X + rect.Width - dMax / 2 + (dMax - srt.Width) / 2) / (dMax / 2);
        left = (point.X - dMax / 2 + (dMax - srt.Width) / 2) / (dMax / 2);
        top = (point.Y + rect.Height - dMax / 2 + (dMax - srt.Height) / 2) / (dMax / 2);
        bottom = (point.Y - dMax / 2 + (dMax - srt.Height) / 2) / (dMax / 2);

        // Front and back faces both start at z = 0; the Init methods cut the bevel depth as
        // negative z from the front.
        back = 0;
        front = 0;

        right += shift;
        top += shift;
        back += shift;
        bottom += shift;
        left += shift;
        front += shift;
        // cornerSize uses the same divisor as tb1, so for example 20 over 200 gives 0.1.
        float radius = (float)(cornerSize / dMax);

        // Only RelaxedInset has its own tessellation; SoftRound and every other bevel type use the
        // soft round one.
        switch (format.TopBevelType)
        {
            case BevelType.RelaxedInset:
                InitWithRelaxedInsetType(left, right, bottom, top, front, back, tb1, tbr, radius);
                break;
            case BevelType.SoftRound:
                InitWithSoftRoundType(left, right, bottom, top, front, back, tb1, tbr, radius);
                break;
            default:
                InitWithSoftRoundType(left, right, bottom, top, front, back, tb1, tbr, radius);
                break;
        }
        // Passes the format's three rotation angles to the base class once every quad has been
        // handed over.
        BuildScene(format.RotationX, format.RotationY, format.RotationZ);
    }

    /// <summary>
    /// The profile is an elliptical arc sampled densely near the outer rim. All lengths are in the
    /// normalized space set up by the constructor, where bevelWidth and cornerRadius are fractions
    /// of dMax.
    /// </summary>
    private void InitWithSoftRoundType(double left, double right, double bottom, double top, double front, double back, double bevelWidth, double bevelHeight, double cornerRadius)
    {
        // range and range1 are the longer and shorter output sides in pixels. When srt and rect
        // share proportions, their ratio equals the half-extent of the shorter normalized side.
        double range = Math.Max(width, height);
        double range1 = Math.Min(width, height);
        // radius caps how far the corner rings reach inward: the smaller of the corner radius and
        // the bevel width.
        double radius = Math.Min(cornerRadius, bevelWidth);

        // Only the four back corners, indices 4 to 7, are used, for the backside quad at the end.
        SpacePoint[] points = {new SpacePoint(left, top, front), new SpacePoint(right, top, front), new SpacePoint(right, bottom, front), new SpacePoint(left, bottom, front),
                new SpacePoint(right, top, back), new SpacePoint(left, top, back), new SpacePoint(left, bottom, back), new SpacePoint(right, bottom, back)};

        double step = bevelWidth / 50;
        double stepSize = step;
        // the angle controls the density of triangles, the higher density, the more accurate
        double tt = Math.Max(0.5, cornerRadius * range / 200);
        double angle = 0;
        int pos = 0;

        double deltaX = right - left;
        double deltaY = top - bottom;
        // halfSize is half the longer normalized side, which is 1 when srt matches rect.
        double halfSize = Math.Max(deltaX, deltaY) / 2;
        double halfSizeSq = halfSize * halfSize;
        // depthScale stretches the ellipse z = -depthScale*sqrt(1 - (t - halfSize)^2/halfSize^2)
        // so that z is 0 at the rim (t = 0) and exactly -bevelHeight at t = bevelWidth. With
        // halfSize 1 and bevelWidth 0.1, the root is sqrt(0.19), about 0.436.
        double depthScale = bevelHeight / Math.Sqrt(1 - (halfSize - bevelWidth) * (halfSize - bevelWidth) / halfSizeSq);
        // The scales make u run 0..0.5 across the face and v run 0..1, whichever side is longer.
        // For 200x100, ratio is 0.5 and scaleY is 1, and top - bottom = 1 gives v 0..1.
        double ratio = range1 / range;
        double scaleX = 0.5;
        double scaleY = 0.5 / ratio;
        if (height > width)
        {
            scaleX = 0.5 / ratio;
            scaleY = 0.5;
        }

        // Reserves 16 vertices (four quads) per profile sample for the straight strips, written
        // from index 0 through pos. The corner quads are written through c, starting at sideStart
        // just past this block.
        int count = (int)(90 / tt + Math.Max(0, (bevelWidth - cornerRadius) / step) + 0.5) * 16;
        int c = count;
        int sideStart = c;
        // Adds room for the corner rings: 90/tt slices times the samples per slice.
        // RadiansToDegrees(Acos(1 - radius/halfSize))/tt counts the angle steps until halfSize*(1
        // - cos) reaches radius.
        count += (int)(90 / tt + 0.5) * (int)((AngleConverter2.RadiansToDegrees(Math.Acos(1 - radius / halfSize)) / tt + Math.Max(0, (radius - cornerRadius) / step) + 1) * 16 + 0.5);
        // Reserves room for the inner plateau: eight vertices per slice for its rounded ends, plus
        // four for its rectangle.
        if (bevelWidth < range1 / range)
        {
            if (cornerRadius > bevelWidth)
            {
                count += (int)(90 / tt + 0.5) * 8;
            }
            count += 4;
        }

        TextureQuad[] quads = new TextureQuad[count];
        // Sized at half the reserved vertex count plus two, and filled before the BuildScene calls
        // below.
        interpolators = new TriangleInterpolator[count / 2 + 2];

        // prevFrontZ carries the depth of the previous strip edge from one straight-strip
        // iteration to the next.
        double prevFrontZ = 0;

        // rounded corners of the side faces
        for (double a = 0; a < 90; a += tt)
        {
            // Each slice spans angle a to a + tt, clamped at 90 so the last slice ends exactly on
            // the straight edge's axis.
            double arc = Math.PI / 180.0 * a;
            double arc1 = Math.PI / 180.0 * ((a + tt) > 90 ? 90 : (a + tt));

            double cos1 = Math.Cos(arc) * cornerRadius;
            double cos2 = Math.Cos(arc1) * cornerRadius;
            // prevZ and angle restart for each slice, so every slice begins on the rim at depth 0
            // and samples the same insets as the straight strips.
            double prevZ = 0;
            angle = 0;

            for (double j = 0; j < radius; j += stepSize)
            {
                angle += tt;
                // While angle is at most 90, j1 = halfSize*(1 - cos(angle)), so samples crowd near
                // the rim where the profile is steepest. With halfSize 1 and tt 0.5, the first j1
                // is about 0.000038. Past 90 degrees it falls back to the fixed step.
                stepSize = angle > 90 ? step : halfSize - halfSize * Math.Cos(AngleConverter2.DegreesToRadians(angle)) - j;
                double j1 = j + stepSize;

                // Gives x = left + r - (r - j)*cos(a): the point at distance r - j from the corner
                // centre (left + r, top - r) along angle a, so j is measured inward from the
                // rounded rim.
                double x1 = left + cornerRadius - cos1 + cos1 * j / cornerRadius;
                double x2 = left + cornerRadius - cos2 + cos2 * j / cornerRadius;
                double x3 = left + cornerRadius - cos2 + cos2 * j1 / cornerRadius;
                double x4 = left + cornerRadius - cos1 + cos1 * j1 / cornerRadius;

                // Expands to (r - j)^2 - (x - left - r)^2, which is (r - j)^2*sin^2(a). Small
                // negatives from rounding are clamped to 0 before the square root.
                double tempX1 = j * j - 2 * cornerRadius * j + 2 * cornerRadius * (x1 - left) - (x1 - left) * (x1 - left);
                double tempX2 = j * j - 2 * cornerRadius * j + 2 * cornerRadius * (x2 - left) - (x2 - left) * (x2 - left);
                double tempX3 = j1 * j1 - 2 * cornerRadius * j1 + 2 * cornerRadius * (x3 - left) - (x3 - left) * (x3 - left);
                double tempX4 = j1 * j1 - 2 * cornerRadius * j1 + 2 * cornerRadius * (x4 - left) - (x4 - left) * (x4 - left);

                if (tempX1 < 0)
                    tempX1 = 0;
                if (tempX2 < 0)
                    tempX2 = 0;
                if (tempX3 < 0)
                    tempX3 = 0;
                if (tempX4 < 0)
                    tempX4 = 0;

                // Gives y = top - r + (r - j)*sin(a). At a = 0 the point sits on the straight left
                // edge at y = top - r; at a = 90 it sits on the top edge at x = left + r.
                double y1 = top - cornerRadius + Math.Sqrt(tempX1);
                double y2 = top - cornerRadius + Math.Sqrt(tempX2);
                double y3 = top - cornerRadius + Math.Sqrt(tempX3);
                double y4 = top - cornerRadius + Math.Sqrt(tempX4);

                // Uses the same profile as the straight strips, so corners and strips have equal
                // depths at equal insets. The clamp keeps samples past bevelWidth on the floor.
                double z = -depthScale * Math.Sqrt(1 - (j1 - halfSize) * (j1 - halfSize) / halfSizeSq);
                if (z < -bevelHeight)
                    z = -bevelHeight;

                // The ring at j takes the previous depth and the ring at j1 the new one, so
                // consecutive quads share edges.
                double zStart = front + prevZ;
                double zEnd = front + z;

                double u1 = (x1 - left) * scaleX / 2;
                double u2 = (x2 - left) * scaleX / 2;
                double u3 = (x3 - left) * scaleX / 2;
                double u4 = (x4 - left) * scaleX / 2;

                double v1 = (top - y1) * scaleY;
                double v2 = (top - y2) * scaleY;
                double v3 = (top - y3) * scaleY;
                double v4 = (top - y4) * scaleY;

                // Top-left corner quad, ordered j-ring at angle a + tt, j1-ring at a + tt, j1-ring
                // at a, then j-ring at a.
                quads[c++] = new TextureQuad(new SpacePoint(x2, y2, zStart), u2, v2);
                quads[c++] = new TextureQuad(new SpacePoint(x3, y3, zEnd), u3, v3);
                quads[c++] = new TextureQuad(new SpacePoint(x4, y4, zEnd), u4, v4);
                quads[c++] = new TextureQuad(new SpacePoint(x1, y1, zStart), u1, v1);

                // Reflecting x about the centre gives the top-right corner. Its vertex order is
                // reversed because the single reflection would otherwise flip the winding relative
                // to the top-left quad.
                double sx1 = right + left - x1;
                double sx2 = right + left - x2;
                double sx3 = right + left - x3;
                double sx4 = right + left - x4;

                double su1 = (sx1 - left) * scaleX / 2;
                double su2 = (sx2 - left) * scaleX / 2;
                double su3 = (sx3 - left) * scaleX / 2;
                double su4 = (sx4 - left) * scaleX / 2;

                quads[c++] = new TextureQuad(new SpacePoint(sx3, y3, zEnd), su3, v3);
                quads[c++] = new TextureQuad(new SpacePoint(sx2, y2, zStart), su2, v2);
                quads[c++] = new TextureQuad(new SpacePoint(sx1, y1, zStart), su1, v1);
                quads[c++] = new TextureQuad(new SpacePoint(sx4, y4, zEnd), su4, v4);

                // Reflecting y gives the bottom corners. Bottom-right is reflected twice and keeps
                // the top-left order; bottom-left is reflected once and is reversed again.
                double b1 = bottom + top - y1;
                double b2 = bottom + top - y2;
                double b3 = bottom + top - y3;
                double b4 = bottom + top - y4;

                double vb1 = (top - b1) * scaleY;
                double vb2 = (top - b2) * scaleY;
                double vb3 = (top - b3) * scaleY;
                double vb4 = (top - b4) * scaleY;

                quads[c++] = new TextureQuad(new SpacePoint(sx2, b2, zStart), su2, vb2);
                quads[c++] = new TextureQuad(new SpacePoint(sx3, b3, zEnd), su3, vb3);
                quads[c++] = new TextureQuad(new SpacePoint(sx4, b4, zEnd), su4, vb4);
                quads[c++] = new TextureQuad(new SpacePoint(sx1, b1, zStart), su1, vb1);

                quads[c++] = new TextureQuad(new SpacePoint(x3, b3, zEnd), u3, vb3);
                quads[c++] = new TextureQuad(new SpacePoint(x2, b2, zStart), u2, vb2);
                quads[c++] = new TextureQuad(new SpacePoint(x1, b1, zStart), u1, vb1);
                quads[c++] = new TextureQuad(new SpacePoint(x4, b4, zEnd), u4, vb4);

                prevZ = z;
            }
        }

        // straight edges of the front
        angle = 0;
        // d is the inset from the outer edge; the strips use the same cosine spacing as the corner
        // rings because angle restarts at 0.
        for (double d = 0; d <= bevelWidth; d += stepSize)
        {
            angle += tt;
            stepSize = angle > 90 ? step : halfSize - halfSize * Math.Cos(AngleConverter2.DegreesToRadians(angle)) - d;
            double d1 = d + stepSize;
            bool last = false;
            // The final strip is clamped to end exactly at bevelWidth, and last ends the loop
            // after it.
            if (d1 > bevelWidth)
            {
                d1 = bevelWidth;
                last = true;
            }

            // e1 and e2 start each strip where the corner arcs end. With cornerRadius 0 they equal
            // d, and neighbouring strips meet along the diagonals.
            double e1 = Math.Max(cornerRadius, d);
            double e2 = Math.Max(cornerRadius, d1);
            double xa = left + d;
            double xb = left + d1;
            double ya = bottom + e1;
            double yb = bottom + e2;
            double yc = top - e2;
            double yd = top - e1;

            double z = -depthScale * Math.Sqrt(1 - (d1 - halfSize) * (d1 - halfSize) / halfSizeSq);
            if (z < -bevelHeight)
                z = -bevelHeight;

            double zStart = front + prevFrontZ;
            double zEnd = front + z;

            // uc and ud equal (right - d - left)*scaleX/2, because the full span times its scale
            // is 1; vc and vd apply the same rule on the v axis.
            double ua = d * scaleX / 2;
            double ub = d1 * scaleX / 2;
            double uc = (1 - d * scaleX) / 2;
            double ud = (1 - d1 * scaleX) / 2;

            double va = e1 * scaleY;
            double vb = e2 * scaleY;
            double vc = 1 - e2 * scaleY;
            double vd = 1 - e1 * scaleY;

            quads[pos++] = new TextureQuad(new SpacePoint(xa, yd, zStart), ua, va);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yc, zEnd), ub, vb);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ub, vc);
            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), ua, vd);

            xa = right - d;
            xb = right - d1;

            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), uc, vd);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ud, vc);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yc, zEnd), ud, vb);
            quads[pos++] = new TextureQuad(new SpacePoint(xa, yd, zStart), uc, va);

            // The top and bottom strips run between the corner ends at left + e and right - e,
            // inset vertically by d.
            xa = left + e1;
            xb = left + e2;
            double xc = right - e1;
            double xd = right - e2;
            ya = top - d;
            yb = top - d1;

            ua = e1 * scaleX / 2;
            ub = e2 * scaleX / 2;
            uc = (1 - e1 * scaleX) / 2;
            ud = (1 - e2 * scaleX) / 2;

            va = d * scaleY;
            vb = d1 * scaleY;
            vc = 1 - d * scaleY;
            vd = 1 - d1 * scaleY;

            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), ua, va);
            quads[pos++] = new TextureQuad(new SpacePoint(xc, ya, zStart), uc, va);
            quads[pos++] = new TextureQuad(new SpacePoint(xd, yb, zEnd), ud, vb);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ub, vb);

            ya = bottom + d;
            yb = bottom + d1;

            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ub, vd);
            quads[pos++] = new TextureQuad(new SpacePoint(xd, yb, zEnd), ud, vd);
            quads[pos++] = new TextureQuad(new SpacePoint(xc, ya, zStart), uc, vc);
            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), ua, vc);

            prevFrontZ = z;

            if (last)
            {
                break;
            }
        }

        // The straight strips go to the base class before the corners; quadIndex keeps counting
        // through the corners and the inner faces.
        int quadIndex = 0;
        for (int i = 0; i < pos; i += 4)
        {
            BuildScene(ref quadIndex, quads[i], quads[i + 1], quads[i + 2], quads[i + 3]);
        }

        for (int i = sideStart; i < c; i += 4)
        {
            BuildScene(ref quadIndex, quads[i], quads[i + 1], quads[i + 2], quads[i + 3]);
        }

        // An inner plateau remains only when the bevel is narrower than the shorter half-extent.
        if (bevelWidth < range1 / range)
        {
            int start = pos;
            // The plateau lies at full bevel depth, matching the clamped floor of the profile.
            double backZ = front - bevelHeight;
            double u1 = 0, u2 = 0, v1 = 0, v2 = 0, v3 = 0, v4 = 0;

            // Only a corner radius wider than the bevel leaves rounded plateau ends. Each slice
            // adds a vertical strip on the left between the arc's upper and lower points, plus its
            // mirror on the right.
            if (cornerRadius > bevelWidth)
            {
                for (double a = 0; a < 90; a += tt)
                {
                    double arc1 = Math.PI / 180.0 * a;
                    double arc2 = Math.PI / 180.0 * ((a + tt) > 90 ? 90 : (a + tt));

                    // For example, cornerRadius 0.15 and bevelWidth 0.1 give 0.05, and the arc
                    // runs from x = left + 0.1 at a = 0 to left + 0.15 at a = 90.
                    double innerRadius = cornerRadius - bevelWidth;
                    double cos1 = Math.Cos(arc1) * innerRadius;
                    double cos2 = Math.Cos(arc2) * innerRadius;
                    double sin1 = Math.Sin(arc1) * innerRadius;
                    double sin2 = Math.Sin(arc2) * innerRadius;

                    double xa = left + cornerRadius - cos1;
                    double xb = left + cornerRadius - cos2;
                    double ya = top - cornerRadius + sin1;
                    double yb = top - cornerRadius + sin2;
                    double yc = bottom + cornerRadius - sin2;
                    double yd = bottom + cornerRadius - sin1;

                    u1 = (xa - left) * scaleX / 2;
                    u2 = (xb - left) * scaleX / 2;
                    v1 = (top - ya) * scaleY;
                    v2 = (top - yb) * scaleY;
                    v3 = (top - yc) * scaleY;
                    v4 = (top - yd) * scaleY;

                    quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, backZ), u1, v1);
                    quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, backZ), u2, v2);
                    quads[pos++] = new TextureQuad(new SpacePoint(xb, yc, backZ), u2, v3);
                    quads[pos++] = new TextureQuad(new SpacePoint(xa, yd, backZ), u1, v4);

                    xa = right - cornerRadius + cos1;
                    xb = right - cornerRadius + cos2;
                    u1 = (xa - left) * scaleX / 2;
                    u2 = (xb - left) * scaleX / 2;

                    quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, backZ), u2, v2);
                    quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, backZ), u1, v1);
                    quads[pos++] = new TextureQuad(new SpacePoint(xa, yd, backZ), u1, v4);
                    quads[pos++] = new TextureQuad(new SpacePoint(xb, yc, backZ), u2, v3);
                }

                for (int i = start; i < pos; i += 4)
                {
                    BuildScene(ref quadIndex, quads[i], quads[i + 1], quads[i + 2], quads[i + 3]);
                }
            }

            start = pos;
            // The middle rectangle starts where the rounded ends stop. When the corners are no
            // wider than the bevel, inset is bevelWidth and the rectangle alone covers the
            // plateau.
            double inset = Math.Max(cornerRadius, bevelWidth);
            u1 = inset * scaleX / 2;
            u2 = (right - left - inset) * scaleX / 2;
            v1 = bevelWidth * scaleY;
            v2 = (top - bottom - bevelWidth) * scaleY;

            quads[pos++] = new TextureQuad(new SpacePoint(left + inset, top - bevelWidth, backZ), u1, v1);
            quads[pos++] = new TextureQuad(new SpacePoint(right - inset, top - bevelWidth, backZ), u2, v1);
            quads[pos++] = new TextureQuad(new SpacePoint(right - inset, bottom + bevelWidth, backZ), u2, v2);
            quads[pos++] = new TextureQuad(new SpacePoint(left + inset, bottom + bevelWidth, backZ), u1, v2);
            BuildScene(ref quadIndex, quads[start], quads[start + 1], quads[start + 2], quads[start + 3]);
        }

        // The backside
        BuildScene(ref quadIndex, new TextureQuad(points[4], 0.5, 0), new TextureQuad(points[5], 1, 0), new TextureQuad(points[6], 1, 1), new TextureQuad(points[7], 0.5, 1));
    }

    /// <summary>
    /// The bevel dips to bevelHeight over bevelWidth in uniform steps, then rises linearly back to
    /// the front plane over a further indent, leaving a raised centre.
    /// </summary>
    private void InitWithRelaxedInsetType(double left, double right, double bottom, double top, double front, double back, double bevelWidth, double bevelHeight, double cornerRadius)
    {
        double range = Math.Max(width, height);
        double range1 = Math.Min(width, height);
        double radius = Math.Min(cornerRadius, bevelWidth);
        // The rise back to the front plane spans the same distance as the bevel itself.
        double indent = bevelWidth;

        SpacePoint[] points = {new SpacePoint(left, top, front), new SpacePoint(right, top, front), new SpacePoint(right, bottom, front), new SpacePoint(left, bottom, front),
                new SpacePoint(right, top, back), new SpacePoint(left, top, back), new SpacePoint(left, bottom, back), new SpacePoint(right, bottom, back)};

        double step = bevelWidth / 50;
        // the angle controls the density of triangles, the higher density, the more accurate
        double tt = Math.Max(0.5, cornerRadius * range / 200);
        double prevFrontZ = 0;
        int pos = 0;

        double deltaX = right - left;
        double deltaY = top - bottom;
        double halfSize = Math.Max(deltaX, deltaY) / 2;
        double halfSizeSq = halfSize * halfSize;
        double depthScale = bevelHeight / Math.Sqrt(1 - (halfSize - bevelWidth) * (halfSize - bevelWidth) / halfSizeSq);

        double ratio = range1 / range;
        double scaleX = 0.5;
        double scaleY = 0.5 / ratio;
        if (height > width)
        {
            scaleX = 0.5 / ratio;
            scaleY = 0.5;
        }

        // Reserves (bevelWidth/step + 1)*16, or 51*16 vertices, for the straight strips. It adds
        // 16 for the four sloped inner faces, and 4 more for the flat centre when that fits inside
        // the shorter half-extent.
        int count = (int)(bevelWidth / step + 1) * 16;
        if (bevelWidth < range1 / range)
        {
            count += 16;

            if (bevelWidth + indent < range1 / range)
            {
                count += 4;
            }
        }
        int c = count;
        int sideStart = c;
        // Reserves corner room for every slice times the uniform samples per slice, 16 vertices
        // each.
        count += (int)((90 / tt + 0.5) * (radius / step + 1) * (radius / step) * 16 + 0.5);

        TextureQuad[] quads = new TextureQuad[count];
        interpolators = new TriangleInterpolator[count / 2 + 2];

        // rounded corners of the side faces
        for (double a = 0; a < 90; a += tt)
        {
            double arc = Math.PI / 180.0 * a;
            double arc1 = Math.PI / 180.0 * ((a + tt) > 90 ? 90 : (a + tt));

            double cos1 = Math.Cos(arc) * cornerRadius;
            double cos2 = Math.Cos(arc1) * cornerRadius;
            // prevZ restarts per slice, so every slice begins on the rim at depth 0.
            double prevZ = 0;

            // The corner construction matches the soft round method, but j advances by the fixed
            // step, so corners and strips share the same insets and depths.
            for (double j = 0; j < radius; j += step)
            {
                double j1 = j + step;

                double x1 = left + cornerRadius - cos1 + cos1 * j / cornerRadius;
                double x2 = left + cornerRadius - cos2 + cos2 * j / cornerRadius;
                double x3 = left + cornerRadius - cos2 + cos2 * j1 / cornerRadius;
                double x4 = left + cornerRadius - cos1 + cos1 * j1 / cornerRadius;

                double tempX1 = j * j - 2 * cornerRadius * j + 2 * cornerRadius * (x1 - left) - (x1 - left) * (x1 - left);
                double tempX2 = j * j - 2 * cornerRadius * j + 2 * cornerRadius * (x2 - left) - (x2 - left) * (x2 - left);
                double tempX3 = j1 * j1 - 2 * cornerRadius * j1 + 2 * cornerRadius * (x3 - left) - (x3 - left) * (x3 - left);
                double tempX4 = j1 * j1 - 2 * cornerRadius * j1 + 2 * cornerRadius * (x4 - left) - (x4 - left) * (x4 - left);

                if (tempX1 < 0)
                    tempX1 = 0;
                if (tempX2 < 0)
                    tempX2 = 0;
                if (tempX3 < 0)
                    tempX3 = 0;
                if (tempX4 < 0)
                    tempX4 = 0;

                double y1 = top - cornerRadius + Math.Sqrt(tempX1);
                double y2 = top - cornerRadius + Math.Sqrt(tempX2);
                double y3 = top - cornerRadius + Math.Sqrt(tempX3);
                double y4 = top - cornerRadius + Math.Sqrt(tempX4);

                double z = -depthScale * Math.Sqrt(1 - (j1 - halfSize) * (j1 - halfSize) / halfSizeSq);
                if (z < -bevelHeight)
                    z = -bevelHeight;

                double zStart = front + prevZ;
                double zEnd = front + z;

                double u1 = (x1 - left) * scaleX / 2;
                double u2 = (x2 - left) * scaleX / 2;
                double u3 = (x3 - left) * scaleX / 2;
                double u4 = (x4 - left) * scaleX / 2;

                double v1 = (top - y1) * scaleY;
                double v2 = (top - y2) * scaleY;
                double v3 = (top - y3) * scaleY;
                double v4 = (top - y4) * scaleY;

                quads[c++] = new TextureQuad(new SpacePoint(x2, y2, zStart), u2, v2);
                quads[c++] = new TextureQuad(new SpacePoint(x3, y3, zEnd), u3, v3);
                quads[c++] = new TextureQuad(new SpacePoint(x4, y4, zEnd), u4, v4);
                quads[c++] = new TextureQuad(new SpacePoint(x1, y1, zStart), u1, v1);

                double sx1 = right + left - x1;
                double sx2 = right + left - x2;
                double sx3 = right + left - x3;
                double sx4 = right + left - x4;

                double su1 = (sx1 - left) * scaleX / 2;
                double su2 = (sx2 - left) * scaleX / 2;
                double su3 = (sx3 - left) * scaleX / 2;
                double su4 = (sx4 - left) * scaleX / 2;

                quads[c++] = new TextureQuad(new SpacePoint(sx3, y3, zEnd), su3, v3);
                quads[c++] = new TextureQuad(new SpacePoint(sx2, y2, zStart), su2, v2);
                quads[c++] = new TextureQuad(new SpacePoint(sx1, y1, zStart), su1, v1);
                quads[c++] = new TextureQuad(new SpacePoint(sx4, y4, zEnd), su4, v4);

                double b1 = bottom + top - y1;
                double b2 = bottom + top - y2;
                double b3 = bottom + top - y3;
                double b4 = bottom + top - y4;

                double vb1 = (top - b1) * scaleY;
                double vb2 = (top - b2) * scaleY;
                double vb3 = (top - b3) * scaleY;
                double vb4 = (top - b4) * scaleY;

                quads[c++] = new TextureQuad(new SpacePoint(sx2, b2, zStart), su2, vb2);
                quads[c++] = new TextureQuad(new SpacePoint(sx3, b3, zEnd), su3, vb3);
                quads[c++] = new TextureQuad(new SpacePoint(sx4, b4, zEnd), su4, vb4);
                quads[c++] = new TextureQuad(new SpacePoint(sx1, b1, zStart), su1, vb1);

                quads[c++] = new TextureQuad(new SpacePoint(x3, b3, zEnd), u3, vb3);
                quads[c++] = new TextureQuad(new SpacePoint(x2, b2, zStart), u2, vb2);
                quads[c++] = new TextureQuad(new SpacePoint(x1, b1, zStart), u1, vb1);
                quads[c++] = new TextureQuad(new SpacePoint(x4, b4, zEnd), u4, vb4);

                prevZ = z;
            }
        }

        // straight edges of the front
        for (double d = 0; d <= bevelWidth; d += step)
        {
            bool last = false;
            double d1 = d + step;
            if (d1 > bevelWidth)
            {
                d1 = bevelWidth;
                last = true;
            }

            double e1 = Math.Max(cornerRadius, d);
            double e2 = Math.Max(cornerRadius, d1);
            double xa = left + d;
            double xb = left + d1;
            double ya = bottom + e1;
            double yb = bottom + e2;
            double yc = top - e2;
            double yd = top - e1;

            double z = -depthScale * Math.Sqrt(1 - (d1 - halfSize) * (d1 - halfSize) / halfSizeSq);
            if (z < -bevelHeight)
                z = -bevelHeight;

            double zStart = front + prevFrontZ;
            double zEnd = front + z;

            double ua = d * scaleX / 2;
            double ub = d1 * scaleX / 2;
            double uc = (1 - d * scaleX) / 2;
            double ud = (1 - d1 * scaleX) / 2;

            double va = e1 * scaleY;
            double vb = e2 * scaleY;
            double vc = 1 - e2 * scaleY;
            double vd = 1 - e1 * scaleY;

            quads[pos++] = new TextureQuad(new SpacePoint(xa, yd, zStart), ua, va);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yc, zEnd), ub, vb);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ub, vc);
            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), ua, vd);

            xa = right - d;
            xb = right - d1;

            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), uc, vd);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ud, vc);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yc, zEnd), ud, vb);
            quads[pos++] = new TextureQuad(new SpacePoint(xa, yd, zStart), uc, va);

            xa = left + e1;
            xb = left + e2;
            double xc = right - e1;
            double xd = right - e2;
            ya = top - d;
            yb = top - d1;

            ua = e1 * scaleX / 2;
            ub = e2 * scaleX / 2;
            uc = (1 - e1 * scaleX) / 2;
            ud = (1 - e2 * scaleX) / 2;

            va = d * scaleY;
            vb = d1 * scaleY;
            vc = 1 - d * scaleY;
            vd = 1 - d1 * scaleY;

            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), ua, va);
            quads[pos++] = new TextureQuad(new SpacePoint(xc, ya, zStart), uc, va);
            quads[pos++] = new TextureQuad(new SpacePoint(xd, yb, zEnd), ud, vb);
            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ub, vb);

            ya = bottom + d;
            yb = bottom + d1;

            quads[pos++] = new TextureQuad(new SpacePoint(xb, yb, zEnd), ub, vd);
            quads[pos++] = new TextureQuad(new SpacePoint(xd, yb, zEnd), ud, vd);
            quads[pos++] = new TextureQuad(new SpacePoint(xc, ya, zStart), uc, vc);
            quads[pos++] = new TextureQuad(new SpacePoint(xa, ya, zStart), ua, vc);

            prevFrontZ = z;

            if (last)
            {
                break;
            }
        }

        // The straight strips are handed over first, then the corners, with quadIndex running on
        // into the inner faces.
        int quadIndex = 0;
        for (int i = 0; i < pos; i += 4)
        {
            BuildScene(ref quadIndex, quads[i], quads[i + 1], quads[i + 2], quads[i + 3]);
        }

        for (int i = sideStart; i < c; i += 4)
        {
            BuildScene(ref quadIndex, quads[i], quads[i + 1], quads[i + 2], quads[i + 3]);
        }

        // inner[0], [1], [4] and [5] form the ring on the bevel floor, inset bevelWidth at depth
        // -bevelHeight. inner[2], [3], [6] and [7] are inset a further indent and sit back at the
        // front plane. With bevelWidth 0.1, the raised ring is inset 0.2.
        SpacePoint[] inner = {
            new SpacePoint(left + bevelWidth, bottom + bevelWidth, front - bevelHeight),
            new SpacePoint(left + bevelWidth, top - bevelWidth, front - bevelHeight),
            new SpacePoint(left + bevelWidth + indent, top - bevelWidth - indent, front),
            new SpacePoint(left + bevelWidth + indent, bottom + bevelWidth + indent, front),
            new SpacePoint(right - bevelWidth, top - bevelWidth, front - bevelHeight),
            new SpacePoint(right - bevelWidth, bottom + bevelWidth, front - bevelHeight),
            new SpacePoint(right - bevelWidth - indent, bottom + bevelWidth + indent, front),
            new SpacePoint(right - bevelWidth - indent, top - bevelWidth - indent, front)
        };

        // Four sloped faces join the two rings: left 0-1-2-3, bottom 3-6-5-0, right 4-5-6-7 and
        // top 1-4-7-2. Texture coordinates follow the same inset-to-u/v rule as the strips.
        if (bevelWidth < range1 / range)
        {
            int start = pos;
            double u1 = bevelWidth * scaleX / 2;
            double u2 = (bevelWidth + indent) * scaleX / 2;
            double u3 = (1 - bevelWidth * scaleX) / 2;
            double u4 = (1 - (indent + bevelWidth) * scaleX) / 2;
            double v1 = bevelWidth * scaleY;
            double v2 = (bevelWidth + indent) * scaleY;
            double v3 = 1 - bevelWidth * scaleY;
            double v4 = 1 - (indent + bevelWidth) * scaleY;

            quads[pos++] = new TextureQuad(inner[0], u1, v3);
            quads[pos++] = new TextureQuad(inner[1], u1, v1);
            quads[pos++] = new TextureQuad(inner[2], u2, v2);
            quads[pos++] = new TextureQuad(inner[3], u2, v4);

            quads[pos++] = new TextureQuad(inner[3], u2, v4);
            quads[pos++] = new TextureQuad(inner[6], u4, v4);
            quads[pos++] = new TextureQuad(inner[5], u3, v3);
            quads[pos++] = new TextureQuad(inner[0], u1, v3);

            quads[pos++] = new TextureQuad(inner[4], u3, v1);
            quads[pos++] = new TextureQuad(inner[5], u3, v3);
            quads[pos++] = new TextureQuad(inner[6], u4, v4);
            quads[pos++] = new TextureQuad(inner[7], u4, v2);

            quads[pos++] = new TextureQuad(inner[1], u1, v1);
            quads[pos++] = new TextureQuad(inner[4], u3, v1);
            quads[pos++] = new TextureQuad(inner[7], u4, v2);
            quads[pos++] = new TextureQuad(inner[2], u2, v2);

            // Each sloped face is handed over from its own group of four vertices, starting at
            // start.
            BuildScene(ref quadIndex, quads[start], quads[start + 1], quads[start + 2], quads[start + 3]);
            BuildScene(ref quadIndex, quads[start + 4], quads[start + 5], quads[start + 6], quads[start + 7]);
            BuildScene(ref quadIndex, quads[start + 8], quads[start + 9], quads[start + 10], quads[start + 11]);
            BuildScene(ref quadIndex, quads[start + 12], quads[start + 13], quads[start + 14], quads[start + 15]);

            // The flat centre exists only when both insets together still fit inside the shorter
            // half-extent; it spans the raised ring at the front plane.
            if (bevelWidth + indent < range1 / range)
            {
                quads[pos++] = new TextureQuad(inner[2], u2, v2);
                quads[pos++] = new TextureQuad(inner[7], u4, v2);
                quads[pos++] = new TextureQuad(inner[6], u4, v4);
                quads[pos++] = new TextureQuad(inner[3], u2, v4);
                BuildScene(ref quadIndex, quads[start + 16], quads[start + 17], quads[start + 18], quads[start + 19]);
            }
        }

        // The backside
        BuildScene(ref quadIndex, new TextureQuad(points[4], 0.5, 0), new TextureQuad(points[5], 1, 0), new TextureQuad(points[6], 1, 1), new TextureQuad(points[7], 0.5, 1));
    }
}
