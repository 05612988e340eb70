/*
 * Builds and draws a right-pointing block arrow, or its mirror, from the shape's size and two
 * adjust values. The first adjust value sets shaft thickness as a fraction of the height; the
 * second sets head length as a fraction of the smaller side. GenerateGraphs turns these into a
 * GraphicsPath, and DrawShapeGraph calls it twice, once for the fill and once for the outline.
 * TextRect repeats the same arithmetic to place text on the shaft, and GetConnectionPoints gives
 * the anchors for connectors. DrawShapeGraph saves the graphics state before fill, outline,
 * hyperlink and text, and restores it last.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.Rendering
{
    class ShapeRightArrowShape2007 : BaseShape
    {
        internal ShapeRightArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape) { }

        /// <summary>
        /// Returns the arrow outline inside rectangle, or null when isGetFillPath is true and the
        /// shaft has zero thickness, so a caller that fills must check for null. The head length
        /// works out to min(width, height) times the second adjust ratio. For a 200×100 shape with
        /// a ratio of 0.5, widHgt is 2 and xAdjNum = 200 × (1 − 0.5/2) = 150, which leaves a
        /// 50-unit head.
        /// </summary>
        internal static GraphicsPath GenerateGraphs(BaseShapeDrawing drawingShape,RectangleF rectangle, bool isGetFillPath)
        {
            // TotalProportion is the scale the adjust values are stored in, chosen from the Is03
            // flag; every adjust value is divided by it to get a ratio.
            float TotalProportion = ShapeUtil.GetProportion(drawingShape.Is03);
            float yAdjNum = 1;
            float xAdjNum = 1;

            PointF[] P = new PointF[7];

            GraphicsPath path = new GraphicsPath();

            // On wide shapes widHgt makes the head-length ratio apply to the height. Forcing it to
            // 1 on tall shapes makes the ratio apply to the width instead.
            float widHgt = rectangle.Width / rectangle.Height;
            if (drawingShape.Geometry != null)
            {
                if (drawingShape.Geometry.AdjustValues.Count > 1)
                {
                    // yAdjNum is the shaft thickness: the height times the first adjust ratio.
                    yAdjNum = rectangle.Height * Convert.ToSingle(drawingShape.Geometry.AdjustValues[0]) / TotalProportion;

                    //如果高度大于宽度
                    if (rectangle.Width < rectangle.Height)
                    {
                        widHgt = 1;
                    }

                    // xAdjNum is the x offset of the head's base from the left edge. It reaches
                    // zero or below once the head is as long as the shape.
                    xAdjNum = rectangle.Width * (1 - Convert.ToSingle(drawingShape.Geometry.AdjustValues[1]) / (TotalProportion * widHgt));
                }
                else
                {
                    // With fewer than two adjust values, both ratios use 50000 in the same
                    // arithmetic as above.
                    yAdjNum = rectangle.Height * (50000 / TotalProportion);

                    if (rectangle.Width < rectangle.Height)
                    {
                        widHgt = 1;
                    }

                    xAdjNum = rectangle.Width * (1 - 50000 / (TotalProportion * widHgt));
                }
            }
            else
            {
                // With no geometry at all, the same 50000 defaults apply.
                yAdjNum = rectangle.Height * (50000 / TotalProportion);

                if (rectangle.Width < rectangle.Height)
                {
                    widHgt = 1;
                }

                xAdjNum = rectangle.Width * (1 - 50000 / (TotalProportion * widHgt));
            }

            // A zero-thickness shaft with no head leaves nothing to fill. The outline is then
            // drawn as a centre line plus a vertical stroke at the right edge.
            if (yAdjNum <= 0 && xAdjNum == rectangle.Width)
            {
                if (isGetFillPath) return null;
                P[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                P[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                P[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                P[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                path.AddLine(P[0], P[2]);
                path.AddLine(P[1], P[3]);
                path.AddLine(P[2], P[3]);
                return path;
            }
            else if (xAdjNum <= 0)
            {
                // When the head is at least as long as the shape, only the head triangle is drawn,
                // for both fill and outline. Line-draw types 3 and 4 flip it so the tip sits at
                // the left-centre.
                bool mirrored = drawingShape.LineDrawType == 3 || drawingShape.LineDrawType == 4;
                P[0] = mirrored ? new PointF(rectangle.Width + rectangle.X, rectangle.Y) : new PointF(rectangle.X, rectangle.Y);
                P[1] = mirrored ? new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y) : new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                P[2] = mirrored ? new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y) : new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                path.AddLine(P[0], P[1]);
                path.AddLine(P[1], P[2]);
                path.AddLine(P[2], P[0]);
                return path;
            }
            else
            {
                // Types 1 and 2 trace a right-pointing arrow clockwise from the shaft's top-left
                // corner. Types 3 and 4 start at the left-centre tip and trace the mirror image,
                // where Width − xAdjNum is the head length.
                switch (drawingShape.LineDrawType)
                {
                    case 1:
                    case 2:
                        P[0] = new PointF(rectangle.X, (rectangle.Height - yAdjNum) / 2 + rectangle.Y);
                        P[1] = new PointF(xAdjNum + rectangle.X, (rectangle.Height - yAdjNum) / 2 + rectangle.Y);
                        P[2] = new PointF(xAdjNum + rectangle.X, rectangle.Y);
                        P[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                        P[4] = new PointF(xAdjNum + rectangle.X, rectangle.Height + rectangle.Y);
                        P[5] = new PointF(xAdjNum + rectangle.X, rectangle.Height - (rectangle.Height - yAdjNum) / 2 + rectangle.Y);
                        P[6] = new PointF(rectangle.X, rectangle.Height - (rectangle.Height - yAdjNum) / 2 + rectangle.Y);

                        break;
                    case 3:
                    case 4:
                        P[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                        P[1] = new PointF(rectangle.Width - xAdjNum + rectangle.X, rectangle.Y);
                        P[2] = new PointF(rectangle.Width - xAdjNum + rectangle.X, (rectangle.Height - yAdjNum) / 2 + rectangle.Y);
                        P[3] = new PointF(rectangle.Width + rectangle.X, (rectangle.Height - yAdjNum) / 2 + rectangle.Y);
                        P[4] = new PointF(rectangle.Width + rectangle.X, (rectangle.Height - yAdjNum) / 2 + yAdjNum + rectangle.Y);
                        P[5] = new PointF(rectangle.Width - xAdjNum + rectangle.X, rectangle.Height - (rectangle.Height - yAdjNum) / 2 + rectangle.Y);
                        P[6] = new PointF(rectangle.Width - xAdjNum + rectangle.X, rectangle.Height + rectangle.Y);

                        break;
                }

                // The seven edges join the points in order. CloseFigure marks the figure closed so
                // the last corner joins like the others.
                path.AddLine(P[0], P[1]);
                path.AddLine(P[1], P[2]);
                path.AddLine(P[2], P[3]);
                path.AddLine(P[3], P[4]);
                path.AddLine(P[4], P[5]);
                path.AddLine(P[5], P[6]);
                path.AddLine(P[6], P[0]);
                path.CloseFigure();

                #region 变形
                // Any transform on OdsGeometry is applied after the figure is closed, so it moves
                // the finished outline. The triangle and zero-thickness paths return earlier and
                // are not transformed.
                if (drawingShape.OdsGeometry != null)
                {
                    if (drawingShape.OdsGeometry.Transform != null)
                    {
                        path.Transform(drawingShape.OdsGeometry.Transform);
                    }
                }
                #endregion

                return path;
            }
        }

        /// <summary>
        /// Repeats the GenerateGraphs size arithmetic on the shape's own rectangle, using the
        /// instance Proportion. Returns RectangleF.Empty when the shaft has no thickness and the
        /// head is either absent or fills the whole shape.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        { 
            float yAdjNum = 1;
            float xAdjNum = 1;

            RectangleF RightArrow2007_Rectangle = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            PointF[] P = new PointF[7];

            float widHgt = RightArrow2007_Rectangle.Width / RightArrow2007_Rectangle.Height;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    yAdjNum = RightArrow2007_Rectangle.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;

                    //如果高度大于宽度
                    if (RightArrow2007_Rectangle.Width < RightArrow2007_Rectangle.Height)
                    {
                        widHgt = 1;
                    }

                    xAdjNum = RightArrow2007_Rectangle.Width * (1 - Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / (Proportion * widHgt));
                }
                else
                {
                    yAdjNum = RightArrow2007_Rectangle.Height * (50000 / Proportion);

                    if (RightArrow2007_Rectangle.Width < RightArrow2007_Rectangle.Height)
                    {
                        widHgt = 1;
                    }

                    xAdjNum = RightArrow2007_Rectangle.Width * (1 - 50000 / (Proportion * widHgt));
                }
            }
            else
            {
                yAdjNum = RightArrow2007_Rectangle.Height * (50000 / Proportion);

                if (RightArrow2007_Rectangle.Width < RightArrow2007_Rectangle.Height)
                {
                    widHgt = 1;
                }

                xAdjNum = RightArrow2007_Rectangle.Width * (1 - 50000 / (Proportion * widHgt));
            }


            if (yAdjNum <= 0 && xAdjNum == RightArrow2007_Rectangle.Width)
            {
                return RectangleF.Empty;
            }
            else if (yAdjNum <= 0 && xAdjNum <= 0)
            {
                return RectangleF.Empty;
            }
            else
            {
                switch (_shape.LineDrawType)
                {
                    case 1:
                        P[0] = new PointF(RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[1] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[2] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Y);
                        P[3] = new PointF(RightArrow2007_Rectangle.Width + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height / 2 + RightArrow2007_Rectangle.Y);
                        P[4] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height + RightArrow2007_Rectangle.Y);
                        P[5] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height - (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[6] = new PointF(RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height - (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);

                        // h is how far the text may run into the head: by similar triangles, the
                        // point where the head's upper edge crosses the shaft's top line. For
                        // 200×100 with a 50-unit shaft and xAdjNum 150, h = 25 × 50 / 50 = 25. The
                        // text box is then 175 wide and 50 high, starting at the shaft's top-left
                        // corner.
                        float h = (P[1].Y - P[2].Y) * (P[3].X - P[1].X) / (P[3].Y - P[2].Y);
                        rectText.X = P[0].X;
                        rectText.Y = P[0].Y;
                        rectText.Width = P[1].X - P[0].X + h;
                        rectText.Height = P[6].Y - P[0].Y;
                        break;
                    case 2:
                        P[0] = new PointF(RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[1] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[2] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Y);
                        P[3] = new PointF(RightArrow2007_Rectangle.Width + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height / 2 + RightArrow2007_Rectangle.Y);
                        P[4] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height + RightArrow2007_Rectangle.Y);
                        P[5] = new PointF(xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height - (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[6] = new PointF(RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height - (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        break;
                    case 3:
                    case 4:
                        P[0] = new PointF(RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height / 2 + RightArrow2007_Rectangle.Y);
                        P[1] = new PointF(RightArrow2007_Rectangle.Width - xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Y);
                        P[2] = new PointF(RightArrow2007_Rectangle.Width - xAdjNum + RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[3] = new PointF(RightArrow2007_Rectangle.Width + RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[4] = new PointF(RightArrow2007_Rectangle.Width + RightArrow2007_Rectangle.X, (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + yAdjNum + RightArrow2007_Rectangle.Y);
                        P[5] = new PointF(RightArrow2007_Rectangle.Width - xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height - (RightArrow2007_Rectangle.Height - yAdjNum) / 2 + RightArrow2007_Rectangle.Y);
                        P[6] = new PointF(RightArrow2007_Rectangle.Width - xAdjNum + RightArrow2007_Rectangle.X, RightArrow2007_Rectangle.Height + RightArrow2007_Rectangle.Y);
                        break;
                }

                return rectText;
            }
        }

        /// <summary>
        /// Draws the fill, then the outline, then the hyperlink area and the text, all inside one
        /// saved graphics state with anti-aliasing on. The state is restored last, so these
        /// settings do not carry over to later drawing.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            RectangleF RightArrow2007_Rectangle = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);

            GraphicsState gs = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            #region 填充图型

            // GenerateGraphs returns null for a zero-thickness shape, and the fill is skipped
            // then.
            if (!_shape.Fill.IsNoFill)
            {
                GraphicsPath path = GenerateGraphs(_shape, RightArrow2007_Rectangle, true);
                if (path != null)
                {
                    bool isRotWitchShap = false;
                    if (!_shape.Fill.IsNoFill)
                    {
                        if (_shape.Fill.FillFormat.FillFormatType == ShapeFillFormatType.Gradient)
                        {
                            if (!_shape.Fill.FillFormat.GradientFill.RotWithShape)
                            {
                                isRotWitchShap = true;
                            }
                        }
                    }
                    // A gradient that must not rotate with the shape has the shape's rotation
                    // subtracted from its angle only while the brush is built. The saved angle is
                    // put back after filling, so the shape's fill settings end unchanged.
                    float angle = _shape.Fill.FillFormat.GradientFill.Angle;
                    if (_hasRotation && isRotWitchShap)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle = (_shape.Fill.FillFormat.GradientFill.Angle - _shape.Rotation);
                    }
                    System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                    _graphics.FillPath(fillBrush, path);
                    fillBrush.Dispose();
                    path.Dispose();
                    if (_hasRotation && isRotWitchShap)
                    {
                        _shape.Fill.FillFormat.GradientFill.Angle = angle;
                    }
                }
            }
            #endregion

            #region 绘制边框线条
            if (!_shape.Line.IsNoLine)
            {
                // The outline path is rebuilt with isGetFillPath false, so the zero-thickness case
                // still draws its lines.
                GraphicsPath path = GenerateGraphs(_shape, RightArrow2007_Rectangle, false);
                Aspose.Cells.Internal.Rendering.GarmenixPen drawPen = UtilShape2007.GetPen(_shape.Line);
                _graphics.DrawPath(drawPen, path);
                path.Dispose();
            }
            #endregion

            // A hyperlink region is registered only for shapes inside a group, and only when the
            // link has an address.
            Hyperlink h = _shape.SourceShape.Hyperlink;
            if (h != null)
            {
                if (h.Address != null)
                {
                    if (_shape.IsInGroup)
                    {
                        _graphics.AddHyperlink(_shape.OriginalRect, h.Address);
                    }
               }
            }

            // Text is drawn before Restore, so it is drawn with the anti-aliasing set above.
            DrawText();
            _graphics.Restore(gs);
        }

        /// <summary>
        /// With no characters, clipped vertical overflow and non-centred alignment, negative sizes
        /// are raised to 0.001 so the rectangle keeps a tiny positive size. Otherwise the height
        /// becomes maxFontHeight while the vertical centre stays put. For example, height 10 and
        /// maxFontHeight 20 give heightChange 5, so Y moves up 5 and the height becomes 20. A
        /// smaller maxFontHeight shrinks the rectangle toward its centre instead.
        /// </summary>
        internal override RectangleF AdjustTextRect(RectangleF rectText, int maxFontHeight)
        {
            if (_shape.CharsList.Count == 0 && _shape.SourceShape.TextVerticalOverflow == TextOverflowType.Clip && _shape.TextVerticalAlignment != TextAlignmentType.Center)
            {
                if (rectText.Width < 0)
                {
                    rectText.Width = 0.001f;
                }
                if (rectText.Height < 0)
                {
                    rectText.Height = 0.001f;
                }
            }
            else
            {
                float heightChange = (maxFontHeight - rectText.Height) / 2f;
                rectText = new RectangleF(rectText.X, rectText.Y - heightChange, rectText.Width, maxFontHeight);
            }
            return rectText;
        }

        /// <summary>
        /// Returns four connector anchors: the head's top and bottom base corners, the left-centre
        /// and the tip. adjX is the head length, min(width, height) times the second adjust value,
        /// which is already a ratio here. For 200×100 with the 0.5 default, adjX is 50, so the top
        /// anchor sits at X + 150.
        /// </summary>
        internal static System.Drawing.PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            //上点坐标、左点坐标、下点坐标、右点坐标;

            float left = r.X;
            float top = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float centerX = left + r.Width / 2;
            float centerY = top + r.Height / 2;

            float width = r.Width;
            float height = r.Height;

            float adjX = Math.Min(width, height) * 0.5f;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 1)
                {
                    adjX = Math.Min(width, height) * (float)geometry.ShapeAdjustValues[1].Value;
                }
            }

            PointF[] ps = new PointF[4];

            ps[0] = new PointF(right - adjX, top);
            ps[1] = new PointF(left, centerY);
            ps[2] = new PointF(right - adjX, bottom);
            ps[3] = new PointF(right, centerY);
            return ps;
        }
    }
}
