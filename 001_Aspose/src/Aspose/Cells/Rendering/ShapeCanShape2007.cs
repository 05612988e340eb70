/*
 * Draws a cylinder. It fills the side and a lightened end face, strokes the outline, then draws
 * the text. CalcSp gives the height of each end ellipse. DrawShapeGraph uses that height for both
 * the fill pass and the outline pass. LineDrawType 1 or 4 makes the top ellipse the face, and 2 or
 * 3 makes the bottom one the face. FillEllipse and ConvertToEllipseColor build the paler brush for
 * that face, and GetConnectionPoints works from a rectangle alone.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeCanShape2007 : BaseShape
	{


        internal ShapeCanShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            :base(g, x, y, shape)

        {
            

        }

        

        /// <summary>
        /// Returns the end-ellipse height. It is the smaller side times the first adjust value
        /// divided by Proportion, or a quarter of the smaller side when there is no geometry or
        /// adjust value. For a 200 by 100 shape with no adjust values that is 100 * 0.25 = 25.
        /// </summary>
        private float CalcSp(RectangleF rectangle)
        {
            float smallSide = Math.Min(rectangle.Width, rectangle.Height);

            if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 0)
            {
                return smallSide * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
            }
            else return smallSide * 0.25f;
        }


        /// <summary>
        /// Fills, then outlines, then draws text at the renderer offset, all between Save and the
        /// Restore at the end. Each pass rebuilds its geometry from the same sp and points array.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rectangle = new RectangleF(x, y, width, height);
            GraphicsState state = _graphics.Save();

            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddRectangle(rectangle);
            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, graphicsPath);

            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            float sp = CalcSp(rectangle);
            PointF[] points = new PointF[4];
            RectangleF lastRect;
            // With sp of 0 there are no end ellipses, so a plain rectangle is filled instead.
            if (!_shape.Fill.IsNoFill)
            {
                if (sp == 0)
                {
                    _graphics.FillRectangle(fillBrush, rectangle);
                }
                else
                {
                    switch (_shape.LineDrawType)
                    {


                        // Top ellipse is drawn lighter over the side
                        case 1:
                        case 4:
                            // Both rectangles start as the top ellipse (full width, sp high).
                            // arcupRect is moved down later to trace the bottom end.
                            RectangleF circleupRect = new RectangleF(rectangle.Location, new SizeF(rectangle.Width, sp));
                            RectangleF arcupRect = new RectangleF(rectangle.Location, new SizeF(rectangle.Width, sp));
                            // Points 0 and 1 sit on the left and right edges at the middle height
                            // of the top ellipse, and points 2 and 3 at that of the bottom
                            // ellipse. With height 100, sp 20 and zero offsets these are y = 10
                            // and y = 20 + 60 + 10 = 90.
                            points[0] = new PointF(_offsetX, sp / 2 + _offsetY);
                            points[1] = new PointF(rectangle.Width + _offsetX, sp / 2 + _offsetY);
                            points[2] = new PointF(rectangle.Width + _offsetX, sp + (rectangle.Height - 2 * sp) + sp / 2 + _offsetY);
                            points[3] = new PointF(_offsetX, sp + (rectangle.Height - 2 * sp) + sp / 2 + _offsetY);
                            //Fill the first ellipse
                            FillEllipse(fillBrush, graphicsPath,circleupRect);

                            //Fill the side
                            GraphicsPath path = new GraphicsPath();
                            // 0 to 180 degrees runs clockwise through the lowest point, so the
                            // side begins along the lower half of the top face.
                            path.AddArc(arcupRect, 0, 180);
                            path.AddLine(points[0], points[3]);
                            // Moves the arc box to the last sp of the height, Y = offsetY + height
                            // - sp, which is 80 in the example above.
                            arcupRect.Y = sp + (rectangle.Height - 2 * sp + _offsetY);
                            // Sweeping -180 from 180 passes through 90, tracing the lower half of
                            // the bottom ellipse before the right edge closes the figure.
                            path.AddArc(arcupRect, 180, -180);
                            path.AddLine(points[2], points[1]);
                            path.CloseFigure();


                            _graphics.FillPath(fillBrush, path);
                            path.Dispose();

                            break;

                        // Bottom ellipse is drawn lighter under the side
                        case 2:

                        case 3:
                            RectangleF circlebottomRect = new RectangleF(x, y + height - sp, width, sp);
                            RectangleF arcbottomRect = new RectangleF(x, y + height - sp, width, sp);
                            // Points 0 and 1 lie on the bottom ellipse's middle line and points 2
                            // and 3 on the top one's: y = 90 and y = 10 for height 100 and sp 20.
                            points[0] = new PointF(_offsetX, height - sp / 2 + _offsetY);
                            points[1] = new PointF(rectangle.Width + _offsetX, height - sp / 2 + _offsetY);
                            points[2] = new PointF(rectangle.Width + _offsetX, sp / 2 + _offsetY);
                            points[3] = new PointF(_offsetX, sp / 2 + _offsetY);

                            //Fill the bottom ellipse
                            FillEllipse(fillBrush, graphicsPath, circlebottomRect);

                            //Fill the side
                            GraphicsPath graphicsPath1 = new GraphicsPath();
                            // From 0 with a sweep of -180 the arc passes through 270, the upper
                            // half of the bottom face, so the side stops where the face begins.
                            graphicsPath1.AddArc(arcbottomRect, 0,-180);
                            graphicsPath1.AddLine(points[0], points[3]);
                            // With the box moved to the top, 180 sweeping 180 gives the upper half
                            // of the top ellipse as the side's curved top.
                            arcbottomRect.Y = _offsetY;
                            graphicsPath1.AddArc(arcbottomRect, 180, 180);
                            graphicsPath1.AddLine(points[2], points[1]);
                            graphicsPath1.CloseFigure();


                            _graphics.FillPath(fillBrush, graphicsPath1);
                            graphicsPath1.Dispose();

                            break;
                        default:

                            break;
                    }
                }
            }




            // lastRect is only set by the outline pass. With no line, sp of 0 or another
            // LineDrawType, DrawText receives an empty rectangle.
            lastRect = new RectangleF();

            if (!_shape.Line.IsNoLine)
            {
                if (sp == 0)
                {
                    _graphics.DrawRectangle(pen, (int)x, (int)y, (int)width, (int)height);
                }
                else
                {
                    switch (_shape.LineDrawType)
                    {
                        // Outlines the top ellipse, the side lines and the bottom arcs
                        case 1:
                        case 4:
                            RectangleF circleupRect = new RectangleF(rectangle.Location, new SizeF(rectangle.Width, sp));
                            RectangleF arcupRect = new RectangleF(rectangle.Location, new SizeF(rectangle.Width, sp));
                            points[0] = new PointF(_offsetX, sp / 2 + _offsetY);
                            points[1] = new PointF(rectangle.Width + _offsetX, sp / 2 + _offsetY);
                            points[2] = new PointF(rectangle.Width + _offsetX, sp + (rectangle.Height - 2 * sp) + sp / 2 + _offsetY);
                            points[3] = new PointF(_offsetX, sp + (rectangle.Height - 2 * sp) + sp / 2 + _offsetY);

                            // The top face is stroked as a full ellipse, the bottom end only along
                            // its lower half.
                            _graphics.DrawEllipse(pen, circleupRect);
                            _graphics.DrawArc(pen, arcupRect, 0, 180);
                            _graphics.DrawLine(pen, points[0], points[3]);
                            arcupRect.Y = sp + (rectangle.Height - 2 * sp+_offsetY);
                            _graphics.DrawArc(pen, arcupRect, 180, -180);
                            _graphics.DrawLine(pen, points[2], points[1]);

                            // The text area starts at offsetY + sp, the bottom of the top face,
                            // and is height - sp tall: y 20 to 100 for height 100 and sp 20.
                            lastRect = new RectangleF(points[0].X, points[0].Y + sp / 2, rectangle.Width, rectangle.Height - 1 * sp);
                            break;
                        // Outlines the bottom ellipse, the side lines and the top arcs
                        case 2:
                        case 3:
                            RectangleF circlebottomRect = new RectangleF(x, y + height - sp, width, sp);
                            RectangleF arcbottomRect = new RectangleF(x, y + height - sp, width, sp);
                            points[0] = new PointF(_offsetX, height - sp / 2 + _offsetY);
                            points[1] = new PointF(rectangle.Width + _offsetX, height - sp / 2 + _offsetY);
                            points[2] = new PointF(rectangle.Width + _offsetX, sp / 2 + _offsetY);
                            points[3] = new PointF(_offsetX, sp / 2 + _offsetY);


                            _graphics.DrawEllipse(pen, circlebottomRect);
                            _graphics.DrawArc(pen, arcbottomRect, 0, -180);
                            _graphics.DrawLine(pen, points[0], points[3]);
                            arcbottomRect.Y = _offsetY;
                            _graphics.DrawArc(pen, arcbottomRect, 180, 180);
                            _graphics.DrawLine(pen, points[2], points[1]);

                            // Here the text area runs from the middle of the top ellipse to the
                            // middle of the bottom face: y 10 to 90 in the same example.
                            lastRect = new RectangleF(points[0].X, points[2].Y, rectangle.Width, rectangle.Height - 1 * sp);
                            break;

                        default:
                            break;
                    }
                }
            }
            DrawText(lastRect);

            _graphics.Restore(state);
            graphicsPath.Dispose();
            if (fillBrush != null)
                fillBrush.Dispose();
            pen.Dispose();
        }




        /// <summary>
        /// Fills fillRect with a paler copy of brush, passing every colour it holds through
        /// ConvertToEllipseColor. Solid, linear gradient, texture and hatch brushes are handled,
        /// and any other brush is used unchanged. The copy and any temporary bitmap are disposed
        /// after the fill; the caller's brush is not modified.
        /// </summary>
        private void FillEllipse(Brush brush,GraphicsPath brushPath, RectangleF fillRect)
        {
            Brush brushEliipse = null;
            Bitmap tempBitmap = null;
            if (brush is SolidBrush)
            {
                SolidBrush solidBrush = (SolidBrush)brush.Clone();
                solidBrush.Color = this.ConvertToEllipseColor(((SolidBrush)brush).Color);
                brushEliipse = solidBrush;
            }
            else if (brush is LinearGradientBrush)
            {
                LinearGradientBrush temp = (LinearGradientBrush)brush;
                LinearGradientBrush linearBrush = (LinearGradientBrush)temp.Clone();
                // Both the interpolation stops and the two end colours are lightened, and the
                // positions carry over, so the gradient keeps its layout.
                ColorBlend blend = new ColorBlend(temp.InterpolationColors.Colors.Length);
                Color[] linearColor = new Color[temp.LinearColors.Length];
                blend.Positions = temp.InterpolationColors.Positions;
                Color[] colors = temp.InterpolationColors.Colors;
                for (int i = 0; i < temp.InterpolationColors.Colors.Length; i++)
                {
                    blend.Colors[i] = ConvertToEllipseColor(temp.InterpolationColors.Colors[i]);
                }
                for (int i = 0; i < temp.LinearColors.Length; i++)
                {
                    linearColor[i] = ConvertToEllipseColor(temp.LinearColors[i]);
                }
                linearBrush.InterpolationColors = blend;
                linearBrush.LinearColors = linearColor;
                brushEliipse = linearBrush;
            }
            else if (brush is GarmenixTextureBrush)
            {
                GarmenixTextureBrush garmenixTextureBrush;

                RectangleF rect = Aspose.Cells.Internal.Porting.PalDrawingUtil.GetGraphicsPathBounds(brushPath);
                

                // The image is resampled to brushPath's bounds rounded to whole pixels (120.4 by
                // 60.6 becomes 120 by 61). Then each pixel is lightened in turn.
                tempBitmap = new Bitmap(((GarmenixTextureBrush)brush).Image, (int)(rect.Width + 0.5), (int)(rect.Height + 0.5));
                for (int i = 0; i < tempBitmap.Width; i++)
                {
                    for (int j = 0; j < tempBitmap.Height; j++)
                    {
                        Color color = ConvertToEllipseColor(tempBitmap.GetPixel(i, j));
                        tempBitmap.SetPixel(i, j, color);
                    }
                }
                garmenixTextureBrush = new GarmenixTextureBrush(tempBitmap, rect);

                brushEliipse = garmenixTextureBrush;

            }

            else if (brush is GarmenixHatchBrush)
            {
                GarmenixHatchBrush hBrush = (GarmenixHatchBrush)brush.Clone();

                GarmenixHatchBrush tempHatchBrush = new GarmenixHatchBrush(hBrush.HatchStyle, ConvertToEllipseColor(hBrush.ForegroundColor), ConvertToEllipseColor(hBrush.BackgroundColor));

                brushEliipse = tempHatchBrush;
            }


            _graphics.FillEllipse(brushEliipse == null ? brush : brushEliipse, fillRect);
            if (brushEliipse != null)
                brushEliipse.Dispose();
            if (tempBitmap != null)
                tempBitmap.Dispose();
        }

        /// <summary>
        /// Change the specified color to Colour of ellipse 
        /// </summary>
        /// <param name="color">The specified Color</param>
        /// <returns>Colour of ellipse</returns>
        private Color ConvertToEllipseColor(Color color)
        {
            // Each channel moves 40% of the way toward 255, rounded to nearest, with alpha kept.
            // 100 becomes (155 * 0.4 + 100 + 0.5) = 162, 0 becomes 102 and 255 stays 255, so
            // results stay in 0 to 255.
            int red = color.R;

            int green = color.G;

            int blue = color.B;

            red = (int)((255 - red) * 0.4 + red + 0.5);
            green = (int)((255 - green) * 0.4 + green + 0.5);
            blue = (int)((255 - blue) * 0.4 + blue + 0.5);

            return Color.FromArgb(color.A, red, green, blue);
        }


        /// <summary>
        /// Returns five connector points in the order listed below. sp defaults to a sixth of the
        /// height. With a shape adjust value it is the smaller side times that value, read from
        /// ShapeAdjustValues without the division by Proportion that CalcSp applies. For a 60 by
        /// 120 rectangle at the origin with no geometry, sp is 20 and the first point is (30, 20).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float width = r.Width;
            float height = r.Height;
            float x = r.X;
            float y = r.Y;
            float right = r.X + width;
            float bottom = r.Y + height;
            float xmid = x + width / 2f;
            float ymid = y + height / 2f;

            // Define the point where the lines connect and the point where the
            // bottom ellipse begins
            float sp = height / 6f;
            if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
            {
                sp = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
            }
            return new PointF[]
			{														
				new PointF(xmid,y+sp),     // center of top ellipse
				new PointF(xmid,y),        // top of top ellipse
				new PointF(x,ymid),		   // left
				new PointF(xmid, bottom),  // bottom
				new PointF(right, ymid),   // right	
			};
        }


    }
}
