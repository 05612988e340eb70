/*
 * Renders drawing shapes as GDI+ paths: a scroll built from five separate parts, and stars with 4,
 * 5, 8, 16, 24 and 32 points. Every class derives from BaseShape and gets the graphics target,
 * position and source ShapeShape2003 through its constructor. The scroll overrides DrawShapeGraph
 * to build, fill and outline its parts, then calls DrawText. The stars override
 * GenerateRoundedGraph to turn a rectangle into one outline path, with the inner point depth taken
 * from the first adjust value or from a fixed constant. The 24-point and 8-point stars keep that
 * depth in a field, and their DrawText overrides read it to shrink the text area, so those
 * overrides use whatever the last GenerateRoundedGraph call left there.
 */
using System;
using System.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Shapes.Excel12;
using Aspose.Cells.Drawing;
using Aspose.Cells.Graphics;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draws the scroll without one single outline path. DrawShapeGraph asks GetPath for five
    /// separate parts of the shape's bounds, fills them and outlines them, and then draws the text
    /// on top.
    /// </summary>
    internal class ShapeHorizontalScrollShape2003 : BaseShape
    {
        /// <summary>
        /// Passes the graphics target, position and source shape to BaseShape. The methods below
        /// read _shape and _graphics from there.
        /// </summary>
        internal ShapeHorizontalScrollShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// 画图形
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // The bounds come straight from _shape. GetPath reads _shape.Width and _shape.Height
            // again for its curl size, so both agree on the same box.
            float X = _shape.X;
            float Y = _shape.Y;
            float Width = _shape.Width;
            float Height = _shape.Height;
            RectangleF rect = new RectangleF(X, Y, Width, Height);

            // One pen is built from the line format and reused for the outline of all five parts.
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
            //填充颜色

            System.Drawing.Drawing2D.GraphicsPath path0 = GetPath(X, Y, Width, Height, 0);//底部
            // Each part gets its own brush, built against that part's own path.
            System.Drawing.Brush Brush0 = UtilShape2003.GetFillBrush(_shape.Fill, path0);


            System.Drawing.Drawing2D.GraphicsPath path1 = GetPath(X, Y, Width, Height, 1);//上
            System.Drawing.Brush Brush1 = UtilShape2003.GetFillBrush(_shape.Fill, path1);

            System.Drawing.Drawing2D.GraphicsPath path2 = GetPath(X, Y, Width, Height, 2);//上阴影
            // The two shading parts, 2 and 4, get their brush with the extra arguments 0.8 and 0.
            // The parts 0, 1 and 3 use the plain overload.
            System.Drawing.Brush Brush2 = UtilShape2003.GetFillBrush(_shape.Fill, path2, 0.8f, 0F);

            System.Drawing.Drawing2D.GraphicsPath path3 = GetPath(X, Y, Width, Height, 3);//下
            System.Drawing.Brush Brush3 = UtilShape2003.GetFillBrush(_shape.Fill, path3);

            System.Drawing.Drawing2D.GraphicsPath path4 = GetPath(X, Y, Width, Height, 4);//下阴影
            System.Drawing.Brush Brush4 = UtilShape2003.GetFillBrush(_shape.Fill, path4, 0.8F, 0F);
            // Filling and outlining are decided separately. A shape with no fill still gets its
            // outlines, and a shape with no line still gets filled. The paths and brushes above
            // are built in either case.
            if (!_shape.Fill.IsNoFill)
            {
                // Order matters because each fill paints over the ones before it. The sheet goes
                // first, then the curl and the roll, and the two shading parts go last so they sit
                // on top of the parts they overlap.
                _graphics.FillPath(Brush0, path0);
                _graphics.FillPath(Brush1, path1);
                _graphics.FillPath(Brush3, path3);
                _graphics.FillPath(Brush2, path2);
                _graphics.FillPath(Brush4, path4);
            }
            if (!_shape.Line.IsNoLine)
            {
                // Outlines are stroked only after every fill is done, so no later fill covers a
                // stroke.
                _graphics.DrawPath(pen, path0);
                _graphics.DrawPath(pen, path1);
                _graphics.DrawPath(pen, path2);
                _graphics.DrawPath(pen, path3);
                _graphics.DrawPath(pen, path4);
            }
            //添加文字
            DrawText();


        }


        /// <summary>
        /// Builds one part of the scroll, chosen by sign: 0 is the main sheet, 1 and 2 are the
        /// small curl and its inner turn, 3 is the tall roll, and 4 is the turn where the sheet
        /// meets that roll. Any sign other than 0 to 3 takes the final else branch, just like 4.
        /// The layout comes from _shape.LineDrawType. A value outside 1 to 4 returns an empty path.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetPath(float startX, float startY, float width, float height, int sign)
        {
            System.Drawing.Drawing2D.GraphicsPath roundPath = new System.Drawing.Drawing2D.GraphicsPath();
            float roundWidth = 0F;
            // The curl size rd scales with the shorter side of the shape: the first adjust value
            // times min(Width, Height), divided by Proportion. For example, with a shorter side of
            // 100 and an adjust value of one tenth of Proportion, rd = 10. With no adjust values,
            // the same formula runs with the constant 2588.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // The cast to AgdShape throws InvalidCastException if the first adjust value has
                // another type. Convert.ToSingle then turns its Value into a float.
                roundWidth = Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) *
                       (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
            }
            else
            {
                roundWidth = 2588F * (_shape.Width > _shape.Height ? _shape.Height : _shape.Width) / Proportion;
            }
            float rd = roundWidth;

            // The cases 1 to 4 are the same scroll mirrored. Case 1 puts the small curl at the top
            // right and the tall roll down the left side. Case 2 flips it top to bottom, case 4
            // flips it left to right, and case 3 does both. Every coordinate is an rd multiple
            // away from an edge, so the shape keeps its look at any size.
            switch (_shape.LineDrawType)
            {
                case 1:
                    // For case 1, the sheet starts with the arc in the top-right rd box, running
                    // from its right point down to (X+W-rd/2, Y+rd). The top edge then runs left
                    // along Y+rd, and the roll's arc bulges out to X. A small half-circle marks
                    // the roll's inner turn, the bottom edge runs along Y+H-rd, and the right edge
                    // climbs back to Y+rd/2. GDI+ joins each segment to the one before it, so this
                    // forms one connected outline.
                    if (sign == 0)
                    {
                        // GDI+ measures arc angles clockwise from the positive x axis with y
                        // pointing down. A negative sweep therefore runs counterclockwise on
                        // screen.
                        roundPath.AddArc(startX + width - rd,
                                         startY, rd, rd, 0F, 90F);
                        roundPath.AddLine(startX + width - rd / 2F,
                                          startY + rd, startX + rd / 2F,
                                          startY + rd);
                        roundPath.AddArc(startX, startY + rd, rd, rd,
                                         270F, -180F);
                        roundPath.AddLine(startX + rd / 2F,
                                         startY + 2 * rd, startX + rd / 2F,
                                         startY + 1.5F * rd);
                        // This small arc runs from (X+rd/2, Y+1.5rd) over the top to (X+rd,
                        // Y+1.5rd). The next line then starts at X+rd, so the sheet's left edge
                        // lies one rd in from the shape's left side.
                        roundPath.AddArc(startX + 0.5f * rd,
                                         startY + 1.25F * rd, rd / 2F, rd / 2F,
                                         180F, 180F);
                        roundPath.AddLine(startX + rd,
                                          startY + height - rd, startX + width -
                                          rd / 2F,
                                          startY + height - rd);
                        roundPath.AddArc(startX + width - rd,
                                         startY + height - 2 * rd, rd, rd, 90F,
                                         -90F);

                        roundPath.AddLine(startX + width,
                                          startY + height - 1.5F * rd,
                                          startX + width,
                                          startY + rd / 2F);
                    }
                    else if (sign == 1)
                    {
                        // Part 1 starts with the half-circle in the rd/2 box at the curl's top. It
                        // runs from that box's left point through its bottom to its right point.
                        roundPath.AddArc(startX + width - rd, startY + 0.25F * rd, rd / 2F, rd / 2F, 180F, -180F);
                        // A new figure starts here, so the three lines below are not joined to the
                        // arc's end. They trace three sides of the rd/2 by rd/2 square between
                        // Y+rd/2 and Y+rd. The fill still treats both figures as one path.
                        roundPath.StartFigure();
                        roundPath.AddLine(startX + width - rd / 2F, startY + rd / 2F, startX + width - rd / 2F, startY + rd);
                        roundPath.AddLine(startX + width - rd / 2F, startY + rd, startX + width - rd, startY + rd);
                        roundPath.AddLine(startX + width - rd, startY + rd, startX + width - rd, startY + rd / 2F);
                    }
                    else if (sign == 2)
                    {
                        // Part 2 takes the other half of the same small circle. It then adds a
                        // 270° sweep of the full rd circle, from its left point over the top and
                        // right side to its bottom point (X+W-rd/2, Y+rd). The separate line
                        // afterwards closes the right side of the inner turn.
                        roundPath.AddArc(startX + width - rd, startY + 0.25F * rd, rd / 2F, rd / 2F, 0F, 180F);
                        roundPath.AddArc(startX + width - rd, startY, rd, rd, 180F, 270F);
                        roundPath.StartFigure();
                        roundPath.AddLine(startX + width - rd / 2F, startY + rd, startX + width - rd / 2F, startY + rd / 2F);
                    }
                    else if (sign == 3)
                    {
                        // Part 3 is the tall roll. Its inner edge runs down at X+rd, a half-circle
                        // forms its lower end, and its outer edge climbs back up at X.
                        roundPath.AddLine(startX + rd, startY + 1.5F * rd, startX + rd, startY + height - rd / 2F);
                        roundPath.AddArc(startX, startY + height - rd, rd, rd, 0F, 180F);
                        roundPath.AddLine(startX, startY + height - rd / 2F, startX, startY + 1.5F * rd);
                        // The lower half of the rd circle at Y+rd is a figure of its own. It draws
                        // the curve where the roll's top wraps round, without a line joining it to
                        // the roll's edge.
                        roundPath.StartFigure();
                        roundPath.AddArc(startX, startY + rd, rd, rd, 180F, -180F);
                    }
                    else
                    {
                        // Part 4 (and any sign not listed) joins the roll's small inner
                        // half-circle to a quarter of the rd circle below it.
                        roundPath.AddArc(startX + 0.5f * rd,
                                        startY + 1.25F * rd, rd / 2F, rd / 2F,
                                        180F, 180F);
                        roundPath.AddArc(startX, startY + rd, rd, rd, 0F,
                                         90F);
                        // CloseFigure adds the straight edge from the quarter arc's end at
                        // (X+rd/2, Y+2rd) back to the start at (X+rd/2, Y+1.5rd). This gives the
                        // fill a closed area.
                        roundPath.CloseFigure();

                    }
                    break;
                // Case 2 repeats case 1 mirrored top to bottom. Each Y+k becomes Y+H-k and the arc
                // sweeps change sign. The curl now sits at the bottom right, and the roll's
                // rounded end is at the top.
                case 2:
                    if (sign == 0)
                    {
                        roundPath.AddArc(startX + width - rd,
                                         startY + height - rd, rd, rd, 0F,
                                         -90F);
                        roundPath.AddLine(startX + width - rd / 2F,
                                          startY + height - rd, startX + rd / 2F,
                                          startY + height - rd);
                        roundPath.AddArc(startX, startY + height - 2 * rd,
                                         rd, rd, 90F, 180F);
                        roundPath.AddLine(startX + rd / 2F,
                                      startY + height - 2 * rd, startX + rd / 2F,
                                      startY + height - 1.5F * rd);
                        roundPath.AddArc(startX + 0.5f * rd,
                                        startY + height - 1.75F * rd, rd / 2F,
                                        rd / 2F, 180F, -180F);
                        roundPath.AddLine(startX + rd, startY + rd,
                                          startX + width - rd / 2F,
                                          startY + rd);
                        roundPath.AddArc(startX + width - rd, startY + rd,
                                         rd, rd, 270F, 90F);

                        roundPath.AddLine(startX + width,
                                                                startY + 1.5F * rd,
                                                                startX + width,
                                                                startY + height - rd / 2F);
                    }
                    else if (sign == 1)
                    {

                        roundPath.AddArc(startX + width - rd, startY + height -
                                         0.75F * rd, rd / 2F, rd / 2F, 180F,
                                         180F);
                        roundPath.StartFigure();
                        roundPath.AddLine(startX + width - rd / 2F,
                                          startY + height - rd / 2F,
                                          startX + width - rd / 2F,
                                          startY + height - rd);
                        roundPath.AddLine(startX + width - rd / 2F,
                                         startY + height - rd,
                                         startX + width - rd,
                                         startY + height - rd);
                        roundPath.AddLine(startX + width - rd,
                                          startY + height - rd,
                                          startX + width - rd,
                                          startY + height - rd / 2F);



                    }
                    else if (sign == 2)
                    {

                        roundPath.AddArc(startX + width - rd, startY + height -
                                        0.75F * rd, rd / 2F, rd / 2F, 0F, -180F);
                        roundPath.AddArc(startX + width - rd, startY + height -
                                         rd, rd, rd, 180F, -270F);
                        roundPath.AddLine(startX + width - rd / 2F,
                                          startY + height - rd,
                                          startX + width - rd / 2F,
                                          startY + height - rd / 2F);

                    }
                    else if (sign == 3)
                    {
                        roundPath.AddLine(startX, startY + height - 1.5F * rd,
                                          startX, startY + rd / 2F);
                        roundPath.AddArc(startX, startY, rd, rd, 180F, 180F);
                        roundPath.AddLine(startX + rd, startY + rd / 2F,
                                          startX + rd,
                                          startY + height - 1.5F * rd);
                        // Like case 1, the crossing half-circle of the roll is kept in its own
                        // figure. Here it sits near the bottom, at Y+H-2rd.
                        roundPath.StartFigure();
                        roundPath.AddArc(startX, startY + height - 2 * rd,
                                         rd, rd, 0F, -180F);
                    }
                    else
                    {
                        roundPath.AddArc(startX + 0.5f * rd,
                                      startY + height - 1.75F * rd, rd / 2F,
                                      rd / 2F, 180F, -180F);
                        roundPath.AddArc(startX, startY + height - 2 * rd, rd,
                                         rd, 0F, -90F);
                        roundPath.CloseFigure();
                    }
                    break;
                // Case 4 mirrors case 1 left to right. The curl's boxes move to X and the tall
                // roll moves to the right edge, between X+W-rd and X+W.
                case 4:
                    if (sign == 0)
                    {
                        roundPath.AddArc(startX, startY, rd, rd, 180F, -90F);
                        roundPath.AddLine(startX + rd / 2F, startY + rd,
                                          startX + width - rd / 2F,
                                          startY + rd);
                        roundPath.AddArc(startX + width - rd, startY + rd,
                                         rd, rd, 270F, 180F);



                        roundPath.AddLine(startX + width - rd / 2F,
                                           startY + 2 * rd,
                                           startX + width - rd / 2F,
                                           startY + 1.5F * rd);
                        roundPath.AddArc(startX + width - rd,
                                          startY + 1.25F * rd,
                                          rd / 2F, rd / 2F,
                                         0F, -180F);
                        roundPath.AddLine(startX + width - rd,
                                          startY + height - rd,
                                         startX + rd / 2F,
                                         startY + height - rd);
                        roundPath.AddArc(startX, startY + height - 2 * rd,
                                         rd, rd, 90F, 90F);

                        roundPath.AddLine(startX, startY + height - 1.5F * rd,
                                          startX, startY + rd / 2F);
                    }
                    else if (sign == 1)
                    {


                        roundPath.AddArc(startX + 0.5f * rd, startY + 0.25F *
                                         rd, rd / 2F,
                                         rd / 2F, 180F, -180F);

                        roundPath.StartFigure();

                        roundPath.AddLine(startX + rd,
                                          startY + rd / 2F,
                                          startX + rd,
                                          startY + rd);

                        roundPath.AddLine(startX + rd,
                                          startY + rd,
                                          startX + rd / 2F,
                                          startY + rd);


                        roundPath.AddLine(startX + rd / 2F,
                                          startY + rd,
                                          startX + rd / 2F,
                                          startY + rd / 2F);


                    }
                    else if (sign == 2)
                    {
                        roundPath.AddArc(startX + rd / 2F, startY + 0.25F * rd,
                                        rd / 2F, rd / 2F,
                                        180F, -180F);
                        roundPath.AddArc(startX, startY, rd, rd, 0F, -270F);

                    }
                    else if (sign == 3)
                    {
                        // The roll on the right side: its outer edge runs down at X+W, then a
                        // half-circle, then its inner edge climbs back up at X+W-rd.
                        roundPath.AddLine(startX + width,
                                                                                  startY + 1.5F * rd,
                                                                                 startX + width,
                                                                                 startY + height - rd / 2F);
                        roundPath.AddArc(startX + width - rd, startY + height -
                                         rd, rd, rd, 0F, 180F);
                        roundPath.AddLine(startX + width - rd,
                                       startY + height - rd / 2F,
                                       startX + width - rd,
                                       startY + 1.5F * rd);
                        roundPath.StartFigure();
                        roundPath.AddArc(startX + width - rd, startY + rd, rd,
                                         rd, 180F, -180F);

                    }
                    else
                    {
                        roundPath.AddArc(startX + width - rd, startY + 1.25F * rd, rd / 2F, rd / 2F, 0F, -180F);
                        roundPath.AddArc(startX + width - rd, startY + rd, rd, rd, 180F, -90F);
                        roundPath.CloseFigure();

                    }
                    break;
                // Case 3 mirrors case 1 both ways. The curl sits at the bottom left and the roll
                // along the right edge. Its place after case 4 has no effect, because each case
                // ends with break.
                case 3:
                    if (sign == 0)
                    {
                        roundPath.AddArc(startX, startY + height - rd, rd, rd, 180F, 90F);
                        roundPath.AddLine(startX + rd / 2F, startY + height - rd, startX + width - rd / 2F, startY + height - rd);
                        roundPath.AddArc(startX + width - rd, startY + height - 2 * rd, rd, rd, 90F, -180F);
                        roundPath.AddLine(startX + width - rd / 2F, startY + height - 2 * rd, startX + width - rd / 2F, startY + height - 1.5F * rd);
                        roundPath.AddArc(startX + width - rd, startY + height - 1.75F * rd, rd / 2F, rd / 2F, 0F, 180F);
                        roundPath.AddLine(startX + width - rd, startY + rd, startX + rd / 2F, startY + rd);
                        roundPath.AddArc(startX, startY + rd, rd, rd, 270F, -90F);
                        roundPath.AddLine(startX, startY + 1.5F * rd, startX, startY + height - rd / 2F);
                    }
                    else if (sign == 1)
                    {
                        roundPath.AddArc(startX + 0.5f * rd, startY + height - 0.75F * rd, rd / 2F, rd / 2F, 180F, 180F);
                        roundPath.StartFigure();
                        roundPath.AddLine(startX + rd, startY + height - rd / 2F, startX + rd, startY + height - rd);
                        roundPath.AddLine(startX + rd, startY + height - rd, startX + rd / 2F, startY + height - rd);
                        roundPath.AddLine(startX + rd / 2F, startY + height - rd, startX + rd / 2F, startY + height - rd / 2F);
                    }
                    else if (sign == 2)
                    {

                        roundPath.AddArc(startX + rd / 2F, startY + height - 0.75F * rd, rd / 2F, rd / 2F, 180F, 180F);
                        roundPath.AddArc(startX, startY + height - rd, rd, rd, 0F, 270F);

                    }
                    else if (sign == 3)
                    {
                        roundPath.AddLine(startX + width, startY + height - 1.5F * rd, startX + width, startY + rd / 2F);
                        roundPath.AddArc(startX + width - rd, startY, rd, rd, 0F, -180F);
                        roundPath.AddLine(startX + width - rd, startY + rd / 2F, startX + width - rd, startY + height - 1.5F * rd);
                        roundPath.StartFigure();
                        roundPath.AddArc(startX + width - rd, startY + height - 2 * rd, rd, rd, 180F, 180F);
                    }
                    else
                    {
                        roundPath.AddArc(startX + width - rd, startY + height - 1.75F * rd, rd / 2F, rd / 2F, 0F, 180F);
                        roundPath.AddArc(startX + width - rd, startY + height - 2 * rd, rd, rd, 180F, 90F);
                        roundPath.CloseFigure();
                    }


                    break;
                // Any other LineDrawType lands here and leaves roundPath empty. The fills and
                // outlines in DrawShapeGraph then have nothing to paint.
                default: break;
            }

            // Each call creates a new GraphicsPath and hands it to the caller.
            return roundPath;
        }

    }

    /// <summary>
    /// Sixteen-point star. Only the outline path is supplied; the drawing is inherited from
    /// BaseShape.
    /// </summary>
    internal class ShapePointStar16Shape2003 : BaseShape
    {
        internal ShapePointStar16Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Places the outer points on the ellipse that fits the rectangle. The inner points lie on
        /// a smaller ellipse with the same aspect ratio, whose size comes from the adjust value.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;



            float sp = 0F;
            // sp = h/2 × (1 − adjust / (Proportion/2)). For example, with h = 100 and an adjust
            // value of a quarter of Proportion, sp = 50 × 0.5 = 25. An adjust value of 0 makes sp
            // = h/2. Without adjust values, the constant 2475 is used in the formula.
            if (_shape.Geometry.AdjustValues.Count > 0)
                sp = h / 2F * (1 - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / (Proportion / 2F));
            else
                sp = h / 2F * (1 - 2475F / (Proportion / 2F));
            // ih = h/2 − sp, and the inner ellipse height is vh = h − 2·ih. Continuing the
            // example, ih = 25 and vh = 50, so the inner points sit halfway to the edge. vw keeps
            // the rectangle's ratio: for w = 200, vw = 100.
            float ih = rectangle.Height / 2F - sp;
            float vh = h - 2 * ih;
            float vw = vh * w / h;

            System.Drawing.Drawing2D.GraphicsPath starPath = new System.Drawing.Drawing2D.GraphicsPath();

            PointF[] _range1 = new PointF[3];

            // Each pass adds two lines: from the outer point at i×22.5°, to the inner point 11.25°
            // further on, to the next outer point. The sin term is negated because screen y grows
            // downward, so the points run counterclockwise from the rightmost one. At i = 15 the
            // end point is at 360°, back on the start.
            for (int i = 0; i < 16; i++)
            {
                // The (int) casts drop the fractional part of every coordinate, so the vertices
                // land on whole units.
                _range1[0] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(i * 22.5)) * (w / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(i * 22.5)) * (h / 2)));
                _range1[2] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 22.5)) * (w / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 22.5)) * (h / 2)));

                // The inner point uses the reduced radii vw/2 and vh/2, which is what sets how
                // deep the notches are.
                _range1[1] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(11.25
                                                                  + i * 22.5)) * (vw / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(11.25
                                                                   + i * 22.5)) * (vh / 2)));

                // Consecutive AddLine calls share end points, so the 32 lines form one connected
                // figure.
                starPath.AddLine(_range1[0], _range1[1]);
                starPath.AddLine(_range1[1], _range1[2]);
            }



            return starPath;
        }
    }

    /// <summary>
    /// Twenty-four-point star. Besides the outline, it also places the text inside the star's inner
    /// area.
    /// </summary>
    internal class ShapePointStar24Shape2003 : BaseShape
    {
        /// <summary>
        /// Written by GenerateRoundedGraph and read by DrawText. It stays 0 until
        /// GenerateRoundedGraph has run once.
        /// </summary>
        float sp = 0F;

        internal ShapePointStar24Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            // This is the same depth formula as the 16-point star, with 2475 as the fallback
            // value. Here the result goes into the field, so DrawText can read it later.
            if (_shape.Geometry.AdjustValues.Count > 0)
                sp = h / 2F * (1 - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) /
                             (Proportion / 2F));
            else
                sp = h / 2F * (1 - 2475F / (Proportion / 2F));
            float ih = rectangle.Height / 2F - sp;
            float vh = h - 2 * ih;
            float vw = vh * w / h;

            System.Drawing.Drawing2D.GraphicsPath starPath = new System.Drawing.Drawing2D.GraphicsPath();

            PointF[] _range1 = new PointF[3];

            // There are 24 outer points, 15° apart, with each inner point at +7.5°. The outline
            // starts at the rightmost point and returns to it after the last pass.
            for (int i = 0; i < 24; i++)
            {

                _range1[0] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(i * 15)) *
                                        (w / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(i * 15)) *
                                              (h / 2)));
                _range1[2] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 15))
                                              * (w / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 15))
                                              * (h / 2)));

                _range1[1] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(7.5
                                                                  + i * 15)) * (vw / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(7.5
                                                                   + i * 15)) * (vh / 2)));

                starPath.AddLine(_range1[0], _range1[1]);
                starPath.AddLine(_range1[1], _range1[2]);
            }



            return starPath;
        }

        /// <summary>
        /// Places the text in the star's body. The original box is inset by sp/2 on each side, then
        /// by the line weight, the alignment offset and the margins, before UtilShape2003.DrawText
        /// renders it.
        /// </summary>
        internal override void DrawText()
        {
            //附位置
            _graphics.RestoreRootTransorm();

            // RectangleF is a struct, so textRect is a copy. The changes below do not touch the
            // shape's own rectangle.
            RectangleF textRect = _shape.OriginalRect;

            // Width and height lose sp here, and X and Y gain sp/2 further down. Together this
            // leaves an sp/2 inset on every side. For example, with a 200 by 100 box and sp = 25,
            // the result is a 175 by 75 box that starts 12.5 in from the left and the top.
            textRect.Width = textRect.Width - sp;
            textRect.Height = textRect.Height - sp;
            //去掉边线
            if (!_shape.Line.IsNoLine)
            {
                // A negative Inflate shrinks each side by half the line weight. A weight of 2
                // takes 1 off each side, so 2 off both the width and the height, which keeps the
                // text clear of the stroke.
                textRect.Inflate(-(_shape.Line.Weight) / 2F, -(_shape.Line.Weight) / 2F);
            }

            float offWidth = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);//计算正文偏移值
            // Left and Top share the left-side offset; Bottom and Right share the right-side one.
            // Any other alignment gets no offset. The offset applies only when the margin
            // truncates to 0, so a margin of 0.5 still counts as zero.
            switch (_shape.TextHorizontalAlignment)
            {
                //调正偏移值
                case TextAlignmentType.Left:
                case TextAlignmentType.Top:
                    if ((int)_shape.TextFrame.LeftMargin == 0)
                        textRect.X += offWidth;
                    break;
                case TextAlignmentType.Bottom:
                case TextAlignmentType.Right:
                    if ((int)_shape.TextFrame.RightMargin == 0)
                        textRect.Width -= offWidth;
                    break;


            }

            // The left and top margins are added on top of the sp/2 inset and any offset from
            // above.
            textRect.X += (float)_shape.TextFrame.LeftMargin + (sp / 2);
            textRect.Y += (float)_shape.TextFrame.TopMargin + (sp / 2);
            int fontHight = _shape.Font.Height;
            // The box is kept at least one font height tall and grows evenly around its old
            // centre. For example, with a height of 10 and a font height of 16, b = 3, so Y moves
            // up by 3 and the height becomes 16.
            if (textRect.Height < fontHight)
            {
                float b = (fontHight - textRect.Height) / 2;
                textRect = new RectangleF(textRect.X, textRect.Y - b, textRect.Width, fontHight);
            }

            // A text that is exactly "\n" draws nothing. Any other text, including an empty
            // string, goes to UtilShape2003.DrawText.
            if (_shape.Text.Equals("\n"))
            {
            }
            else
                UtilShape2003.DrawText(_graphics, _shape, textRect, _shape.Text, _shape.TextOrientation, _shape.Font,
                                      _shape.FontColor,
                                      _shape.TextHorizontalAlignment,
                                      _shape.TextVerticalAlignment);

        }
    }

    /// <summary>
    /// Thirty-two-point star, built the same way as the 16-point one with a finer angle step.
    /// </summary>
    internal class ShapePointStar32Shape2003 : BaseShape
    {
        internal ShapePointStar32Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;


            float sp = 0F;
            // This is the same depth formula and fallback value as the 16-point star. sp stays
            // local here, because this class keeps the inherited DrawText.
            if (_shape.Geometry.AdjustValues.Count > 0)
                sp = h / 2F * (1 - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / (Proportion / 2F));
            else
                sp = h / 2F * (1 - 2475F / (Proportion / 2F));
            float ih = rectangle.Height / 2F - sp;
            float vh = h - 2 * ih;
            float vw = vh * w / h;

            System.Drawing.Drawing2D.GraphicsPath starPath = new System.Drawing.Drawing2D.GraphicsPath();

            PointF[] _range1 = new PointF[3];

            // There are 32 outer points, 11.25° apart, with the inner points at +5.625°. The 32nd
            // pass ends at 360°, back on the first point.
            for (int i = 0; i < 32; i++)
            {
                _range1[0] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(i * 11.25)) * (w / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(i * 11.25)) * (h / 2)));
                _range1[2] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 11.25)) * (w / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 11.25)) * (h / 2)));

                _range1[1] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(5.625 + i * 11.25)) * (vw / 2)),
                                        (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(5.625 + i * 11.25)) * (vh / 2)));

                starPath.AddLine(_range1[0], _range1[1]);
                starPath.AddLine(_range1[1], _range1[2]);
            }


            return starPath;
        }
    }

    /// <summary>
    /// Four-point star, made of four points on the rectangle's ellipse with deep notches between
    /// them.
    /// </summary>
    internal class ShapePointStar4Shape2003 : BaseShape
    {
        internal ShapePointStar4Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;


            float sp = 0F;
            // This is the same formula as the other stars, with 8111 used when no adjust value
            // exists.
            if (_shape.Geometry.AdjustValues.Count > 0)
                sp = h / 2F * (1 - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / (Proportion / 2F));
            else
                sp = h / 2F * (1 - 8111F / (Proportion / 2F));

            float a = rectangle.Height / 2F - sp;
            float ah = h - 2 * a;
            float aw = ah * w / h;

            System.Drawing.Drawing2D.GraphicsPath starPath = new System.Drawing.Drawing2D.GraphicsPath();

            PointF[] _range1 = new PointF[3];

            // Outer points sit at 0°, 90°, 180° and 270°, and the inner points at 45° between
            // them. Unlike the other stars, the coordinates are cast to float, not int, so they
            // keep their fractions.
            for (int i = 0; i < 4; i++)
            {
                _range1[0] = new PointF((float)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(i * 90)) * (w / 2)),
                                        (float)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(i * 90)) * (h / 2)));

                _range1[1] = new PointF((float)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(45 + i * 90)) * (aw / 2)),
                                        (float)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(45 + i * 90)) * (ah / 2)));


                _range1[2] = new PointF((float)(x + w / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 90)) * (w / 2)),
                                        (float)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 90)) * (h / 2)));

                starPath.AddLine(_range1[0], _range1[1]);
                starPath.AddLine(_range1[1], _range1[2]);
            }
            return starPath;

        }

    }

    /// <summary>
    /// Five-point star. Its size is stretched so the outer points reach the rectangle's edges, and
    /// its orientation comes from LineDrawType.
    /// </summary>
    internal class ShapePointStar5Shape2003 : BaseShape
    {
        internal ShapePointStar5Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }


        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;


            float sp = 0F;

            // The depth is fixed at 0.4 × h/2; adjust values are not read here. For example, with
            // h = 100, sp = 20.
            sp = h / 2F * (0.4f);
            // h and w are enlarged so the star fills the rectangle. The top point lands on y, and
            // the two bottom points, at 234° and 306°, land on y + rectangle.Height, because h/2 ×
            // (1 + sin 54°) equals the original height. For a 100 by 100 box, h ≈ 110.6 and w ≈
            // 105.1.
            h = (float)(2F * h / (1 + Math.Sin(ShapeMath.ToRadians(54))));
            w = (float)(w / Math.Cos(ShapeMath.ToRadians(18)));

            // The inner height uses the original rectangle height plus a fixed 6. Continuing the
            // 100 by 100 example, ih = 50 − 20 + 6 = 36, so vh ≈ 110.6 − 72 = 38.6 and vw ≈ 36.7.
            float ih = rectangle.Height / 2F - sp + 6;

            float vh = h - 2 * ih;
            float vw = vh * w / h;

            // This moves the centre back by w(1 − cos 18°)/2, about 2.6 in the example. That puts
            // the centre at the original x + 50, so the side points at 18° and 162° touch the
            // rectangle's left and right edges.
            x = (float)(x - w * (1 - Math.Cos(ShapeMath.ToRadians(18))) / 2);
            System.Drawing.Drawing2D.GraphicsPath starPath = new System.Drawing.Drawing2D.GraphicsPath();

            PointF[] _range1 = new PointF[3];

            // Types 1 and 4 draw the star point-up. Types 2 and 3 mirror every y value top to
            // bottom within the rectangle height. Any other type returns an empty path.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    // The outer points start at 18° and are 72° apart, so i = 1 gives the top
                    // point at 90°. The inner points lie halfway between, at 54° + i×72°.
                    for (int i = 0; i < 5; i++)
                    {
                        _range1[0] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(18 + i * 72)) * (w / 2)),
                                                (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(18 + i * 72)) * (h / 2)));

                        _range1[1] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(54 + i * 72)) * (vw / 2)),
                                     (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(54 + i * 72)) * (vh / 2)));

                        _range1[2] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(18 + (i + 1) * 72)) * (w / 2)),
                                                (int)(y + h / 2 + -Math.Sin(ShapeMath.ToRadians(18 + (i + 1) * 72)) * (h / 2)));

                        starPath.AddLine(_range1[0], _range1[1]);
                        starPath.AddLine(_range1[1], _range1[2]);
                    }

                    break;
                case 2:
                case 3:
                    for (int i = 0; i < 5; i++)
                    {
                        // Each y offset is measured from y + rectangle.Height, not from y. This
                        // mirrors the star, so the single point lands at the bottom edge and the
                        // two feet at the top.
                        _range1[0] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(18 + i * 72)) * (w / 2)),
                                        (int)(y + rectangle.Height - (h / 2 + -Math.Sin(ShapeMath.ToRadians(18 + i * 72)) * (h / 2))));

                        _range1[1] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(54 + i * 72)) * (vw / 2)),
                                        (int)(y + rectangle.Height - (h / 2 + -Math.Sin(ShapeMath.ToRadians(54 + i * 72)) * (vh / 2))));


                        _range1[2] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(18 + (i + 1) * 72)) * (w / 2)),
                                        (int)(y + rectangle.Height - (h / 2 + -Math.Sin(ShapeMath.ToRadians(18 + (i + 1) * 72)) * (h / 2))));


                        starPath.AddLine(_range1[0], _range1[1]);
                        starPath.AddLine(_range1[1], _range1[2]);
                    }
                    break;
            }

            return starPath;
        }

    }

    /// <summary>
    /// Eight-point star. Like the 24-point star, it keeps sp in a field so its DrawText can fit the
    /// text inside.
    /// </summary>
    internal class ShapePointStar8Shape2003 : BaseShape
    {
        /// <summary>
        /// Set by GenerateRoundedGraph, read by DrawText, and 0 until the first
        /// GenerateRoundedGraph call.
        /// </summary>
        float sp = 0F;

        internal ShapePointStar8Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;


            // The same depth formula, with 2846 as the fallback value. For example, with h = 100
            // and an adjust value of a quarter of Proportion, sp = 25 and the inner ellipse is
            // half the outer one's size.
            if (_shape.Geometry.AdjustValues.Count > 0)
                sp = h / 2F * (1 - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / (Proportion / 2F));
            else
                sp = h / 2F * (1 - 2846F / (Proportion / 2F));

            float a = rectangle.Height / 2F - sp;
            float ah = h - 2 * a;
            float aw = ah * w / h;

            System.Drawing.Drawing2D.GraphicsPath starPath = new System.Drawing.Drawing2D.GraphicsPath();

            PointF[] _range1 = new PointF[3];

            // There are eight outer points, 45° apart, with the inner points at +22.5°. This
            // writes "− sin" directly, where the other stars write "+ −sin"; the result is the
            // same.
            for (int i = 0; i < 8; i++)
            {
                _range1[0] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(i * 45)) * (w / 2)),
                                        (int)(y + h / 2 - Math.Sin(ShapeMath.ToRadians(i * 45)) * (h / 2)));
                _range1[2] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 45)) * (w / 2)),
                                        (int)(y + h / 2 - Math.Sin(ShapeMath.ToRadians((i + 1) * 45)) * (h / 2)));

                _range1[1] = new PointF((int)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(22.5 + i * 45)) * (aw / 2)),
                                        (int)(y + h / 2 - Math.Sin(ShapeMath.ToRadians(22.5 + i * 45)) * (ah / 2)));

                starPath.AddLine(_range1[0], _range1[1]);
                starPath.AddLine(_range1[1], _range1[2]);
            }

            return starPath;
        }

        /// <summary>
        /// Works the same way as the 24-point star's DrawText, using this class's own sp. For
        /// example, with sp = 25 on a 200 by 100 box, the text box becomes 175 by 75 and is inset
        /// by 12.5 on each side.
        /// </summary>
        internal override void DrawText()
        {
            //附位置
            _graphics.RestoreRootTransorm();

            RectangleF textRect = _shape.OriginalRect;

            // These subtractions, together with the sp/2 shift further down, keep an even sp/2
            // inset inside the star's points.
            textRect.Width = textRect.Width - sp;
            textRect.Height = textRect.Height - sp;
            //去掉边线
            if (!_shape.Line.IsNoLine)
            {
                textRect.Inflate(-(_shape.Line.Weight) / 2F, -(_shape.Line.Weight) / 2F);
            }

            float offWidth = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);//计算正文偏移值
            switch (_shape.TextHorizontalAlignment)
            {
                //调正偏移值
                case TextAlignmentType.Left:
                case TextAlignmentType.Top:
                    if ((int)_shape.TextFrame.LeftMargin == 0)
                        textRect.X += offWidth;
                    break;
                case TextAlignmentType.Bottom:
                case TextAlignmentType.Right:
                    if ((int)_shape.TextFrame.RightMargin == 0)
                        textRect.Width -= offWidth;
                    break;


            }

            textRect.X += (float)_shape.TextFrame.LeftMargin + (sp / 2);
            textRect.Y += (float)_shape.TextFrame.TopMargin + (sp / 2);
            int fontHight = _shape.Font.Height;
            // Grows a box that is too short to one font height, keeping its centre where it was.
            if (textRect.Height < fontHight)
            {
                float b = (fontHight - textRect.Height) / 2;
                textRect = new RectangleF(textRect.X, textRect.Y - b, textRect.Width, fontHight);
            }

            // A text that is exactly "\n" skips drawing.
            if (_shape.Text.Equals("\n"))
            {
            }
            else
                UtilShape2003.DrawText(_graphics, _shape, textRect, _shape.Text, _shape.TextOrientation, _shape.Font,
                                      _shape.FontColor,
                                      _shape.TextHorizontalAlignment,
                                      _shape.TextVerticalAlignment);

        }
    }
}
