/*
 * Builds the outline of an arrow callout as an eleven-point polygon: a rectangular box on one
 * side, with a shaft and an arrowhead reaching to the opposite edge. CreatePath reads the size
 * from RenderContext2 and up to four adjustment entries from the frame's buyr list. It scales each
 * entry's row value against ScaleLimit to get a position, and uses fixed defaults for any
 * adjustment that is not given. The RenderContext2.xau value then picks whether the head points
 * left or right.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
/// <summary>
/// Shape whose only override is the path builder; the constructor passes the renderer to the base
/// as a ShapeObject.
/// </summary>
internal sealed class ArrowCalloutShape : ShapeBase
{
    internal  ArrowCalloutShape(RenderContext context, float left, float top, ShapeRenderer2 renderer)
        : base(context, left, top, (ShapeObject)renderer)
    {
    }

    /// <summary>
    /// Works in the shape's own coordinates, with the origin taken from bucl and bucm and the size
    /// from the render context rectangle. It first derives four adjustments: adjustX1 is the box
    /// width, width minus adjustX2 is the head length, adjustY1 is the barbs' inset from top and
    /// bottom, and adjustY2 is the shaft's inset.
    /// </summary>
    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        float width;
        float height;
        float left = this.bucl;
        float top = this.bucm;
        width = this.RenderContext2.GetRectangle().Width;
	    height = this.RenderContext2.GetRectangle().Height;
        // Every local starts at 0, so a combination of adjustment entries that matches no branch
        // below leaves all four adjustments at 0.
        float shaftSpan = 0f;
        float headOffset = 0f;
        float headLength = 0f;
        float boxWidth = 0f;
        float headStart = 0f;
        float headInset = 0f;
        float shaftInset = 0f;
        float adjustX1 = 0f;
        float adjustY1 = 0f;
        float adjustX2 = 0f;
        float adjustY2 = 0f;
        // The number of entries in buyr selects the case; each entry's GetColumn says which
        // adjustment it sets and GetRow gives its raw value.
        int adjustmentCount = this.RenderContext2.GetFrame().buyr.Count;
        switch (adjustmentCount)
        {
            case 4:
            {
                // With four entries they are taken in order as X1, Y1, X2 and Y2, without checking
                // their columns. Given X values are measured back from the right edge: with width
                // 200, a row of a quarter of ScaleLimit gives 200 - 50 = 150, and a row of 0 gives
                // the full width. Y values are measured from the top.
                adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetRow()) / ScaleLimit;
                adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[3]).GetRow()) / ScaleLimit;
                break;
            }
            case 3:
            {
                // With three entries, the column ids 327 to 330 show which adjustment is missing,
                // and that one takes its fixed default, here height * 7905 / ScaleLimit for Y2.
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetColumn() == 329)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetRow()) / ScaleLimit;
                    adjustY2 = height * 7905.0f / ScaleLimit;
                    break;
                }
                // Here X2 is missing and takes width * 18106 / ScaleLimit, which is a distance
                // from the left edge, unlike given X values, which are measured from the right.
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetColumn() == 330)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    adjustX2 = width * 18106.0f / ScaleLimit;
                    adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetRow()) / ScaleLimit;
                    break;
                }
                // Here Y1 is missing and takes height * 5233 / ScaleLimit.
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 329 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetColumn() == 330)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = height * 5233f / ScaleLimit;
                    adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetRow()) / ScaleLimit;
                    break;
                }
                // Only the remaining combination 328, 329, 330 gets past this test; any other set
                // of three columns leaves all adjustments at 0.
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() != 328 || ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() != 329 || ((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetColumn() != 330)
                {
                    break;
                }
                adjustX1 = width * 14294f / ScaleLimit;
                adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[2]).GetRow()) / ScaleLimit;
                break;
            }
            case 2:
            {
                // These are the fixed defaults for whichever two adjustments the pair of entries
                // does not supply; the one-entry and default cases use the same values.
                float defaultX1 = width * 14294f / ScaleLimit;
                float defaultY1 = height * 5233.0f / ScaleLimit;
                float defaultX2 = width * 18106.0f / ScaleLimit;
                float defaultY2 = height * 7905.0f / ScaleLimit;
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 328)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2) this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    adjustX2 = defaultX2;
                    adjustY2 = defaultY2;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = defaultY1;
                    adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    adjustY2 = defaultY2;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 330)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = defaultY1;
                    adjustX2 = defaultX2;
                    adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    adjustX1 = defaultX1;
                    adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                    adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    adjustY2 = defaultY2;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() == 330)
                {
                    adjustX1 = defaultX1;
                    adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                    adjustX2 = defaultX2;
                    adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                    break;
                }
                // A pair of columns that matches none of the branches above leaves all four
                // adjustments at 0.
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() != 329 || ((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetColumn() != 330)
                {
                    break;
                }
                adjustX1 = defaultX1;
                adjustY1 = defaultY1;
                adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[1]).GetRow()) / ScaleLimit;
                break;
            }
            case 1:
            {
                // A single entry sets only the adjustment its column names and the other three
                // take their defaults; a column outside 327 to 330 leaves all four at 0.
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
                {
                    adjustX1 = width - width * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit);
                    adjustY1 = height * 5233.0f / ScaleLimit;
                    adjustX2 = width * 18106.0f / ScaleLimit;
                    adjustY2 = height * 7905.0f / ScaleLimit;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
                {
                    adjustX1 = width * 14294f / ScaleLimit;
                    adjustY1 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                    adjustX2 = width * 18106f / ScaleLimit;
                    adjustY2 = height * 7905f / ScaleLimit;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() == 329)
                {
                    adjustX1 = width * 14294f / ScaleLimit;
                    adjustY1 = height * 5233f / ScaleLimit;
                    adjustX2 = width - width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                    adjustY2 = height * 7905f / ScaleLimit;
                    break;
                }
                if (((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetColumn() != 330)
                {
                    break;
                }
                adjustX1 = width * 14294f / ScaleLimit;
                adjustY1 = height * 5233f / ScaleLimit;
                adjustX2 = width * 18106f / ScaleLimit;
                adjustY2 = height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
                break;
            }
            default:
                // No entries, or more than four, give the default geometry for every adjustment.
                adjustX1 = width * 14294f / ScaleLimit;
                adjustY1 = height * 5233f / ScaleLimit;
                adjustX2 = width * 18106f / ScaleLimit;
                adjustY2 = height * 7905f / ScaleLimit;
                break;
        }
        // These steps simplify, so shaftInset equals adjustY2 and headInset equals adjustY1. For
        // example, height 100 and adjustY2 40 give shaftSpan 20 and shaftInset 50 - 10 = 40, so
        // the shaft runs from 40 to 60.
        shaftSpan = height - 2.0f * adjustY2;
        headOffset = height / 2.0f - adjustY1;
        headLength = width - adjustX2;
        boxWidth = adjustX1;
        headStart = width - headLength;
        headInset = height / 2.0f - headOffset;
        shaftInset = height / 2.0f - shaftSpan / 2.0f;
        GraphicsPath graphicsPath = new GraphicsPath();

        PointF[] pointF = new PointF[11];
        // Values 1 and 2 draw the box on the right with the tip at the middle of the left edge; 3
        // and 4 draw the box on the left with the tip at the middle of the right edge. Any other
        // value adds no polygon, so the returned path is empty.
        switch (this.RenderContext2.xau)
        {
            case 1:
            case 2:
            {
                // The box corners come first, then the lower shaft edge, the lower barb, the tip,
                // the upper barb and the upper shaft edge back to the box.
                pointF[0] = new PointF(left + width - boxWidth, top);
                pointF[1] = new PointF(left + width, top);
                pointF[2] = new PointF(left + width, top + height);
                pointF[3] = new PointF(left + width - boxWidth, top + height);
                pointF[4] = new PointF(left + width - boxWidth, top + height - shaftInset);
                pointF[5] = new PointF(left + headLength, top + height - shaftInset);
                pointF[6] = new PointF(left + headLength, top + height - headInset);
                pointF[7] = new PointF(left, top + height / 2.0f);
                pointF[8] = new PointF(left + headLength, top + headInset);
                pointF[9] = new PointF(left + headLength, top + shaftInset);
                pointF[10] = new PointF(left + width - boxWidth, top + shaftInset);
                graphicsPath.AddPolygon(pointF);
                break;
            }
            case 3:
            case 4:
            {
                // Mirror of the branch above: box corners on the left, the upper shaft edge out to
                // headStart, the upper barb, the tip, then back along the lower side.
                pointF[0] = new PointF(left, top);
                pointF[1] = new PointF(left + boxWidth, top);
                pointF[2] = new PointF(left + boxWidth, top + shaftInset);
                pointF[3] = new PointF(left + headStart, top + shaftInset);
                pointF[4] = new PointF(left + headStart, top + headInset);
                pointF[5] = new PointF(left + width, top + height / 2.0f);
                pointF[6] = new PointF(left + headStart, top + height - headInset);
                pointF[7] = new PointF(left + headStart, top + height - shaftInset);
                pointF[8] = new PointF(left + boxWidth, top + height - shaftInset);
                pointF[9] = new PointF(left + boxWidth, top + height);
                pointF[10] = new PointF(left, top + height);
                graphicsPath.AddPolygon(pointF);
                break;
            }
        }
        return graphicsPath;
    }
}
