/*
 * Builds the outline of a shape as a closed 17-vertex polygon inside the given bounds. Three sizes
 * are read from the current frame's adjustment list, where each entry pairs an identifier in its
 * column with a value in its row that is divided by ShapeScale, and fixed fallbacks stand in for
 * missing entries. The sizes give the insets and offsets used for the vertices, and
 * RenderContext2.xau picks one of two vertically mirrored layouts before the points go into a
 * GraphicsPath.
 */
using System;
using Aspose.Cells;
using System.Drawing.Drawing2D;
using System.Drawing;

internal sealed class PolygonShapeGeometry : ShapeBase
{
    internal PolygonShapeGeometry(RenderContext context, float width, float height, ShapeRenderer2 renderer) : base(context, width, height, (ShapeObject)renderer)
    {
    }
    /// <summary>
    /// Returns a new path on each call; the bounds position offsets every vertex and the bounds
    /// size scales every adjustment.
    /// </summary>
    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        PointF[] points;
        float left = bounds.X;
        float top = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;
        float inset, armOffset, armLength, adjustWidth1, adjustWidth2, adjustHeight, halfInner, innerInset;
        float innerWidth = 0f;
        armLength = 0f;
        adjustWidth1 = 0f;
        adjustWidth2 = 0f;
        adjustHeight = 0f;
        // The entry count decides how entries are read: three are taken by position as first
        // width, second width and height, while one or two are matched by their column identifier
        // and the rest use the defaults.
        switch(RenderContext2.GetFrame().buyr.Count)
        {
            case 3:
                adjustWidth1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
                adjustWidth2 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
                adjustHeight = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow()) / ShapeScale;
                break;
            // With two entries only the column pairs 327 and 328, 327 and 329, or 328 and 329, in
            // that order, are recognised; any other pair leaves all three adjustments at zero.
            case 2:
                if(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 328)
                {
                    adjustWidth1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
                    adjustWidth2 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
                    adjustHeight = height * (6221f / ShapeScale);
                }
                else if(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    adjustWidth1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
                    adjustWidth2 = width * (8661f / ShapeScale);
                    adjustHeight = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
                }
                else if(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    adjustWidth1 = width * (6444f / ShapeScale);
                    adjustWidth2 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
                    adjustHeight = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
                }
                break;
            // A single entry is matched as 327 for the first width and 328 for the second width,
            // and any other identifier is taken as the height.
            case 1:
                if(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
                {
                    adjustWidth1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
                    adjustWidth2 = width * (8661f / ShapeScale);
                    adjustHeight = height * (6221f / ShapeScale);
                }
                else if(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
                {
                    adjustWidth1 = width * (6444f / ShapeScale);
                    adjustWidth2 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
                    adjustHeight = height * (6221f / ShapeScale);
                }
                else
                {
                    adjustWidth1 = width * (6444f / ShapeScale);
                    adjustWidth2 = width * (8661f / ShapeScale);
                    adjustHeight = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
                }
                break;
            // No entries, or more than three, use all three fallback values.
            default:
                adjustWidth1 = width * (6444f / ShapeScale);
                adjustWidth2 = width * (8661f / ShapeScale);
                adjustHeight = height * (6221f / ShapeScale);
                break;
        }

        // Worked example for a 100 by 100 box whose adjustments come out as 30, 40 and 25:
        // innerWidth = 100 - 80 = 20, halfInner = 10, inset = (100 - 60) / 2 = 20, tipInset = 50 -
        // 25 = 25, armOffset = 25 - 10 = 15 and innerInset = 50 - 10 = 40, which always equals
        // adjustWidth2.
        innerWidth = width - adjustWidth2 * 2f;
        armLength = adjustHeight;
        // sideInset simplifies to width / 2 - adjustWidth1.
        float sideInset = (width - adjustWidth1 * 2f) / 2f;
        // tipInset mixes the width with the height adjustment, so vertices 0 and 2 sit armLength
        // to each side of the horizontal centre.
        float tipInset = width / 2f - armLength;
        inset = sideInset;
        halfInner = innerWidth / 2f;
        armOffset = armLength - innerWidth / 2f;
        innerInset = width / 2f - halfInner;
        points = new PointF[17];
        // Values 1 and 4 place vertex 1 on the top edge and build the body downward; values 2 and
        // 3 mirror that so vertex 1 lies on the bottom edge.
        switch(RenderContext2.xau)
        {
            case 1:
            case 4:
                // Continuing the example, vertices 0 to 4 are (25, 20), (50, 0), (75, 20), (60,
                // 20) and (60, 65) relative to the bounds origin.
                points[0] = new PointF(left + tipInset, top + inset);
                points[1] = new PointF(left + width / 2f, top);
                points[2] = new PointF(left + width - tipInset, top + inset);
                points[3] = new PointF(left + width - innerInset, top + inset);
                // Vertices 4 to 15 are measured up from the bottom edge, while vertices 0 to 3 and
                // 16 are measured down from the top.
                points[4] = new PointF(left + width - innerInset, top + height - armOffset - 2f * halfInner);
                points[5] = new PointF(left + width - inset, top + height - armOffset - 2f * halfInner);
                points[6] = new PointF(left + width - inset, top + height - 2f * armOffset - 2f * halfInner);
                points[7] = new PointF(left + width, top + height - armOffset - halfInner);
                points[8] = new PointF(left + width - inset, top + height);
                points[9] = new PointF(left + width - inset, top + height - armOffset);
                points[10] = new PointF(left + inset, top + height - armOffset);
                points[11] = new PointF(left + inset, top + height);
                points[12] = new PointF(left, top + height - armOffset - halfInner);
                points[13] = new PointF(left + inset, top + height - 2f * armOffset - 2f * halfInner);
                points[14] = new PointF(left + inset, top + height - armOffset - 2f * halfInner);
                points[15] = new PointF(left + innerInset, top + height - armOffset - 2f * halfInner);
                points[16] = new PointF(left + innerInset, top + inset);
                break;
            case 2:
            case 3:
                // This layout is an exact vertical mirror of the first one, written with armLength
                // because armOffset + halfInner equals armLength, so for example 2 * armOffset + 2
                // * halfInner becomes 2 * armLength.
                points[0] = new PointF(left + tipInset, top + height - inset);
                points[1] = new PointF(left + width / 2f, top + height);
                points[2] = new PointF(left + width - tipInset, top + height - inset);
                points[3] = new PointF(left + width - innerInset, top + height - inset);
                points[4] = new PointF(left + width - innerInset, top + armOffset + innerWidth);
                points[5] = new PointF(left + width - inset, top + armOffset + innerWidth);
                points[6] = new PointF(left + width - inset, top + 2f * armLength);
                points[7] = new PointF(left + width, top + armLength);
                points[8] = new PointF(left + width - inset, top);
                points[9] = new PointF(left + width - inset, top + armOffset);
                points[10] = new PointF(left + inset, top + armOffset);
                points[11] = new PointF(left + inset, top);
                points[12] = new PointF(left, top + armLength);
                points[13] = new PointF(left + inset, top + 2f * armLength);
                points[14] = new PointF(left + inset, top + 2f * armLength - armOffset);
                points[15] = new PointF(left + innerInset, top + 2f * armLength - armOffset);
                points[16] = new PointF(left + innerInset, top + height - inset);
                break;
        }

        // AddPolygon closes the figure, joining vertex 16 back to vertex 0.
        GraphicsPath path = new GraphicsPath();
        path.AddPolygon(points);
        return path;
    }
}
