/*
 * Builds the outline of an arrow-shaped callout as an eleven-point polygon: a full-width box at
 * one end and a narrower stem leading to a triangular head whose tip sits at the horizontal centre
 * of the other end. GetPath takes the origin from bucl and bucm and the size from buci's
 * rectangle, then works out four adjustments (box, head, head base, stem) from buci's frame
 * entries, scaled by bucj. Those adjustments become insets and offsets, and buci.xau picks whether
 * the tip points to the top or the bottom edge before the points go into a new GraphicsPath.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

sealed class CalloutShape2 : ShapeBase
{
    internal CalloutShape2(RenderContext context, float left, float top, ShapeRenderer2 shape)
        : base(context, left, top, shape)
    {
    }
    internal override GraphicsPath GetPath(RectangleF bounds)
    {
        float height;
        float width;
        PointF[] points = new PointF[11];
        // The shape's top-left corner, to which every polygon point is relative.
        float x = this.bucl;
        float y = this.bucm;
        width = this.buci.GetRectangle().Width;
        height = this.buci.GetRectangle().Height;
        float boxHeight = 0f;
        float headBase = 0f;
        float flippedHeadBase = 0f;
        float stemInset = 0f;
        float headInset = 0f;
        float headHalfWidth = 0f;
        float stemWidth = 0f;
        float adjustBox = 0f;
        float adjustHead = 0f;
        float adjustHeadBase = 0f;
        float adjustStem = 0f;
        // The number of frame entries decides how many adjustments can come from entries; each
        // entry's GetColumn() says which adjustment it sets (327 box, 328 head, 329 head base, 330
        // stem) and its GetRow() gives the value, divided by bucj. Any adjustment not supplied
        // falls back to a fixed constant over bucj.
        int selector = buci.GetFrame().buyr.Count;
        switch (selector)
        {
            // With four entries the values are taken by position, in box, head, head base, stem
            // order, and their GetColumn() keys are not checked.
            case 4:
                // Box and head-base values are turned around as height minus the scaled fraction,
                // while head and stem values are plain fractions of width. For example, with
                // height 200 and a row value equal to half of bucj, adjustBox is 200 - 100 = 100.
                adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[2]).GetRow()) / bucj;
                adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[3]).GetRow()) / bucj;
                break;
            case 3:
                // With fewer than four entries the branches are tried in turn against the keys in
                // ascending order; the first full match reads its listed values and fills the
                // missing ones from the constants.
                if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 328 && ((IndexPair2)buci.GetFrame().buyr[2]).GetColumn() == 329)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[2]).GetRow()) / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 328 && ((IndexPair2)buci.GetFrame().buyr[2]).GetColumn() == 330)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    // The head-base constant is used directly as a fraction of height, whereas a
                    // value from an entry is subtracted from height first; the box constant in
                    // later branches follows the same pattern.
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[2]).GetRow()) / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 329 && ((IndexPair2)buci.GetFrame().buyr[2]).GetColumn() == 330)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[2]).GetRow()) / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 329 && ((IndexPair2)buci.GetFrame().buyr[2]).GetColumn() == 330)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[2]).GetRow()) / bucj;
                }
                break;
            // Two entries: each of the six ascending key pairs has its own branch, and the two
            // keys not present use their constants.
            case 2:
                if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 328)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 330)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 330)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 329 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 330)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj;
                }
                break;
            // One entry: its key alone decides which adjustment is read, and the other three use
            // constants.
            case 1:
                if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327)
                {
                    adjustBox = height - height * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 328)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 329)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height - height * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    adjustStem = width * 7905f / bucj;
                }
                else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 330)
                {
                    adjustBox = height * 14294f / bucj;
                    adjustHead = width * 5233f / bucj;
                    adjustHeadBase = height * 18106f / bucj;
                    adjustStem = width * System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj;
                }
                break;
            // No entries, or more than four, use the constant for every adjustment.
            default:
                adjustBox = height * 14294f / bucj;
                adjustHead = width * 5233f / bucj;
                adjustHeadBase = height * 18106f / bucj;
                adjustStem = width * 7905f / bucj;
                break;
        }
        // The derived lengths collapse back to the adjustments: stemInset equals adjustStem,
        // headInset equals adjustHead, flippedHeadBase equals adjustHeadBase and boxHeight equals
        // adjustBox. For example, with width 100 and adjustStem 20, stemWidth is 60 and stemInset
        // is 50 - 30 = 20.
        stemWidth = width - 2f * adjustStem;
        headHalfWidth = width / 2f - adjustHead;
        headBase = height - adjustHeadBase;
        boxHeight = adjustBox;
        // flippedHeadBase places the downward head base at headBase from the bottom edge,
        // mirroring the upward layout.
        flippedHeadBase = height - headBase;
        // headInset and stemInset are distances in from each side edge, to the head's outer
        // corners and to the stem walls.
        headInset = width / 2f - headHalfWidth;
        stemInset = width / 2f - stemWidth / 2f;
        GraphicsPath graphicsPath = new GraphicsPath();
        // buci.xau chooses the direction: 1 and 4 put the tip on the top edge with the box along
        // the bottom, while 2 and 3 put the tip on the bottom edge with the box along the top.
        selector = buci.xau;
        switch (selector)
        {
            case 1:
            case 4:
                // Starts at the box's top-left corner, runs along the box top to the stem, up the
                // stem to the head base, out to the head's left corner and to the tip at (x +
                // width / 2, y), then mirrors down the right side and closes around the box
                // bottom.
                points = new PointF[]
                {
                    new PointF(x, y + height - boxHeight),
                    new PointF(x + stemInset, y + height - boxHeight),
                    new PointF(x + stemInset, y + headBase),
                    new PointF(x + headInset, y + headBase),
                    new PointF(x + width / 2f, y),
                    new PointF(x + width - headInset, y + headBase),
                    new PointF(x + width - stemInset, y + headBase),
                    new PointF(x + width - stemInset, y + height - boxHeight),
                    new PointF(x + width, y + height - boxHeight),
                    new PointF(x + width, y + height),
                    new PointF(x, y + height)
                };
                break;
            case 2:
                // The same outline flipped vertically: the box spans y to y + boxHeight and the
                // tip sits at (x + width / 2, y + height).
                points = new PointF[]
                {
                    new PointF(x, y),
                    new PointF(x, y + boxHeight),
                    new PointF(x + stemInset, y + boxHeight),
                    new PointF(x + stemInset, y + flippedHeadBase),
                    new PointF(x + headInset, y + flippedHeadBase),
                    new PointF(x + width / 2f, y + height),
                    new PointF(x + width - headInset, y + flippedHeadBase),
                    new PointF(x + width - stemInset, y + flippedHeadBase),
                    new PointF(x + width - stemInset, y + boxHeight),
                    new PointF(x + width, y + boxHeight),
                    new PointF(x + width, y)
                };
                break;
            case 3:
                // Identical point list to case 2.
                points = new PointF[]
                {
                    new PointF(x, y),
                    new PointF(x, y + boxHeight),
                    new PointF(x + stemInset, y + boxHeight),
                    new PointF(x + stemInset, y + flippedHeadBase),
                    new PointF(x + headInset, y + flippedHeadBase),
                    new PointF(x + width / 2f, y + height),
                    new PointF(x + width - headInset, y + flippedHeadBase),
                    new PointF(x + width - stemInset, y + flippedHeadBase),
                    new PointF(x + width - stemInset, y + boxHeight),
                    new PointF(x + width, y + boxHeight),
                    new PointF(x + width, y)
                };
                break;
        }
        // For an xau value outside 1 to 4, the eleven default points from the start of the method
        // are used.
        graphicsPath.AddPolygon(points);
        return graphicsPath;
    }
}
