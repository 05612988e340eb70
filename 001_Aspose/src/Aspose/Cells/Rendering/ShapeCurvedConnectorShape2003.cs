/*
 * Renders a curved connector from a 2003-format shape record as a pair of elliptical arcs.
 * DrawShapeGraph returns at once when the line is set to none, and otherwise hands the original
 * rectangle's size to the inherited DrawRoundedGraph. GenerateRoundedGraph overrides the base path
 * hook: it turns the first adjust value into a signed shift sp along the longer side, flips its
 * sign for some mirror settings, and passes it with the line weight to GetPath. GetPath picks the
 * long axis, the flip combination and one of three sp ranges, then adds two arcs whose bounding
 * boxes sit side by side around the shifted bend. GetInternalArrowArea supplies fixed arrowhead
 * sizes, and the height it returns moves the arcs across the long axis.
 */
using System;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Utility;
using Aspose.Cells.Rendering.Shapes;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ShapeCurvedConnectorShape2003
    /// </summary>
    internal class ShapeCurvedConnectorShape2003:BaseShape
    {
        internal ShapeCurvedConnectorShape2003(Aspose.Cells.Rendering.AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }


        /// <summary>
        /// Builds the connector path for the given rectangle, reading only its Width and Height;
        /// the position comes from the base offsets _offsetX and _offsetY. The shift sp is in
        /// drawing units: the adjust value's distance from 10800 is scaled by the longer side over
        /// ShapeShape2003.Proportion, so an adjust of exactly 10800 gives sp 0. The flip test
        /// negates sp for a vertical flip on a tall or square box and for a horizontal flip on a
        /// wide box, that is, only when the mirrored direction is the long axis.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float sp = 0;
            if (this._shape.Geometry != null)
            {
                // For a 200 by 100 box the factor is 200, so an adjust above 10800 gives a
                // positive sp and one below gives a negative sp, linear in the distance from
                // 10800. The value is read through a cast of AdjustValues[0] to AgdShape, so the
                // list needs at least one entry whenever Geometry is set.
                sp = (rectangle.Width > rectangle.Height ? rectangle.Width : rectangle.Height) * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) - 10800) / ShapeShape2003.Proportion;
            }
            else
            {
                // Without geometry the default adjust of 10800 applies, which gives no shift.
                sp = 0;
            }
            //X Mirrored
            if ((this._shape.IsVerticalFlipped && (rectangle.Width <= rectangle.Height)) || (this._shape.IsHorizonalFlipped && rectangle.Width > rectangle.Height))
                sp = -sp;

            // The line weight is passed so GetPath can move each arc box by half the line weight;
            // the sign of sp already includes the mirror handling above.
            return GetPath(this._offsetX, this._offsetY, sp, rectangle.Width, rectangle.Height, this._shape.Line.Weight);

        }


        /// <summary>
        /// Gets the path of the arc.
        /// </summary>
        /// <param name="startX">Start x.</param>
        /// <param name="startY">Start y.</param>
        /// <param name="sp">Sp.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="weight">Weight.</param>
        private System.Drawing.Drawing2D.GraphicsPath GetPath(float startX, float startY, float sp, float width, float height, float weight)
        {
            // Chooses a horizontal layout when width is greater than height and a vertical one
            // otherwise, then one of the four combinations of horizontal and vertical flip, then
            // one of three ranges of sp, and adds exactly two arcs for that case. Each AddArc call
            // takes a bounding box plus a start and sweep angle in degrees. In every range the
            // formulas are arranged so that both box sizes stay non-negative. The if and else
            // chains cover all cases, so the returned path always holds two arcs.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            float actualWidth = width;
            float actualHeight = height;
            // Filled from the height output of GetInternalArrowArea. Each stays 0 when its end has
            // no arrowhead, so the arcs are then only moved by half the line weight.
            float starArrowHeight = 0;
            float endArrowHeight = 0;

            // Receives the width output of GetInternalArrowArea. Both calls below write into this
            // one variable, so when both ends have heads the end head's value is the one kept.
            float offsetangle = 0;
            float startX2 = startX;
            float startY2 = startY;

            if (this._shape.Line.BeginheadStyle != ArrowheadStyleType.None)
                GetInternalArrowArea(this._shape.Line.BeginheadStyle, this._shape.Line.BeginheadWidth, this._shape.Line.BeginheadLength, this._shape.Line, ref offsetangle, ref starArrowHeight);
            if (this._shape.Line.EndheadStyle != ArrowheadStyleType.None)
                GetInternalArrowArea(this._shape.Line.EndheadStyle, this._shape.Line.EndheadWidth, this._shape.Line.EndheadLength, this._shape.Line, ref offsetangle, ref endArrowHeight);

            // A wide box bends along x: the arcs keep the full height, their widths come from
            // width and sp, and the arrow size is added to y. A tall or square box bends along y:
            // the arcs keep the full width, their heights come from height and sp, and the arrow
            // size is added to x.
            if (width > height)
            {
                float alpha = (float)ShapeMath.ToDegrees(Math.Acos(2 * offsetangle / width));
                float beta = (90 - alpha);
                beta = 0;

                // No flip: the begin head's size offsets the arcs in y.
                if (this._shape.IsHorizonalFlipped == false && this._shape.IsVerticalFlipped == false)
                {
                    // sp is compared with half the width because each arc box is width plus or
                    // minus 2 * sp wide, and these ranges keep that size from going negative. In
                    // this range both boxes start at startX + weight / 2 and differ only in width:
                    // for width 200 and sp -150 they are 100 and 500 wide. With beta at 0, the
                    // first arc starts at -90 and sweeps -90, and the second starts at -180 and
                    // sweeps -90.
                    if (sp < (-width / 2))
                    {
                        path.AddArc(startX + weight / 2, startY + starArrowHeight + weight / 2, -width - 2 * sp, height, -(90 + beta), -(90 - beta));
                        path.AddArc(startX + weight / 2, startY + starArrowHeight + weight / 2, width - 2 * sp, height, -180, -(90 - beta));
                    }
                    else if (sp >= (-width / 2) && sp <= (width / 2))
                    {
                        // Example for width 200: sp 0 gives two 200-wide boxes at startX - 100 and
                        // startX + 100. sp 20 gives a 240-wide box at startX - 120 and a 160-wide
                        // box at startX + 120. The boxes meet at startX + width / 2 + sp, so the
                        // meeting point moves right as sp grows.
                        path.AddArc(startX - width / 2 - sp, startY + starArrowHeight + weight / 2, width + 2 * sp, height, -(90 - beta), -(-90 + beta));
                        path.AddArc(startX + width / 2 + sp, startY + starArrowHeight + weight / 2, width - 2 * sp, height, -180, -(90 - beta));
                    }
                    else
                    {
                        path.AddArc(startX - width / 2 - sp, startY + starArrowHeight + weight / 2, width + 2 * sp, height, -(90 - beta), -(-90 + beta));
                        // Above half the width the second box is 2 * sp - width wide. For width
                        // 200 and sp 150, the first box is 500 wide at startX - 250 and the second
                        // is 100 wide at startX + 150, so both end at startX + 250.
                        path.AddArc(startX + width * 3 / 2 - sp, startY + starArrowHeight + weight / 2, 2 * sp - width, height, 0, -(-90 + beta));
                    }
                }
                else if (this._shape.IsHorizonalFlipped == false && this._shape.IsVerticalFlipped == true)
                {
                    // With a vertical flip, the end head's size offsets the arcs instead of the
                    // begin head's, and the angles are written as fixed values.
                    if (sp < (-width / 2))
                    {
                        path.AddArc(startX + weight / 2, startY + endArrowHeight + weight / 2, -width - 2 * sp, height, -270, 90);
                        path.AddArc(startX + weight / 2, startY + endArrowHeight + weight / 2, width - 2 * sp, height, -180, 90);
                    }
                    else if (sp >= (-width / 2) && sp <= (width / 2))
                    {
                        path.AddArc(startX - width / 2 - sp, startY + endArrowHeight + weight / 2, width + 2 * sp, height, -270, -90);
                        path.AddArc(startX + width / 2 + sp, startY + endArrowHeight + weight / 2, width - 2 * sp, height, -180, 90);
                    }
                    else
                    {
                        path.AddArc(startX - width / 2 - sp, startY + endArrowHeight + weight / 2, width + 2 * sp, height, -270, -90);
                        path.AddArc(startX + width * 3 / 2 - sp, startY + endArrowHeight + weight / 2, 2 * sp - width, height, 0, -90);
                    }
                }
                else if (this._shape.IsHorizonalFlipped == true && this._shape.IsVerticalFlipped == false)
                {
                    // Horizontal flip: the begin head is used again, but the two arcs are added in
                    // the opposite order to the no-flip case, so the path starts with the box that
                    // case adds second.
                    if (sp < (-width / 2))
                    {
                        path.AddArc(startX + weight / 2, startY + starArrowHeight + weight / 2, width - 2 * sp, height, -90, -90);
                        path.AddArc(startX + weight / 2, startY + starArrowHeight + weight / 2, -width - 2 * sp, height, -180, -90);
                    }
                    else if (sp >= (-width / 2) && sp <= (width / 2))
                    {
                        path.AddArc(startX + width / 2 + sp, startY + starArrowHeight + weight / 2, width - 2 * sp, height, -90, -90);
                        path.AddArc(startX - width / 2 - sp, startY + starArrowHeight + weight / 2, width + 2 * sp, height, 0, 90);
                    }
                    else
                    {

                        path.AddArc(startX + width * 3 / 2 - sp, startY + starArrowHeight + weight / 2, 2 * sp - width, height, -90, 90);
                        path.AddArc(startX - width / 2 - sp, startY + starArrowHeight + weight / 2, width + 2 * sp, height, 0, 90);
                    }
                }
                else
                {

                    // Both flips: the end head's size is used, and the boxes are ordered as in the
                    // horizontal flip case.
                    if (sp < (-width / 2))
                    {
                        path.AddArc(startX + weight / 2, startY + endArrowHeight + weight / 2, width - 2 * sp, height, -270, 90);
                        path.AddArc(startX + weight / 2, startY + endArrowHeight + weight / 2, -width - 2 * sp, height, -180, 90);
                    }
                    else if (sp >= (-width / 2) && sp <= (width / 2))
                    {
                        path.AddArc(startX + width / 2 + sp, startY + endArrowHeight + weight / 2, width - 2 * sp, height, -270, 90);
                        path.AddArc(startX - width / 2 - sp, startY + endArrowHeight + weight / 2, width + 2 * sp, height, 0, -90);
                    }
                    else
                    {
                        path.AddArc(startX + width * 3 / 2 - sp, startY + endArrowHeight + weight / 2, 2 * sp - width, height, -270, -90);
                        path.AddArc(startX - width / 2 - sp, startY + endArrowHeight + weight / 2, width + 2 * sp, height, 0, -90);
                    }
                }


            }
            else
            {
                // Tall or square box: sp is compared with half the height and the arrow size moves
                // x. Here a horizontal flip, not a vertical one, switches from the begin head to
                // the end head.
                if (this._shape.IsHorizonalFlipped == false && this._shape.IsVerticalFlipped == false)
                {
                    if (sp < (-height / 2))
                    {
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + weight / 2, width, -2 * sp - height, -180, 90);
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + weight / 2, width, height - 2 * sp, -90, 90);
                    }

                    else if (sp >= (-height / 2) && sp <= (height / 2))
                    {
                        // Example for height 300 and sp 30: the first box is 360 high at startY -
                        // 180 and the second is 240 high at startY + 180. They meet at startY +
                        // height / 2 + sp.
                        path.AddArc(startX + starArrowHeight + weight / 2, startY - height / 2 - sp, width, height + 2 * sp, -180, -90);
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + height / 2 + sp, width, height - 2 * sp, -90, 90);
                    }

                    else
                    {
                        path.AddArc(startX + starArrowHeight + weight / 2, startY - height / 2 - sp, width, height + 2 * sp, -180, -90);
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + height * 3 / 2 - sp, width, 2 * sp - height, -270, -90);
                    }
                }
                else if (this._shape.IsHorizonalFlipped == false && this._shape.IsVerticalFlipped == true)
                {
                    if (sp < (-height / 2))
                    {
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + weight / 2, width, -2 * sp + height, -180, 90);
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + weight / 2, width, -height - 2 * sp, -90, 90);
                    }

                    else if (sp >= (-height / 2) && sp <= (height / 2))
                    {
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + height / 2 + sp, width, height - 2 * sp, -180, 90);
                        path.AddArc(startX + starArrowHeight + weight / 2, startY - height / 2 - sp, width, height + 2 * sp, -270, -90);
                    }

                    else
                    {
                        path.AddArc(startX + starArrowHeight + weight / 2, startY + height * 3 / 2 - sp, width, -height + 2 * sp, -180, -90);
                        path.AddArc(startX + starArrowHeight + weight / 2, startY - height / 2 - sp, width, 2 * sp + height, -270, -90);
                    }
                }
                else if (this._shape.IsHorizonalFlipped == true && this._shape.IsVerticalFlipped == false)
                {
                    // Horizontal flip in the tall layout: the end head's size offsets x, and the
                    // arcs start at 0 or -90 degrees instead of -180 or -90.
                    if (sp < (-height / 2))
                    {
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + weight / 2, width, -2 * sp - height, 0, -90);
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + weight / 2, width, height - 2 * sp, -90, -90);
                    }
                    else if (sp >= (-height / 2) && sp <= (height / 2))
                    {
                        path.AddArc(startX + endArrowHeight + weight / 2, startY - height / 2 - sp, width, height + 2 * sp, 0, 90);
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + height / 2 + sp, width, height - 2 * sp, -90, -90);
                    }
                    else
                    {
                        path.AddArc(startX + endArrowHeight + weight / 2, startY - height / 2 - sp, width, height + 2 * sp, 0, 90);
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + height * 3 / 2 - sp, width, 2 * sp - height, -270, 90);
                    }
                }
                else
                {

                    if (sp < (-height / 2))
                    {
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + weight / 2, width, -2 * sp + height, 0, -90);
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + weight / 2, width, -height - 2 * sp, -90, -90);
                    }
                    else if (sp >= (-height / 2) && sp <= (height / 2))
                    {
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + height / 2 + sp, width, height - 2 * sp, 0, -90);
                        path.AddArc(startX + endArrowHeight + weight / 2, startY - height / 2 - sp, width, height + 2 * sp, -270, 90);
                    }
                    else
                    {
                        path.AddArc(startX + endArrowHeight + weight / 2, startY + height * 3 / 2 - sp, width, -height + 2 * sp, 0, 90);
                        path.AddArc(startX + endArrowHeight + weight / 2, startY - height / 2 - sp, width, 2 * sp + height, -270, 90);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Gets the internal arrow area.
        /// </summary>
        /// <param name="headStyle">The head style.</param>
        /// <param name="headWidth">Width of the head.</param>
        /// <param name="headLength">Length of the head.</param>
        /// <param name="line">The line.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        static void GetInternalArrowArea(ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, ShapeLineFormat line, ref float width, ref float height)
        {
            // Returns fixed arrowhead sizes through the two ref parameters: width is set from
            // headWidth and height from headLength. Lines of weight 1 or less use per-style
            // tables, while heavier lines ignore the style. A style with no case in a switch
            // leaves that output at the value the caller passed in.
            if (line.Weight <= 1)
            {
                // Short and Medium widths share one table: 8 for ArrowOpen and 4 for the other
                // listed styles.
                if (headWidth == ArrowheadWidthType.Short)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            width = 4;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            width = 4;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            width = 8;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            width = 4;
                            break;
                        case ArrowheadStyleType.ArrowStealth:
                            width = 4;
                            break;
                    }
                }
                else if (headWidth == ArrowheadWidthType.Medium)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            width = 4;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            width = 4;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            width = 8;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            width = 4;
                            break;
                        case ArrowheadStyleType.ArrowStealth:
                            width = 4;
                            break;
                    }
                }
                else
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            height = 8;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowStealth:
                            height = 4;
                            break;
                    }
                }


                // Heights grow with length. Narrow gives 4, or 8 for ArrowOpen. Medium gives 6 for
                // Arrow, 10 for ArrowOpen and 4 for the rest. Any other length gives 6, or 10 for
                // ArrowOpen.
                if (headLength == ArrowheadLengthType.Narrow)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            height = 8;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowStealth:
                            height = 4;
                            break;
                    }
                }
                else if (headLength == ArrowheadLengthType.Medium)
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 6;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            height = 10;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            height = 4;
                            break;
                        case ArrowheadStyleType.ArrowStealth:
                            height = 4;
                            break;
                    }
                }
                else
                {
                    switch (headStyle)
                    {
                        case ArrowheadStyleType.Arrow:
                            height = 6;
                            break;
                        case ArrowheadStyleType.ArrowDiamond:
                            height = 6;
                            break;
                        case ArrowheadStyleType.ArrowOpen:
                            height = 10;
                            break;
                        case ArrowheadStyleType.ArrowOval:
                            height = 6;
                            break;
                        case ArrowheadStyleType.ArrowStealth:
                            height = 6;
                            break;
                    }
                }
            }
            else
            {
                // Heavier lines: Short and Medium widths give 3 and any other width gives 5,
                // whatever the style and however heavy the line is.
                if (headWidth == ArrowheadWidthType.Short)
                {
                    width = 3;
                }
                else if (headWidth == ArrowheadWidthType.Medium)
                {
                    width = 3;
                }
                else
                {
                    width = 5;
                }


                // Narrow and Medium lengths give 3; any other length gives 5.
                if (headLength == ArrowheadLengthType.Narrow)
                {
                    height = 3;
                }
                else if (headLength == ArrowheadLengthType.Medium)
                {
                    height = 3;
                }
                else
                {
                    height = 5;
                }

            }
        }


        /// <summary>
        /// Draws the graph.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // The connector is drawn only when its line is visible. Its size comes from
            // OriginalRect, while its position is the _x and _y given to the constructor.
            if (this._shape.Line.IsNoLine == false)
            {
                this.DrawRoundedGraph(_graphics, _x, _y, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
            }
        }
    }
}
