/*
 * Draws a cube as a front rectangle plus two slanted faces. The depth `sp` comes from the first
 * adjust value, or from 24% of the height when there is none, and LineDrawType 1 to 4 picks which
 * corner the depth runs toward. DrawShapeGraph saves the graphics state and fills the three faces
 * as separate paths. It then rebuilds the same seven corner points to stroke every face edge as
 * one path, and calls DrawText before restoring the state. DrawText reads the `sp` field that
 * DrawShapeGraph wrote to place the text in the front face. If DrawText ran first, it would see 0
 * or the previous draw's depth.
 */
using System;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ShapeCubeShape2003。
    /// </summary>
    internal class ShapeCubeShape2003 : BaseShape
    {
        /// <summary>
        /// Depth of the slanted faces, in the units of OriginalRect. It is written only by
        /// DrawShapeGraph and read by DrawText, so it carries state from one call to the other.
        /// </summary>
        private float sp = 0;

        /// <summary>
        /// 创建单立方图
        /// </summary>
        internal ShapeCubeShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// 绘画形状图
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // Corners are built from _offsetX/_offsetY plus the OriginalRect size, so the faces
            // are placed at the offset rather than at OriginalRect's own X and Y.
            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            // Paired with the Restore at the end of this method, which runs after DrawText, so the
            // anti-aliasing set next is undone there.
            GraphicsState gss = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            // The pen is fetched up front, although only the outline section uses it.
            GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
            // Seven points cover the seven vertices visible on a cube seen from one corner. Each
            // LineDrawType case fills this shared array with its own layout, and the outline
            // section refills it the same way.
            PointF[] points = new PointF[7];
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // The adjust value is taken as a fraction of BaseShape.Proportion and applied to
                // the height only, so width never affects the depth. Example: a value of half of
                // Proportion on a 100-high shape gives sp 50.
                sp = rect.Height * Convert.ToSingle(((AgdShape)(_shape.Geometry.AdjustValues[0])).Value) / BaseShape.Proportion;
            }
            else
            {
                // Default depth: a 100-high shape gets sp 24.
                sp = rect.Height * 0.24f;
            }

            // No-fill shapes skip this whole block. The outline section recomputes its own points,
            // so it does not rely on anything set here.
            if (!_shape.Fill.IsNoFill)
            {
                // A zero depth leaves no side faces, so only the rectangle is filled.
                if (sp == 0)
                {
                    GraphicsPath path0 = new GraphicsPath();
                    path0.AddRectangle(rect);
                    Brush b0 = UtilShape2003.GetFillBrush(_shape.Fill, path0);
                    _graphics.FillPath(b0, path0);
                }
                else
                {
                    // Case 1 puts the depth up and right, 2 down and right, 3 down and left, 4 up
                    // and left. In every case the front rectangle gets the plain fill brush, the
                    // top or bottom face gets GetFillBrush(..., 1f, 20), and the left or right
                    // face gets GetFillBrush(..., 0.8f, 0), so the three faces differ by brush.
                    // Any other value fills nothing.
                    switch (_shape.LineDrawType)
                    {
                        case 1:
                            // Example with offset (0,0), width 100, height 100 and sp 24: the
                            // points are (0,24), (24,0), (100,0), (76,24), (100,76), (76,100),
                            // (0,100). The front face is the square from (0,24) to (76,100).
                            points[0] = new PointF(_offsetX, sp + _offsetY);
                            points[1] = new PointF(sp + _offsetX, _offsetY);
                            points[2] = new PointF(rect.Width + _offsetX, _offsetY);
                            points[3] = new PointF(rect.Width - sp + _offsetX, sp + _offsetY);
                            points[4] = new PointF(rect.Width + _offsetX, rect.Height - sp + _offsetY);
                            points[5] = new PointF(rect.Width - sp + _offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(_offsetX, rect.Height + _offsetY);

                            // Top face: the parallelogram between the back top edge p1–p2 and the
                            // front top edge p0–p3.
                            GraphicsPath path1 = new GraphicsPath();
                            path1.AddLine(points[0], points[1]);
                            path1.AddLine(points[1], points[2]);
                            path1.AddLine(points[2], points[3]);
                            path1.AddLine(points[3], points[0]);
                            path1.CloseFigure();
                            Brush b1 = UtilShape2003.GetFillBrush(_shape.Fill, path1, 1f, 20);
                            _graphics.FillPath(b1, path1);

                            // Front face: the rectangle left after sp is cut from the top and from
                            // the right.
                            GraphicsPath path2 = new GraphicsPath();
                            path2.AddLine(points[0], points[3]);
                            path2.AddLine(points[3], points[5]);
                            path2.AddLine(points[5], points[6]);
                            path2.AddLine(points[6], points[0]);
                            path2.CloseFigure();
                            Brush b2 = UtilShape2003.GetFillBrush(_shape.Fill, path2);
                            _graphics.FillPath(b2, path2);

                            // Right face: between the front right edge p3–p5 and the back right
                            // edge p2–p4.
                            GraphicsPath path3 = new GraphicsPath();
                            path3.AddLine(points[3], points[2]);
                            path3.AddLine(points[2], points[4]);
                            path3.AddLine(points[4], points[5]);
                            path3.AddLine(points[5], points[3]);
                            path3.CloseFigure();
                            Brush b3 = UtilShape2003.GetFillBrush(_shape.Fill, path3, 0.8f, 0);
                            _graphics.FillPath(b3, path3);

                            break;
                        case 2:
                            // Depth runs down and right. The front face spans (0,0) to (W−sp,
                            // H−sp) from the offset; p4 and p5 lie on the far right edge and p6 on
                            // the bottom edge.
                            points[0] = new PointF(_offsetX, rect.Height - sp + _offsetY);
                            points[1] = new PointF(_offsetX, _offsetY);
                            points[2] = new PointF(rect.Width - sp + _offsetX, _offsetY);
                            points[3] = new PointF(rect.Width - sp + _offsetX, rect.Height - sp + _offsetY);
                            points[4] = new PointF(rect.Width + _offsetX, sp + _offsetY);
                            points[5] = new PointF(rect.Width + _offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(sp + _offsetX, rect.Height + _offsetY);

                            // Front face p0–p1–p2–p3, filled first with the plain brush.
                            GraphicsPath path4 = new GraphicsPath();
                            path4.AddLine(points[0], points[1]);
                            path4.AddLine(points[1], points[2]);
                            path4.AddLine(points[2], points[3]);
                            path4.AddLine(points[3], points[0]);
                            path4.CloseFigure();
                            Brush b4 = UtilShape2003.GetFillBrush(_shape.Fill, path4);
                            _graphics.FillPath(b4, path4);

                            // Right face between the front right edge p2–p3 and the far right edge
                            // p4–p5.
                            GraphicsPath path5 = new GraphicsPath();
                            path5.AddLine(points[3], points[2]);
                            path5.AddLine(points[2], points[4]);
                            path5.AddLine(points[4], points[5]);
                            path5.AddLine(points[5], points[3]);
                            path5.CloseFigure();
                            Brush b5 = UtilShape2003.GetFillBrush(_shape.Fill, path5, 0.8f, 0);

                            _graphics.FillPath(b5, path5);


                            // Bottom face between the front bottom edge p0–p3 and the far bottom
                            // edge p6–p5.
                            GraphicsPath path6 = new GraphicsPath();
                            path6.AddLine(points[0], points[3]);
                            path6.AddLine(points[3], points[5]);
                            path6.AddLine(points[5], points[6]);
                            path6.AddLine(points[6], points[0]);
                            path6.CloseFigure();
                            Brush b6 = UtilShape2003.GetFillBrush(_shape.Fill, path6, 1f, 20);
                            _graphics.FillPath(b6, path6);
                            break;
                        case 3:
                            // Depth runs down and left. The front face spans (sp,0) to (W, H−sp);
                            // p0 and p5 lie on the left edge and p6 on the bottom edge.
                            points[0] = new PointF(_offsetX, sp + _offsetY);
                            points[1] = new PointF(sp + _offsetX, _offsetY);
                            points[2] = new PointF(rect.Width + _offsetX, _offsetY);
                            points[3] = new PointF(rect.Width + _offsetX, rect.Height - sp + _offsetY);
                            points[4] = new PointF(sp + _offsetX, rect.Height - sp + _offsetY);
                            points[5] = new PointF(_offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(rect.Width - sp + _offsetX, rect.Height + _offsetY);

                            // Front face p1–p2–p3–p4, with the plain brush.
                            GraphicsPath path7 = new GraphicsPath();
                            path7.AddLine(points[1], points[2]);
                            path7.AddLine(points[2], points[3]);
                            path7.AddLine(points[3], points[4]);
                            path7.AddLine(points[4], points[1]);
                            path7.CloseFigure();
                            Brush b7 = UtilShape2003.GetFillBrush(_shape.Fill, path7);
                            _graphics.FillPath(b7, path7);

                            // Left face between the front left edge p1–p4 and the far left edge
                            // p0–p5.
                            GraphicsPath path8 = new GraphicsPath();
                            path8.AddLine(points[1], points[4]);
                            path8.AddLine(points[4], points[5]);
                            path8.AddLine(points[5], points[0]);
                            path8.AddLine(points[0], points[1]);

                            path8.CloseFigure();
                            Brush b8 = UtilShape2003.GetFillBrush(_shape.Fill, path8, 0.8f, 0);
                            _graphics.FillPath(b8, path8);

                            // Bottom face between the front bottom edge p4–p3 and the far bottom
                            // edge p5–p6.
                            GraphicsPath path9 = new GraphicsPath();
                            path9.AddLine(points[4], points[5]);
                            path9.AddLine(points[5], points[6]);
                            path9.AddLine(points[6], points[3]);
                            path9.AddLine(points[3], points[4]);

                            path9.CloseFigure();
                            Brush b9 = UtilShape2003.GetFillBrush(_shape.Fill, path9, 1f, 20);
                            _graphics.FillPath(b9, path9);
                            break;
                        case 4:
                            // Depth runs up and left. The front face spans (sp,sp) to (W,H); p0,
                            // p1 and p2 lie along the top and p6 on the left edge.
                            points[0] = new PointF(_offsetX, _offsetY);
                            points[1] = new PointF(rect.Width - sp + _offsetX, _offsetY);
                            points[2] = new PointF(rect.Width + _offsetX, sp + _offsetY);
                            points[3] = new PointF(sp + _offsetX, sp + _offsetY);
                            points[4] = new PointF(rect.Width + _offsetX, rect.Height + _offsetY);
                            points[5] = new PointF(sp + _offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(_offsetX, rect.Height - sp + _offsetY);

                            // Top face between the far top edge p0–p1 and the front top edge
                            // p3–p2.
                            GraphicsPath path10 = new GraphicsPath();
                            path10.AddLine(points[0], points[1]);
                            path10.AddLine(points[1], points[2]);
                            path10.AddLine(points[2], points[3]);
                            path10.AddLine(points[3], points[0]);
                            path10.CloseFigure();
                            Brush b10 = UtilShape2003.GetFillBrush(_shape.Fill, path10, 1f, 20);
                            _graphics.FillPath(b10, path10);

                            // Left face between the far left edge p0–p6 and the front left edge
                            // p3–p5.
                            GraphicsPath path11 = new GraphicsPath();
                            path11.AddLine(points[3], points[0]);
                            path11.AddLine(points[0], points[6]);
                            path11.AddLine(points[6], points[5]);
                            path11.AddLine(points[5], points[3]);
                            path11.CloseFigure();
                            Brush b11 = UtilShape2003.GetFillBrush(_shape.Fill, path11, 0.8f, 0);
                            _graphics.FillPath(b11, path11);


                            // Front face p3–p2–p4–p5, filled last with the plain brush.
                            GraphicsPath path12 = new GraphicsPath();
                            path12.AddLine(points[3], points[2]);
                            path12.AddLine(points[2], points[4]);
                            path12.AddLine(points[4], points[5]);
                            path12.AddLine(points[5], points[3]);
                            path12.CloseFigure();
                            Brush b12 = UtilShape2003.GetFillBrush(_shape.Fill, path12);
                            _graphics.FillPath(b12, path12);
                            break;
                    }
                }
            }
            // The outline is stroked after every fill, so the edges lie on top of the face colors.
            if (!_shape.Line.IsNoLine)
            {
                if (sp == 0)
                {
                    // With no depth the outline is the bounding rectangle, and the int casts
                    // truncate it. Example: x 10.7 becomes 10.
                    _graphics.DrawRectangle(pen, (int)x, (int)y, (int)width, (int)height);
                }
                else
                {
                    // Each case recomputes the same points as its fill case, so the outline
                    // matches even when filling was skipped. All three faces are stroked as one
                    // path, so shared edges are drawn twice.
                    switch (_shape.LineDrawType)
                    {
                        case 1:
                            GraphicsPath path13 = new GraphicsPath();
                            points[0] = new PointF(_offsetX, sp + _offsetY);
                            points[1] = new PointF(sp + _offsetX, _offsetY);
                            points[2] = new PointF(rect.Width + _offsetX, _offsetY);
                            points[3] = new PointF(rect.Width - sp + _offsetX, sp + _offsetY);
                            points[4] = new PointF(rect.Width + _offsetX, rect.Height - sp + _offsetY);
                            points[5] = new PointF(rect.Width - sp + _offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(_offsetX, rect.Height + _offsetY);
                            // Within one figure AddLine joins each new segment to the previous end
                            // point. The jump from p0 to p3 before the right face, and the
                            // CloseFigure from p3 back to p0, both fall on the front face's top
                            // edge, so they add no stray lines.
                            path13.AddLine(points[0], points[1]);
                            path13.AddLine(points[1], points[2]);
                            path13.AddLine(points[2], points[3]);
                            path13.AddLine(points[3], points[0]);
                            path13.AddLine(points[0], points[3]);
                            path13.AddLine(points[3], points[5]);
                            path13.AddLine(points[5], points[6]);
                            path13.AddLine(points[6], points[0]);
                            path13.AddLine(points[3], points[2]);
                            path13.AddLine(points[2], points[4]);
                            path13.AddLine(points[4], points[5]);
                            path13.AddLine(points[5], points[3]);
                            path13.CloseFigure();
                            _graphics.DrawPath(pen, path13);
                            break;
                        case 2:
                                GraphicsPath path14 = new GraphicsPath();
                            points[0] = new PointF(_offsetX, rect.Height - sp + _offsetY);
                            points[1] = new PointF(_offsetX, _offsetY);
                            points[2] = new PointF(rect.Width - sp + _offsetX, _offsetY);
                            points[3] = new PointF(rect.Width - sp + _offsetX, rect.Height - sp + _offsetY);
                            points[4] = new PointF(rect.Width + _offsetX, sp + _offsetY);
                            points[5] = new PointF(rect.Width + _offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(sp + _offsetX, rect.Height + _offsetY);
                            // The joins from p0 to p3 before the right face and from p3 to p0
                            // before the bottom face retrace front-face edges. CloseFigure ends
                            // where it started.
                            path14.AddLine(points[0], points[1]);
                            path14.AddLine(points[1], points[2]);
                            path14.AddLine(points[2], points[3]);
                            path14.AddLine(points[3], points[0]);
                            path14.AddLine(points[3], points[2]);
                            path14.AddLine(points[2], points[4]);
                            path14.AddLine(points[4], points[5]);
                            path14.AddLine(points[5], points[3]);
                            path14.AddLine(points[0], points[3]);
                            path14.AddLine(points[3], points[5]);
                            path14.AddLine(points[5], points[6]);
                            path14.AddLine(points[6], points[0]);
                            path14.CloseFigure();
                            _graphics.DrawPath(pen, path14);
                            break;
                        case 3:
                            GraphicsPath path15 = new GraphicsPath();
                            points[0] = new PointF(_offsetX, sp + _offsetY);
                            points[1] = new PointF(sp + _offsetX, _offsetY);
                            points[2] = new PointF(rect.Width + _offsetX, _offsetY);
                            points[3] = new PointF(rect.Width + _offsetX, rect.Height - sp + _offsetY);
                            points[4] = new PointF(sp + _offsetX, rect.Height - sp + _offsetY);
                            points[5] = new PointF(_offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(rect.Width - sp + _offsetX, rect.Height + _offsetY);
                            // The join from p1 to p4 before the bottom face, and the closing line
                            // from p4 to p1, both retrace the front face's left edge.
                            path15.AddLine(points[1], points[2]);
                            path15.AddLine(points[2], points[3]);
                            path15.AddLine(points[3], points[4]);
                            path15.AddLine(points[4], points[1]);
                            path15.AddLine(points[1], points[4]);
                            path15.AddLine(points[4], points[5]);
                            path15.AddLine(points[5], points[0]);
                            path15.AddLine(points[0], points[1]);
                            path15.AddLine(points[4], points[5]);
                            path15.AddLine(points[5], points[6]);
                            path15.AddLine(points[6], points[3]);
                            path15.AddLine(points[3], points[4]);
                            path15.CloseFigure();
                            _graphics.DrawPath(pen, path15);
                            break;
                        case 4:
                            GraphicsPath path16 = new GraphicsPath();
                            points[0] = new PointF(_offsetX, _offsetY);
                            points[1] = new PointF(rect.Width - sp + _offsetX, _offsetY);
                            points[2] = new PointF(rect.Width + _offsetX, sp + _offsetY);
                            points[3] = new PointF(sp + _offsetX, sp + _offsetY);
                            points[4] = new PointF(rect.Width + _offsetX, rect.Height + _offsetY);
                            points[5] = new PointF(sp + _offsetX, rect.Height + _offsetY);
                            points[6] = new PointF(_offsetX, rect.Height - sp + _offsetY);
                            // The p3→p0 edge is added twice in a row, and the join from p0 to p3
                            // plus the final close from p3 to p0 stay on that same edge.
                            path16.AddLine(points[0], points[1]);
                            path16.AddLine(points[1], points[2]);
                            path16.AddLine(points[2], points[3]);
                            path16.AddLine(points[3], points[0]);
                            path16.AddLine(points[3], points[0]);
                            path16.AddLine(points[0], points[6]);
                            path16.AddLine(points[6], points[5]);
                            path16.AddLine(points[5], points[3]);
                            path16.AddLine(points[3], points[2]);
                            path16.AddLine(points[2], points[4]);
                            path16.AddLine(points[4], points[5]);
                            path16.AddLine(points[5], points[3]);
                            path16.CloseFigure();
                            _graphics.DrawPath(pen, path16);
                            break;
                    }
                }
            }
            // Text is drawn while the saved state is still active; DrawText resets to the root
            // transform itself.
            DrawText();
            _graphics.Restore(gss);
        }


        /// <summary>
        /// 绘图文本
        /// </summary>
        internal override void DrawText()
        {
            // Text is laid out in OriginalRect coordinates under the root transform, unlike the
            // faces, which were placed at _offsetX/_offsetY.
            _graphics.RestoreRootTransorm();
            RectangleF rect = _shape.OriginalRect;
           // The width and height are cut by sp here and Y is moved down by sp below. For
           // LineDrawType 1 this matches the front face.
           rect.Width -= sp;
           // Example: OriginalRect 100 × 100 with the default sp 24 leaves 76 × 76 before the line
           // inset and margins.
           rect.Height -= sp;
            if (!_shape.Line.IsNoLine)
            {
                // A visible line takes half its weight from every side. Weight 2 removes 1 per
                // side, so 2 from both width and height.
                rect.Inflate(-_shape.Line.Weight / 2, -_shape.Line.Weight / 2);
            }

            float offsetWidth = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);
            // Left and Top alignments are handled alike, as are Bottom and Right. When the
            // matching margin truncates to 0 (0.5 counts as 0), a gap based on font size is added:
            // on the left by shifting X with the width unchanged, on the right by narrowing the
            // box.
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                if ((int)_shape.TextFrame.LeftMargin == 0)
                {
                    rect.X += offsetWidth;
                }
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                if ((int)_shape.TextFrame.RightMargin == 0)
                {
                    rect.Width -= offsetWidth;
                }
            }
            // The left margin is added whether or not offsetWidth was. A left margin of 0.5
            // therefore gets both the gap and the margin.
            rect.X += (float)_shape.TextFrame.LeftMargin;
            rect.Y += (float)_shape.TextFrame.TopMargin + sp;
            // Font height is an int; the box below is never left shorter than it.
            int height = _shape.Font.Height;

            if (rect.Height < height)
            {
                // The box grows to the font height about its centre. Example: rect height 10 and
                // font height 16 give offset 3, so Y moves up 3 and the height becomes 16.
                float offset = (height - rect.Height) / 2;
                rect = new RectangleF(rect.X, rect.Y - offset, rect.Width, height);
            }

            // Every layout step above has already run, but a text of just a newline draws nothing.
            if (_shape.Text.Equals("\n"))//针对换行符情况
            {
                return;
            }

            UtilShape2003.DrawText(_graphics, _shape, rect, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment);
        }
    }
}
