/*
 * Draws a rounded-rectangle callout whose pointer runs from one edge of the body to a tip set by
 * two adjustment values, and places its text to match. The adjustments give the tip's offsets from
 * the top-left corner. The angle from the box to the tip falls into one of eight sectors bounded
 * by the box diagonals, and the sector decides which edge carries the pointer and where its base
 * sits. When the tip lies left of or above the box, the body is shifted by the offsets so the tip
 * lands on the rectangle's edge. DrawText repeats the same angle and sector tests to move the text
 * box the same way, then insets it for the line weight and margins.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Defines rounded rectangular callout
    /// </summary>
    internal class ShapeRoundedRectangularCalloutShape2003 : BaseShape
    {
        /// <summary>
        /// Constructor of rounded rectangular callout
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="shape"></param>
        internal ShapeRoundedRectangularCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (shape))
        {
        }

        /// <summary>
        /// x1 and y1 are the tip's distances from the rectangle's top-left corner. The pointer's
        /// base is two points on one edge, at fixed fractions of that edge: 17% and 42%, or 58% and
        /// 83%. Every branch traces the corners clockwise and inserts the two pointer lines between
        /// the arcs that bound the chosen edge.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();

            float x1 = 0, y1 = 0;
            // The corner arc boxes are 30% of the shorter side, so the corner radius is 15%. For
            // example, 200x100 gives 30x30 boxes.
            float arcValue = 2 * Math.Min(rectangle.Width, rectangle.Height) * 0.15f;
            // These are the default tip adjustments, used when the shape carries no matching
            // values.
            float adjval1 = 1111;
            float adjval2 = 26041;

            
            PointF[] vertex = new PointF[7];

            ArrayList list = _shape.Geometry.AdjustValues;

            if (list.Count > 0)
            {
                // ID 327 sets the horizontal adjustment and 328 the vertical one. If an ID
                // repeats, the last entry wins. A non-empty list without either ID keeps the
                // defaults but still takes this branch.
                foreach (AgdShape e in list)
                {
                    if (e.ID == 327)
                        adjval1 = Convert.ToSingle(e.Value);
                    if (e.ID == 328)
                        adjval2 = Convert.ToSingle(e.Value);
                }

                // Only the magnitudes are kept here; the tip's direction is read later from the
                // signs of adjval1 and adjval2.
                x1 = Math.Abs(rectangle.Width * (adjval1 / Proportion));
                y1 = Math.Abs(rectangle.Height * (adjval2 / Proportion));
                // A tip inside the box, with both adjustments positive and within the width and
                // height, needs no pointer, so a plain rounded rectangle is returned.
                if (adjval1 > 0 && adjval2 > 0)
                {
                    //check if the corner defices the adjustment value.
                    if (x1 <= rectangle.Width && y1 <= rectangle.Height)
                    {
                        //draw roundedrectangle
                        
                        SizeF size = new SizeF(arcValue, arcValue);
                        RectangleF rect = new RectangleF(rectangle.Location, size);

                        gp.AddArc(rect, 180, 90);
                        rect.X = rectangle.Right - arcValue;
                        gp.AddArc(rect, 270, 90);
                        rect.Y = rectangle.Bottom - arcValue;
                        gp.AddArc(rect, 0, 90);
                        rect.X = rectangle.Left;
                        gp.AddArc(rect, 90, 90);
                        gp.CloseFigure();
                        return gp;
                    }
                    
                }
            }
            else
            {
                // With no adjustment list, the defaults are set again and the inside-the-box test
                // above is not made, so the code goes on to draw a pointer.
                adjval1 = 1111;
                adjval2 = 26041;
                x1 = rectangle.Width * Math.Abs(adjval1 / Proportion);
                y1 = rectangle.Height * Math.Abs(adjval2 / Proportion);
            }
            //helper variable
            float tanValue = (float)(Math.Atan((double)(rectangle.Width / rectangle.Height)) * 180 / Math.PI);

            //angle of the callout point
            float verX = 0;

            // tanValue is atan(width/height) in degrees, so 90 minus tanValue is the angle of the
            // box diagonal from the horizontal, and the sector bounds below are built from it.
            // verX is the tip's direction with y growing downward: 0 is right, 90 down, 180 left
            // and 270 up. For a 200x100 box, tanValue is about 63.43, which gives bounds near
            // 26.57, 90, 153.43, 180, 206.57, 270 and 333.43.
            if (adjval1 > 0 && adjval2 > 0)
            {
                // The tip is below the box and left of centre, so the angle is measured from the
                // centre and lands past 90. For 200x100 with x1=60 and y1=250, this gives 90 +
                // atan(40/200), about 101.31.
                if (x1 < rectangle.Width / 2 && y1 > rectangle.Height)
                {
                    verX = 90 + (float)(Math.Atan((double)((rectangle.Width / 2 - x1) / (y1 - (rectangle.Height / 2)))) * 180 / Math.PI);
                }
                else if (x1 > rectangle.Width && y1 < rectangle.Height / 2)
                {

                    // The tip is right of the box and above centre, so the angle is measured
                    // upward from the right and subtracted from 360.
                    verX = 360 - (float)(Math.Atan((double)((rectangle.Height / 2 - y1) / (x1 - rectangle.Width / 2))) * 180 / Math.PI);
                }
                else
                {
                    // The other positive cases take the angle from the top-left corner rather than
                    // the centre. For example, x1=300 and y1=80 give atan(80/300), about 14.93.
                    verX = (float)(Math.Atan((double)(y1 / x1)) * 180 / Math.PI);
                }
            }
            else if (adjval1 < 0 && adjval2 > 0)
            {
                // A negative adjval1 puts the tip left of the box: below centre gives an angle
                // between 90 and 180, otherwise between 180 and 270.
                if (y1 > rectangle.Height / 2)
                    verX = 90 + (float)(Math.Atan((double)((rectangle.Width / 2 + x1) / (y1 - (rectangle.Height / 2)))) * 180 / Math.PI);
                else
                    verX = 180 + (float)(Math.Atan((double)((rectangle.Height / 2 - y1) / (x1 + (rectangle.Width / 2)))) * 180 / Math.PI);
            }
            else if (adjval1 < 0 && adjval2 < 0)
            {
                // The tip is above and to the left, so the angle from the centre falls between 180
                // and 270.
                verX = 180 + (float)(Math.Atan((double)((rectangle.Height / 2 + y1) / (x1 + (rectangle.Width / 2)))) * 180 / Math.PI);
            }
            else
            {
                // The remaining cases put the tip above the box: right of centre gives 270 to 360,
                // otherwise 180 to 270. These cover a negative adjval2 with adjval1 not negative,
                // and any zero adjustment. At x1 exactly half the width the divisor is zero; float
                // division gives infinity, Atan returns 90, and verX becomes 270.
                if (x1 > rectangle.Width / 2)
                {
                    verX = 360 - (float)(Math.Atan((double)((rectangle.Height / 2 + y1) / (x1 - rectangle.Width / 2))) * 180 / Math.PI);

                }
                else
                {

                    verX = 180 + (float)(Math.Atan((double)((rectangle.Height / 2 + y1) / (rectangle.Width / 2 - x1))) * 180 / Math.PI);
                }
            }

            // Right edge, below the diagonal: the pointer leaves the right side between 58% and
            // 83% of the height. It is inserted after the top-right arc so the outline stays
            // clockwise. In the 14.93-degree example on a 200x100 box, the base runs from y=58 to
            // y=83 and meets the tip at (300,80).
            if (verX >= 0 && verX <= 90 - tanValue)
            {
                SizeF size = new SizeF(arcValue, arcValue);
                RectangleF rect = new RectangleF(rectangle.Location, size);

                vertex[0] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height * 0.58f);

                vertex[1] = new PointF(rectangle.X + x1, rectangle.Y + y1);
                vertex[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height * 0.83f);

                gp.AddArc(rect, 180, 90);
                rect.X = rectangle.Right - arcValue;
                gp.AddArc(rect, 270, 90);
                
                gp.AddLine(vertex[0], vertex[1]);
                gp.AddLine(vertex[1], vertex[2]);
                rect.Y = rectangle.Bottom - arcValue;
                gp.AddArc(rect, 0, 90);
                rect.X = rectangle.Left;
                gp.AddArc(rect, 90, 90);
            }
            else if (verX > 90 - tanValue && verX < 90)
            {
                // Bottom edge, right half: the base sits at 83% and then 58% of the width. It is
                // added after the bottom-right arc because the bottom edge is traced from right to
                // left.
                SizeF size = new SizeF(arcValue, arcValue);
                RectangleF rect = new RectangleF(rectangle.Location, size);

                vertex[0] = new PointF(rectangle.X + rectangle.Width * 0.83f, rectangle.Y + rectangle.Height);
                vertex[1] = new PointF(rectangle.X + x1, rectangle.Y + y1);
                vertex[2] = new PointF(rectangle.X + rectangle.Width * 0.58f, rectangle.Y + rectangle.Height);

                gp.AddArc(rect, 180, 90);
                rect.X = rectangle.Right - arcValue;
                gp.AddArc(rect, 270, 90);
                rect.Y = rectangle.Bottom - arcValue;
                gp.AddArc(rect, 0, 90);
                gp.AddLine(vertex[0], vertex[1]);
                gp.AddLine(vertex[1], vertex[2]);
                rect.X = rectangle.Left;
                gp.AddArc(rect, 90, 90);
            }
            else if (verX >= 90 && verX <= 90 + tanValue)
            {
                // Bottom edge, left part: the base sits at 42% and then 17% of the width. When the
                // tip is left of the box, the whole body, including its arcs and base, moves right
                // by x1, and the tip sits on the rectangle's left edge.
                if (adjval1 < 0)
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    float tempX = x1;
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    vertex[0] = new PointF(tempX + 0.42f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X, y1 + rectangle.Y);
                    vertex[2] = new PointF(tempX + 0.17f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);


                    // Each later corner is reset from the rectangle's own edges, so tempX has to
                    // be added again at every step.
                    rect.X += tempX;
                    gp.AddArc(rect, 180, 90);
                    rect.X = rectangle.Right - arcValue+tempX;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue;
                    gp.AddArc(rect, 0, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.X = rectangle.Left+tempX;
                    gp.AddArc(rect, 90, 90);
                }
                else
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    // No shift is needed here. In the 101.31-degree example on a 200x100 box, the
                    // base runs from x=84 to x=34 and meets the tip at (60,250).
                    vertex[0] = new PointF(0.42f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X+x1, y1 + rectangle.Y);
                    vertex[2] = new PointF(0.17f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y)
    ;
                    
                    gp.AddArc(rect, 180, 90);
                    rect.X = rectangle.Right - arcValue;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue;
                    gp.AddArc(rect, 0, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.X = rectangle.Left;
                    gp.AddArc(rect, 90, 90);
                }
            }
            else if (verX > 90 + tanValue && verX < 180)
            {
                // Left side, lower part: the body is always shifted right by x1, and the tip is
                // placed on the rectangle's left edge at height y1. The pointer is traced last,
                // from 83% up to 58% of the height, after the bottom-left arc.
                SizeF size = new SizeF(arcValue, arcValue);
                RectangleF rect = new RectangleF(rectangle.Location, size);
                float tempX = x1;

                vertex[0] = new PointF(tempX + rectangle.X, rectangle.Height * 0.83f + rectangle.Y);
                vertex[1] = new PointF(rectangle.X, y1 + rectangle.Y);
                vertex[2] = new PointF(tempX + rectangle.X, rectangle.Height * 0.58f + rectangle.Y);
                rect.X += tempX;
                gp.AddArc(rect, 180, 90);
                rect.X = rectangle.Right - arcValue+tempX;
                gp.AddArc(rect, 270, 90);
                rect.Y = rectangle.Bottom - arcValue;
                gp.AddArc(rect, 0, 90);
                rect.X = rectangle.Left+tempX;
                gp.AddArc(rect, 90, 90);
                gp.AddLine(vertex[0], vertex[1]);
                gp.AddLine(vertex[1], vertex[2]);
            }
            else if (verX >= 180 && verX <= 180 + (90 - tanValue))
            {
                // Left side, upper part: the base sits at 42% and then 17% of the height. If the
                // tip is also above the box, the body moves down by y1 as well, and the tip sits
                // at the rectangle's top-left corner.
                if (adjval2 < 0)
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    float tempX = x1, tempY = y1;
                    vertex[0] = new PointF(tempX + rectangle.X, rectangle.Height * 0.42f + tempY + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X, rectangle.Y);
                    vertex[2] = new PointF(tempX + rectangle.X, rectangle.Height * 0.17f + tempY + rectangle.Y);
                    
                    // Both offsets are applied to the starting corner and re-added to each later
                    // corner, so all four arcs move together.
                    rect.X += tempX;
                    rect.Y += tempY;
                    gp.AddArc(rect, 180, 90);
                    rect.X = rectangle.Right - arcValue+tempX;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue+tempY;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left+tempX;
                    gp.AddArc(rect, 90, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                }
                else
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    // The tip is not above the box, so only the horizontal shift applies and the
                    // tip keeps its height y1.
                    float tempX = x1;
                    vertex[0] = new PointF(tempX + rectangle.X, rectangle.Height * 0.42f + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X, y1 + rectangle.Y);
                    vertex[2] = new PointF(tempX + rectangle.X, rectangle.Height * 0.17f + rectangle.Y);
                    
                    rect.X += tempX;
                    gp.AddArc(rect, 180, 90);
                    rect.X = rectangle.Right - arcValue+tempX;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left+tempX;
                    gp.AddArc(rect, 90, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                }
            }

            else if (verX >= 180 + (90 - tanValue) && verX < 270)
            {
                // Top edge, left part: the base sits at 17% and then 42% of the width and is
                // traced right after the top-left arc. If the tip is also left of the box, the
                // body shifts by both x1 and y1, and the tip sits at the top-left corner.
                if (adjval1 < 0)
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);
                    float tempX = x1, tempY = y1;

                    vertex[0] = new PointF(tempX + 0.17f * rectangle.Width + rectangle.X, tempY + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X, rectangle.Y);
                    vertex[2] = new PointF(tempX + 0.42f * rectangle.Width + rectangle.X, tempY + rectangle.Y);

                    rect.X += tempX;
                    rect.Y += tempY;
                    gp.AddArc(rect, 180, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.X = rectangle.Right - arcValue+tempX;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue+tempY;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left+tempX;
                    gp.AddArc(rect, 90, 90);
                }
                else
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    // Otherwise the body moves down by y1 and the tip sits on the top edge, x1
                    // across.
                    float tempY = y1;
                    vertex[0] = new PointF(rectangle.Width * 0.17f + rectangle.X, tempY + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X + x1, rectangle.Y);
                    vertex[2] = new PointF(0.42f * rectangle.Width + rectangle.X, tempY + rectangle.Y);

                    rect.Y += tempY;
                    gp.AddArc(rect, 180, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.X = rectangle.Right - arcValue;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue+tempY;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left;
                    gp.AddArc(rect, 90, 90);
                }
            }
            else if (verX >= 270 && verX <= 270 + tanValue)
            {
                // Top edge, right part: the body moves down by y1, the tip sits on the top edge x1
                // across, and the base runs from 58% to 83% of the width after the top-left arc.
                if (x1 > rectangle.Width)
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    float tempY = y1;
                    vertex[0] = new PointF(0.58f * rectangle.Width + rectangle.X, tempY + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X + x1, rectangle.Y);
                    vertex[2] = new PointF(0.83f * rectangle.Width + rectangle.X, tempY + rectangle.Y);

                    rect.Y += tempY;
                    gp.AddArc(rect, 180, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.X = rectangle.Right - arcValue;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue+tempY;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left;
                    gp.AddArc(rect, 90, 90);
                }
                else
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    float tempY = y1;
                    vertex[0] = new PointF(0.58f * rectangle.Width + rectangle.X, tempY + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X + x1, rectangle.Y);
                    vertex[2] = new PointF(0.83f * rectangle.Width + rectangle.X, tempY + rectangle.Y);

                    rect.Y += tempY;
                    gp.AddArc(rect, 180, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.X = rectangle.Right - arcValue;
                    gp.AddArc(rect, 270, 90);
                    rect.Y = rectangle.Bottom - arcValue+tempY;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left;
                    gp.AddArc(rect, 90, 90);
                }
            }
            else if (verX >= 270 + tanValue && verX <= 360)
            {
                // Right side, upper part: the base sits at 17% and then 42% of the height, traced
                // after the top-right arc. If the tip is above the box, the body moves down by y1
                // and the tip sits on the top edge. Otherwise the body stays in place and the tip
                // is at (x1, y1).
                if (adjval2 < 0)
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    float tempX = x1 - rectangle.Width, tempY = y1;

                    vertex[0] = new PointF(rectangle.Width + rectangle.X, tempY + rectangle.Height * 0.17f + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X + x1, rectangle.Y);
                    vertex[2] = new PointF(rectangle.Width + rectangle.X, 0.42f * rectangle.Height + tempY + rectangle.Y);

                    rect.Y += tempY;
                    gp.AddArc(rect, 180, 90);
                    rect.X = rectangle.Right - arcValue;
                    gp.AddArc(rect, 270, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.Y = rectangle.Bottom - arcValue+tempY;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left;
                    gp.AddArc(rect, 90, 90);
                }
                else
                {
                    SizeF size = new SizeF(arcValue, arcValue);
                    RectangleF rect = new RectangleF(rectangle.Location, size);

                    float tempX = x1 - rectangle.Width;
                    vertex[0] = new PointF(rectangle.Width + rectangle.X, rectangle.Height * 0.17f + rectangle.Y);
                    vertex[1] = new PointF(rectangle.X + x1, rectangle.Y + y1);
                    vertex[2] = new PointF(rectangle.Width + rectangle.X, 0.42f * rectangle.Height + rectangle.Y);

                    gp.AddArc(rect, 180, 90);
                    rect.X = rectangle.Right - arcValue;
                    gp.AddArc(rect, 270, 90);
                    gp.AddLine(vertex[0], vertex[1]);
                    gp.AddLine(vertex[1], vertex[2]);
                    rect.Y = rectangle.Bottom - arcValue;
                    gp.AddArc(rect, 0, 90);
                    rect.X = rectangle.Left;
                    gp.AddArc(rect, 90, 90);
                }
            }
            gp.CloseFigure();
            return gp;
        }


        /// <summary>
        /// Places the text box over the callout body rather than over the whole bounding area. It
        /// repeats the adjustment reading, angle and sector tests of GenerateRoundedGraph, using
        /// _shape.Width and _shape.Height. Any change to the sectors there must be made here too,
        /// or the text and the outline will drift apart.
        /// </summary>
        internal override void DrawText()
        {
            _graphics.RestoreRootTransorm();
            float x1 = 0, y1 = 0;
            float adjval1 = 1111;
            float adjval2 = 26041;

            ArrayList list = _shape.Geometry.AdjustValues;

            if (list.Count > 0)
            {
                foreach (AgdShape e in list)
                {
                    if (e.ID == 327)
                        adjval1 = Convert.ToSingle(e.Value);
                    if (e.ID == 328)
                        adjval2 = Convert.ToSingle(e.Value);
                }

                // When adjustments are present, the fraction here is taken against 21600; the
                // empty-list case below uses Proportion.
                x1 = Math.Abs(_shape.Width * (adjval1 / 21600f));
                y1 = Math.Abs(_shape.Height * (adjval2 / 21600f));
            }
            else
            {
                adjval1 = 1111;
                adjval2 = 26041;
                x1 = _shape.Width * Math.Abs(adjval1 / Proportion);
                y1 = _shape.Height * Math.Abs(adjval2 / Proportion);
            }

            //helper variable
            float tanValue = (float)(Math.Atan((double)(_shape.Width / _shape.Height)) * 180 / Math.PI);

            //angle of the callout point
            float verX = 0;

            // These angle rules match GenerateRoundedGraph, so each tip position picks the same
            // sector for the text as for the outline.
            if (adjval1 > 0 && adjval2 > 0)
            {
                if (x1 < _shape.Width / 2 && y1 > _shape.Height)
                {
                    verX = 90 + (float)(Math.Atan((double)((_shape.Width / 2 - x1) / (y1 - (_shape.Height / 2)))) * 180 / Math.PI);
                }
                else if (x1 > _shape.Width && y1 < _shape.Height / 2)
                {

                    verX = 360 - (float)(Math.Atan((double)((_shape.Height / 2 - y1) / (x1 - _shape.Width / 2))) * 180 / Math.PI);
                }
                else
                {
                    verX = (float)(Math.Atan((double)(y1 / x1)) * 180 / Math.PI);
                }
            }
            else if (adjval1 < 0 && adjval2 > 0)
            {
                if (y1 > _shape.Height / 2)
                    verX = 90 + (float)(Math.Atan((double)((_shape.Width / 2 + x1) / (y1 - (_shape.Height / 2)))) * 180 / Math.PI);
                else
                    verX = 180 + (float)(Math.Atan((double)((_shape.Height / 2 - y1) / (x1 + (_shape.Width / 2)))) * 180 / Math.PI);

            }
            else if (adjval1 < 0 && adjval2 < 0)
            {
                verX = 180 + (float)(Math.Atan((double)((_shape.Height / 2 + y1) / (x1 + (_shape.Width / 2)))) * 180 / Math.PI);
            }
            else
            {
                if (x1 > _shape.Width / 2)
                {
                    verX = 360 - (float)(Math.Atan((double)((_shape.Height / 2 + y1) / (x1 - _shape.Width / 2))) * 180 / Math.PI);
                }
                else
                {

                    verX = 180 + (float)(Math.Atan((double)((_shape.Height / 2 + y1) / (_shape.Width / 2 - x1))) * 180 / Math.PI);
                }
            }

            // If no sector matches, txtRect stays an empty rectangle at (0,0).
            RectangleF txtRect = new RectangleF();
            // Sectors where the body is not shifted keep OriginalRect. The others move it by the
            // same x1 and y1 offsets the outline applies to the body, keeping OriginalRect's size.
            if (verX >= 0 && verX <= 90 - tanValue)
            {
                txtRect = _shape.OriginalRect;
            }
            else if (verX >= 90 - tanValue && verX < 90)
            {
                txtRect = _shape.OriginalRect;
            }
            else if (verX >= 90 && verX <= 90 + tanValue)
            {
                if (adjval1 < 0)
                {
                    float tempX = x1;
                    txtRect = new RectangleF(_shape.X + tempX, _shape.Y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
                }
                else
                {
                    txtRect = _shape.OriginalRect;
                }
            }
            else if (verX >= 90 + tanValue && verX < 180)
            {
                float tempX = x1;
                txtRect = new RectangleF(_shape.X + tempX, _shape.Y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);

            }
            else if (verX >= 180 && verX <= 180 + (90 - tanValue))
            {
                if (adjval2 < 0)
                {
                    float tempX = x1;
                    float tempY = y1;
                    txtRect = new RectangleF(_shape.X + tempX, _shape.Y + tempY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
                }
                else
                {
                    float tempX = x1;
                    txtRect = new RectangleF(_shape.X + tempX, _shape.Y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
                }
            }

            else if (verX >= 180 + (90 - tanValue) && verX < 270)
            {
                if (adjval1 < 0)
                {
                    float tempX = x1;
                    float tempY = y1;
                    txtRect = new RectangleF(_shape.X + tempX, _shape.Y + tempY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
                }
                else
                {
                    float tempY = y1;
                    txtRect = new RectangleF(_shape.X, _shape.Y + tempY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
                }
            }
            else if (verX >= 270 && verX <= 270 + tanValue)
            {
                float tempY = y1;
                txtRect = new RectangleF(_shape.X, _shape.Y + tempY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            }
            else if (verX >= 270 + tanValue && verX <= 360)
            {
                if (adjval2 < 0)
                {
                    float tempX = x1 - _shape.Width;
                    float tempY = y1;

                    // Only the vertical shift applies here, matching the outline for a tip above
                    // the upper right side.
                    txtRect = new RectangleF(_shape.X, _shape.Y + tempY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);

                }
                else
                {
                    float tempX = x1 - _shape.Width;
                    txtRect = _shape.OriginalRect;
                }
            }

            RectangleF rectText = txtRect;

            // The inset is applied only when an outline is drawn.
            if (!_shape.Line.IsNoLine)
            {
                // Insets by half the line weight on every side so the text starts inside the
                // stroke. A weight of 2 trims 1 from each edge, 2 from the width and 2 from the
                // height.
                rectText.Inflate(-(_shape.Line.Weight / 2), -(_shape.Line.Weight / 2));
            }


            // This is the default padding, derived from the font size and used only when the
            // matching margin counts as zero.
            float textOffSetWidth = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);

            // Top alignment is handled like Left, and Bottom like Right. Margins are cast to int,
            // so a margin under 1 counts as zero. On the left the box is moved right with its
            // width unchanged; on the right it is narrowed.
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                if ((int)_shape.TextFrame.LeftMargin == 0)
                {
                    rectText.X += textOffSetWidth;
                }
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                if ((int)_shape.TextFrame.RightMargin == 0)
                {
                    rectText.Width -= textOffSetWidth;
                }
            }
            // Text that is only a single line break draws nothing, though all the geometry above
            // has already been computed.
            if (_shape.Text.Equals("\n")) return;
            UtilShape2003.DrawText(_graphics, _shape, rectText, _shape.Text,
                _shape.TextOrientation, _shape.Font, _shape.FontColor,
                _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment);

        }
    }
}
