/*
 * Draws a scroll figure with GDI+ paths. DrawShapeGraph asks GetPath for five pieces: the outline
 * of the sheet and four curl parts. It fills all five with one brush built from the shape's fill,
 * strokes all five with one pen, and then draws the text. GetPath sizes every piece from a single
 * length taken from the first adjust value and the shorter side, and it picks one of four mirrored
 * layouts from LineDrawType. Building the sheet outline (sign 0) also rewrites mTextRect, the box
 * the text goes into, so that call must come before DrawText. GetConnectionPoints is static and
 * works from a rectangle and a Geometry alone.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.Rendering
{
    // Represents a horizontal scroll shape
    internal class ShapeHorizontalScrollShape2007 : BaseShape
    {
        /// <summary>
        /// Box handed to DrawText. The constructor sets it to the shape's original size at the
        /// given position. GetPath with sign 0 replaces it for LineDrawType 1 to 4; for any other
        /// LineDrawType the constructor value is kept.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();
        internal ShapeHorizontalScrollShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) 
            : base(g, x, y, shape)
        {
            this.mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        /// <summary>
        /// Paints in three passes: every fill, then every outline, then text. That way no fill
        /// covers an outline and the text lies on top. Every path and the brush made here are
        /// disposed at the end.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            float x = this._shape.X;
            float y = this._shape.Y;
            float width = this._shape.Width;
            float height = this._shape.Height;
            // This plain bounding rectangle only gives the fill brush its bounds; it is never
            // drawn itself.
            RectangleF r = new RectangleF(x, y, width, height);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(r);

            // The brush is checked for null before disposal, and it is only used when the fill is
            // not NoFill.
            Brush fillBrush =
                UtilShape2007.GetFillBrush(this._shape.Fill, path);

            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(this._shape.Line);
            // The last argument selects the piece. 0 is the sheet outline and also sets mTextRect.
            // 1 and 2 are the two parts of the curl at one corner. 3 is the rolled strip along the
            // opposite side, and 4 is the small closed curl over that strip. All five are built
            // from the same length, so their edges meet.
            GraphicsPath tempPath = GetPath(x, y, width, height, 0);
            GraphicsPath firstPath = GetPath(x, y, width, height, 1);
            GraphicsPath lastPath = GetPath(x, y, width, height, 2);
            GraphicsPath preArrowPath = GetPath(x, y, width, height, 3);
            GraphicsPath nextArrowPath = GetPath(x, y, width, height, 4);
            // Fill order decides overlap: a later piece covers an earlier one where they share
            // area, so the sheet is filled first and the curls land on top of it.
            if (!this._shape.Fill.IsNoFill)
            {
                this._graphics.FillPath(fillBrush, tempPath);
                this._graphics.FillPath(fillBrush, firstPath);
                this._graphics.FillPath(fillBrush, preArrowPath);
                this._graphics.FillPath(fillBrush, lastPath);
                this._graphics.FillPath(fillBrush, nextArrowPath);
            }

            // Outlines are stroked only after every fill is done, so no fill can hide an outline
            // drawn before it.
            if (!this._shape.Line.IsNoLine)
            {
                this._graphics.DrawPath(pen, tempPath);
                this._graphics.DrawPath(pen, firstPath);
                this._graphics.DrawPath(pen, lastPath);
                this._graphics.DrawPath(pen, preArrowPath);
                this._graphics.DrawPath(pen, nextArrowPath);
            }
            // For LineDrawType 1 to 4, mTextRect holds the box set by GetPath with sign 0 above,
            // not the constructor value.
            base.DrawText(mTextRect);
            tempPath.Dispose();
            firstPath.Dispose();
            lastPath.Dispose();
            preArrowPath.Dispose();
            nextArrowPath.Dispose();
            path.Dispose();
            if (fillBrush != null)
                fillBrush.Dispose();
            
        }

        /// <summary>
        /// Builds one piece of the scroll as a new GraphicsPath that the caller must dispose.
        /// length is the curl size: the first adjust value times the shorter side, divided by
        /// Proportion. When there is no Geometry, or it has no adjust values, 13630 stands in for
        /// the adjust value. For a 200 by 100 shape the shorter side 100 is used, so length =
        /// adjust * 100 / Proportion. Arcs are laid out in square boxes of length2 and length2 / 2
        /// near the corners. A LineDrawType outside 1 to 4 returns an empty path.
        /// </summary>
        private GraphicsPath GetPath(float startX, float startY, float width,
            float height, int sign)
        {
            GraphicsPath path = new GraphicsPath();
            float length = 0;
            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 0)
                {
                    length = (Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) *
             (this._shape.Width > this._shape.Height ?
             this._shape.Height : this._shape.Width)) / Proportion;
                }
                else
                {
                    length = (13630 *
                        (this._shape.Width > this._shape.Height ?
                        this._shape.Height : this._shape.Width)) / Proportion;
                }
            }
            else
            {
                length = (13630 *
                     (this._shape.Width > this._shape.Height ?
                     this._shape.Height : this._shape.Width)) / Proportion;
            }
            // A zero or negative length becomes 0.001, so no arc box ever has zero or negative
            // size.
            float length2 = length > 0 ? length : 0.001F;


            // LineDrawType picks the layout. In 1 the corner curl sits at the top right and the
            // rolled strip runs down the left side. 2 mirrors that top to bottom, 4 mirrors it
            // left to right, and 3 mirrors it both ways. Each case builds the same five pieces in
            // matching positions.
            switch (this._shape.LineDrawType)
            {
                case 1:
                    // The sheet outline starts at the right side half a curl below the top. It
                    // turns through the corner arc onto the top edge at y + length2, goes round
                    // the left arc and into the small inner curl. It then runs down the strip's
                    // inner edge, along the bottom edge at y + height - length2, and back up the
                    // right side to its starting point. GraphicsPath joins consecutive segments
                    // with straight lines, which fills the gaps between the added pieces.
                    if (sign == 0)
                    {
                        path.AddArc(startX + width - length2, startY,
                            length2, length2, 0, 90);
                        path.AddLine(startX + width - length2 / 2, startY + length2,
                            startX + length2 / 2, startY + length2);
                        path.AddArc(startX, startY + length2,
                            length2, length2, 270, -180);
                        path.AddLine(startX + length2 / 2, startY + 2 * length2,
                                             startX + length2 / 2, startY + 1.5F * length2);
                        path.AddArc(startX + 0.5F * length2, startY + 1.25F * length2,
                            length2 / 2, length2 / 2,
                            180, 180);
                        path.AddLine(startX + length2, startY + height - length2,
                            startX + width - length2 / 2, startY + height - length2);
                        path.AddArc(startX + width - length2, startY + height - 2 * length2,
                            length2, length2, 90, -90);
                        path.AddLine(startX + width, startY + height - 1.5F * length2,
                            startX + width, startY + length2 / 2);
                        // Text box for this layout. With length2 = 10 and a 200 by 100 shape at
                        // (0, 0), it is (5, 10, 190, 80): half a curl in from the left, one curl
                        // below the top, and one curl clear of the bottom.
                        mTextRect = new RectangleF((startX + length2 / 2),
                            (startY + length2), width - length2, height - length2 * 2);
                    }
                    else if (sign == 1)
                    {
                        path.AddArc(startX + width - length2, startY + 0.25F * length2,
                            length2 / 2, length2 / 2, 180, -180);
                        // StartFigure stops the next line from being joined to the arc just added,
                        // so the small arc and the three-sided bracket below it stay separate
                        // figures.
                        path.StartFigure();
                        path.AddLine(startX + width - length2 / 2, startY + length2 / 2,
                        startX + width - length2 / 2, startY + length2);
                        path.AddLine(startX + width - length2 / 2, startY + length2,
                            startX + width - length2, startY + length2);
                        path.AddLine(startX + width - length2, startY + length2, 
                            startX + width - length2, startY + length2 / 2);
                        
                          
                    }
                    else if (sign == 2)
                    {
                        // Two arcs form the rolled end of the corner curl. The short vertical line
                        // after StartFigure is kept apart from them.
                        path.AddArc(startX + width - length2, startY + 0.25F * length2,
                            length2 / 2, length2 / 2, 0, 180);
                        path.AddArc(startX + width - length2, startY,
                             length2, length2, 180, 270);
                        path.StartFigure();
                        path.AddLine(startX + width - length2 / 2, startY + length2,
                            startX + width - length2 / 2, startY + length2 / 2);
                    }
                    else if (sign == 3)
                    {
                        // The strip runs down the left side between x and x + length2, from y +
                        // 1.5 * length2 to a round end at the bottom. The separate half arc at its
                        // top joins it to the sheet outline.
                        path.AddLine(startX + length2, startY + 1.5F * length2,
                                             startX + length2, startY + height-length2/2);
                        path.AddArc(startX, startY + height - length2,
                            length2, length2, 0, 180);
                        path.AddLine(startX, startY + height - length2 / 2,
                                             startX, startY + 1.5F * length2);
                        path.StartFigure();
                        path.AddArc(startX, startY + length2,
                            length2, length2, 180, -180);
                    }
                    else
                    {
                        // The small half circle and a quarter of the left arc, closed by
                        // CloseFigure, make the filled curl that caps the strip at the top left.
                        path.AddArc(startX + 0.5F * length2, startY + 1.25F * length2,
                            length2 / 2, length2 / 2,
                            180, 180);
                        path.AddArc(startX, startY + length2,
                            length2, length2, 0, 90);
                        path.CloseFigure();
                    }
                    break;
                // This case mirrors case 1 top to bottom. Each y offset measured from the top is
                // measured from the bottom instead, and the arc start angles and sweeps change
                // sign to match, for example 0, 90 becoming 0, -90.
                case 2:
                    if (sign == 0)
                    {
                        path.AddArc(startX + width - length2, startY + height - length2,
                            length2, length2, 0, -90);
                        path.AddLine(startX + width - length2 / 2, startY + height - length2,
                            startX + length2 / 2, startY + height - length2);
                        path.AddArc(startX, startY + height - 2 * length2,
                            length2, length2, 90, 180);
                        path.AddLine(startX + length2 / 2, startY + height - 2 * length2,
                            startX + length2 / 2, startY + height - 1.5F * length2);
                        path.AddArc(startX + 0.5F * length2, startY + height - 1.75F * length2,
                            length2 / 2, length2 / 2,
                            180, -180);
                        path.AddLine(startX + length2, startY + length2,
                            startX + width - length2 / 2, startY + length2);
                        path.AddArc(startX + width - length2, startY + length2,
                            length2, length2, 270, 90);
                        path.AddLine(startX + width, startY + 1.5F * length2,
                            startX + width, startY + height - length2 / 2);
                        // Here the text box starts a full curl in from the left rather than half a
                        // curl as in case 1, but it keeps the same width and height.
                        mTextRect = new RectangleF((startX + length2),
                            (startY + length2), width - length2, height - length2 * 2);
                    }
                    else if (sign == 1)
                    {
                        path.AddArc(startX + width - length2, startY + height - 0.75F * length2,
                            length2 / 2, length2 / 2, 180, 180);
                        path.StartFigure();
                        path.AddLine(startX + width - length2 / 2, startY + height - length2 / 2,
                       startX + width - length2 / 2, startY + height - length2);
                        path.AddLine(startX + width - length2 / 2, startY + height - length2,
                           startX + width - length2, startY + height - length2);
                        path.AddLine(startX + width - length2, startY + height - length2,
                           startX + width - length2, startY + height - length2 / 2);
                           
                    }
                    else if (sign == 2)
                    {

                        path.AddArc(startX + width - length2, startY + height - 0.75F * length2,
                            length2 / 2, length2 / 2, 0, -180);
                        // The line after this arc has no StartFigure before it, so it is joined to
                        // the arcs as part of the same figure.
                        path.AddArc(startX + width - length2, startY + height - length2,
                             length2, length2, 180, -270);
                        path.AddLine(startX + width - length2 / 2, startY + height - length2,
                            startX + width - length2 / 2, startY + height - length2 / 2);
                    }
                    else if (sign == 3)
                    {
                        path.AddLine(startX, startY + height - 1.5F * length2,
                                             startX, startY + length2 / 2);
                        path.AddArc(startX, startY,
                            length2, length2, 180, 180);
                        path.AddLine(startX + length2, startY + length2 / 2,
                                            startX + length2, startY + height - 1.5F * length2);
                        path.StartFigure();
                        path.AddArc(startX, startY + height - 2 * length2,
                            length2, length2, 0, -180);
                    }
                    else
                    {
                        path.AddArc(startX + 0.5F * length2, startY + height - 1.75F * length2,
                            length2 / 2, length2 / 2,
                            180, -180);
                        path.AddArc(startX, startY + height - 2 * length2,
                            length2, length2, 0, -90);
                        // CloseFigure adds the straight closing edge, so this curl forms a closed
                        // region that can be filled.
                        path.CloseFigure();
                    }
                    break;
                // This case mirrors case 1 left to right. The corner curl sits at the top left and
                // the rolled strip runs down the right side between x + width - length2 and x +
                // width.
                case 4:
                    if (sign == 0)
                    {
                        path.AddArc(startX, startY,
                            length2, length2, 180, -90);
                        path.AddLine(startX + length2 / 2, startY + length2,
                            startX + width - length2 / 2, startY + length2);
                        path.AddArc(startX + width - length2, startY + length2,
                            length2, length2, 270, 180);
                        path.AddLine(startX + width - length2 / 2, startY + 2 * length2,
                            startX + width - length2 / 2, startY + 1.5F * length2);
                        path.AddArc(startX + width - length2, startY + 1.25F * length2,
                            length2 / 2, length2 / 2,
                            0, -180);
                        path.AddLine(startX + width - length2, startY + height - length2,
                            startX + length2 / 2, startY + height - length2);
                        path.AddArc(startX, startY + height - 2 * length2,
                            length2, length2, 90, 90);
                        path.AddLine(startX, startY + height - 1.5F * length2,
                            startX, startY + length2 / 2);
                        // The text box starts at the left edge and is one curl narrower, so it
                        // ends where the right-hand strip begins. For a 200 by 100 shape with
                        // length2 = 10, it is (0, 10, 190, 80).
                        mTextRect = new RectangleF((startX),
                            (startY + length2), width - length2, height - length2 * 2);


                    }
                    else if (sign == 1)
                    {
                        path.AddArc(startX + 0.5F * length2, startY + 0.25F * length2,
                          length2 / 2, length2 / 2, 180, -180);
                        path.StartFigure();
                        path.AddLine(startX + length2, startY + length2 / 2,
                            startX + length2, startY + length2);
                        path.AddLine(startX + length2, startY + length2,
                            startX + length2 / 2, startY + length2);
                        path.AddLine(startX + length2 / 2, startY + length2,
                            startX + length2 / 2, startY + length2 / 2);

                    }
                    else if (sign == 2)
                    {

                        path.AddArc(startX + length2 / 2, startY + 0.25F * length2,
                            length2 / 2, length2 / 2, 180, -180);
                        path.AddArc(startX, startY,
                             length2, length2, 0, -270);

                    }
                    else if (sign == 3)
                    {
                        path.AddLine(startX + width, startY + 1.5F * length2,
                                            startX + width, startY + height - length2 / 2);
                        path.AddArc(startX + width - length2, startY + height - length2,
                            length2, length2, 0, 180);
                        path.AddLine(startX + width - length2, startY + height - length2 / 2,
                                             startX + width - length2, startY + 1.5F * length2);
                        path.StartFigure();

                        path.AddArc(startX + width - length2, startY + length2,
                            length2, length2, 180, -180);

                    }
                    else
                    {
                        path.AddArc(startX + width - length2, startY + 1.25F * length2,
                            length2 / 2, length2 / 2,
                            0, -180);
                        path.AddArc(startX + width - length2, startY + length2,
                            length2, length2, 180, -90);
                        path.CloseFigure();
                    }
                    break;
                // This case mirrors case 1 in both directions. The corner curl sits at the bottom
                // left and the rolled strip runs down the right side, with its round end at the
                // top.
                case 3:
                    if (sign == 0)
                    {
                        path.AddArc(startX, startY + height - length2,
                            length2, length2, 180, 90);
                        path.AddLine(startX + length2 / 2, startY + height - length2,
                            startX + width - length2 / 2, startY + height - length2);
                        path.AddArc(startX + width - length2, startY + height - 2 * length2,
                            length2, length2, 90, -180);
                        path.AddLine(startX + width - length2 / 2, startY + height - 2 * length2,
                            startX + width - length2 / 2, startY + height - 1.5F * length2);
                        path.AddArc(startX + width - length2, startY + height - 1.75F * length2,
                            length2 / 2, length2 / 2,
                            0, 180);
                        path.AddLine(startX + width - length2, startY + length2,
                            startX + length2 / 2, startY + length2);
                        path.AddArc(startX, startY + length2,
                            length2, length2, 270, -90);
                        path.AddLine(startX, startY + 1.5F * length2,
                            startX, startY + height - length2 / 2);
                        // Same text box as case 4: from the left edge to the inner edge of the
                        // right strip, one curl clear of both top and bottom.
                        mTextRect = new RectangleF((startX),
                            (startY + length2), width - length2, height - length2 * 2);
                    }
                    else if (sign == 1)
                    {
                        path.AddArc(startX + 0.5F * length2, startY + height - 0.75F * length2,
                          length2 / 2, length2 / 2, 180, 180);
                        path.StartFigure();
                        path.AddLine(startX + length2, startY + height - length2 / 2,
                            startX + length2, startY + height - length2);
                        path.AddLine(startX + length2, startY + height - length2,
                            startX + length2 / 2, startY + height - length2);
                        path.AddLine(startX + length2 / 2, startY + height - length2,
                            startX + length2 / 2, startY + height - length2 / 2);
                    }
                    else if (sign == 2)
                    {
                        path.AddArc(startX + length2 / 2, startY + height - 0.75F * length2,
                            length2 / 2, length2 / 2, 180, 180);
                        path.AddArc(startX, startY + height - length2,
                             length2, length2, 0, 270);
                    }
                    else if (sign == 3)
                    {

                        path.AddLine(startX + width, startY + height - 1.5F * length2,
                            startX + width, startY + length2 / 2);
                        path.AddArc(startX + width - length2, startY,
                            length2, length2, 0, -180);
                        path.AddLine(startX + width - length2, startY + length2 / 2,
                            startX + width - length2, startY + height - 1.5F * length2);
                        path.StartFigure();
                        path.AddArc(startX + width - length2, startY + height - 2 * length2,
                            length2, length2, 180, 180);

                    }
                    else
                    {
                        path.AddArc(startX + width - length2, startY + height - 1.75F * length2,
                                                        length2 / 2, length2 / 2,
                                                        0, 180);
                        path.AddArc(startX + width - length2, startY + height - 2 * length2,
                                            length2, length2, 180, 90);
                        path.CloseFigure();
                    }
                    break;
            }
            return path;
        }
        /// <summary>
        /// Returns four anchors in this order: top middle moved down by adj, left middle, bottom
        /// middle moved up by adj, and right middle. adj is the shorter side times 0.1363, or times
        /// the Value of the first ShapeAdjustValues entry when one exists. For a 200 by 100
        /// rectangle at (0, 0) with the default factor, the points are (100, 13.63), (0, 50), (100,
        /// 86.37) and (200, 50).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float w = r.Width, h = r.Height, x = r.X, y = r.Y, x1 = r.X + w, y1 = r.Y + h, cx = x + w / 2, cy = y + h / 2;

            float a = Math.Min(w, h);
            float adj = a * 0.1363f;
            if(geometry != null && geometry.ShapeAdjustValues.Count >0)
            {
                adj = a * (float)geometry.ShapeAdjustValues[0].Value;
            }
            return new PointF[] { 
				new PointF(cx, y + adj), 
				new PointF(x , cy),
				new PointF(cx , y1 - adj), 
				new PointF(x1  , cy)};
        }


    }
}
