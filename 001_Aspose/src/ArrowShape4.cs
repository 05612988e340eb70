/*
 * Builds an eleven-point arrow polygon inside the shape's rectangle, pointing up when buci.xau is
 * 1 or 4 and down when it is 2 or 3. Its sizes come from up to four adjust values scaled by bucj,
 * with fixed defaults when fewer than four exist or no frame is present. A static helper computes
 * a diamond's four points and reads a Geometry adjust value directly as a fraction of the height.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class ArrowShape4 : ShapeBase {
    internal ArrowShape4(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options) {
    }

    /// <summary>
    /// The outline joins a full-width base block, a narrower shaft and a triangular head whose tip
    /// sits at the horizontal centre. Position comes from bucl and bucm, and size comes from buci's
    /// rectangle.
    /// </summary>
    internal override GraphicsPath BuildOutline(RectangleF bounds) {
        PointF[] points;
        float left = bucl;
        float top = bucm;
        float width = buci.GetRectangle().Width;
        float height = buci.GetRectangle().Height;
        float shaftInset, baseHeight, minSide, headLength, headInset, headBase;
        float shaftWidth = 0f, headWidth = 0f;
        headLength = 0f;
        float adjustedBase = 0f;
        headInset = 0f;
        shaftInset = 0f;
        baseHeight = 0f;
        headBase = 0f;
        minSide = Math.Min(width, height);
        if (buci.GetFrame() != null) {
            // With at least four adjust values present, the first four are read; otherwise defaults apply.
            if (buci.GetFrame().buyr.Count > 3) {
                shaftWidth = minSide * (Convert.ToSingle(buci.GetFrame().buyr[0]) / bucj);
                headWidth = minSide * Convert.ToSingle(buci.GetFrame().buyr[1]) / bucj;
                headLength = minSide * Convert.ToSingle(buci.GetFrame().buyr[2]) / bucj;
                // Only the base block depth scales with the full height; the other three values
                // scale with the shorter side.
                adjustedBase = height * Convert.ToSingle(buci.GetFrame().buyr[3]) / bucj;
            } else {
                shaftWidth = minSide * (25000f / bucj);
                headWidth = minSide * (25000f / bucj);
                headLength = minSide * (25000f / bucj);
                adjustedBase = height * (66019f / bucj);
            }
        } else {
            shaftWidth = minSide * (25000f / bucj);
            headWidth = minSide * (25000f / bucj);
            headLength = minSide * (25000f / bucj);
            adjustedBase = height * (66019f / bucj);
        }
        baseHeight = adjustedBase;
        headBase = height - headLength;
        // Example with width 100 and head and shaft widths of 25: headInset is 50 - 25 = 25, so
        // headWidth acts as the head's half-width, while shaftInset is 50 - 12.5 = 37.5, giving a
        // shaft from x 37.5 to 62.5.
        headInset = width / 2f - headWidth;
        shaftInset = width / 2f - shaftWidth / 2f;
        points = new PointF[11];
        GraphicsPath path = new GraphicsPath();
        switch (buci.xau) {
            case 1:
            case 4: {
                // Pointing up, the outline starts at the left end of the base block's top edge,
                // goes in to the shaft, up to the head and the top-centre tip, then back down the
                // right side and around the base block.
                points[0] = new PointF(left, top + height - baseHeight);
                points[1] = new PointF(left + shaftInset, top + height - baseHeight);
                points[2] = new PointF(left + shaftInset, top + headLength);
                points[3] = new PointF(left + headInset, top + headLength);
                points[4] = new PointF(left + width / 2f, top);
                points[5] = new PointF(left + width - headInset, top + headLength);
                points[6] = new PointF(left + width - shaftInset, top + headLength);
                points[7] = new PointF(left + width - shaftInset, top + height - baseHeight);
                points[8] = new PointF(left + width, top + height - baseHeight);
                points[9] = new PointF(left + width, top + height);
                points[10] = new PointF(left, top + height);
                break;
            }
            case 2:
            case 3: {
                // Pointing down mirrors pointing up: the base block hangs from the top edge and
                // the tip lands at the bottom centre.
                points[0] = new PointF(left, top);
                points[1] = new PointF(left, top + baseHeight);
                points[2] = new PointF(left + shaftInset, top + baseHeight);
                points[3] = new PointF(left + shaftInset, top + headBase);
                points[4] = new PointF(left + headInset, top + headBase);
                points[5] = new PointF(left + width / 2f, top + height);
                points[6] = new PointF(left + width - headInset, top + headBase);
                points[7] = new PointF(left + width - shaftInset, top + headBase);
                points[8] = new PointF(left + width - shaftInset, top + baseHeight);
                points[9] = new PointF(left + width, top + baseHeight);
                points[10] = new PointF(left + width, top);
                break;
            }
        }
        path.AddPolygon(points);
        return path;
    }

    internal static PointF[] GetDiamondPoints(RectangleF bounds, Geometry geometry) {
        PointF[] points;
        float left = bounds.X, bottom, centerX, height, offset;
        float top = bounds.Y;
        float right = bounds.X + bounds.Width;
        bottom = bounds.Y + bounds.Height;
        centerX = left + bounds.Width / 2f;
        height = bounds.Height;
        // By default the side points sit 0.64616 of the height above the bottom; with height 100,
        // they are at bottom - 64.616.
        offset = height * 0.64616f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 3) {
            // Uses the fourth adjust value when at least four exist.
            offset = height * (float)geometry.ShapeAdjustValues[3].Value;
        }
        points = new PointF[4];
        points[0] = new PointF(centerX, top);
        points[1] = new PointF(left, bottom - offset);
        points[2] = new PointF(centerX, bottom);
        points[3] = new PointF(right, points[1].Y);
        return points;
    }
}
