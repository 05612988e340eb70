/*
 * Draws the background and border of a data label in the shape its renderer reports. Draw builds a
 * GraphicsPath for the closed shapes through one private builder per type, fills it with the label
 * frame's area brush and strokes it with its border pen; the four line-callout types fill their
 * text box and stroke their leader lines in their own methods. Sizes come from the label's shape
 * adjust values when their count matches the count expected for the shape type, else from fixed
 * defaults, which the wedge and line callouts partly replace with the label's adjust point. All
 * drawing runs inside a saved graphics state with anti-aliasing on.
 */
using System;
using System.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Created with a graphics surface, a label renderer and the label's rectangle, then used
    /// through Draw; its only state is those three references, so each Draw call builds its paths
    /// afresh.
    /// </summary>
    internal class DatalabelCalloutHelper
    {
        /// <summary>
        /// Drawing surface; Draw turns on anti-aliased smoothing and restores the saved state at
        /// the end, so the smoothing change does not outlast the call.
        /// </summary>
        private AbstractGraphics _graphics;
        /// <summary>
        /// Supplies the shape type, the shape adjust values, the adjust point, and the frame whose
        /// area brush and border pen paint every shape.
        /// </summary>
        private DataLabelsRender2007 _datalabel;
        /// <summary>
        /// RectangleF is a struct, so the builders' local copies can be moved or enlarged without
        /// changing this field, and repeated Draw calls start from the same box.
        /// </summary>
        private RectangleF _rect;

        /// <summary>
        /// Only stores its arguments; nothing is checked or drawn until Draw is called.
        /// </summary>
        internal DatalabelCalloutHelper(AbstractGraphics g, DataLabelsRender2007 dl, RectangleF rect)
        {
            _graphics = g;
            _datalabel = dl;
            _rect = rect;

        }

        /// <summary>
        /// Paints the closed shapes through the first switch and the shared fill-and-stroke block,
        /// then lets the line-callout renderers paint theirs through the second switch; a shape
        /// type matching neither switch draws nothing, though the graphics state is still saved and
        /// restored.
        /// </summary>
        internal void Draw()
        {
            // Stays null for every shape type not listed in the first switch, which includes the
            // four line callouts, so the shared fill-and-stroke block below is skipped for them.
            GraphicsPath gp = null;

            // Each builder returns a new path, which this method disposes once it has been
            // painted.
            switch (_datalabel.ShapeType)
            {
                case Aspose.Cells.Drawing.DataLabelShapeType.RoundRect:
                    gp = RoundRect();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.Ellipse:
                    gp = Ellipse();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.RightArrowCallout:
                    gp = RightArrowCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.DownArrowCallout:
                    gp = DownArrowCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.LeftArrowCallout:
                    gp = LeftArrowCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.UpArrowCallout:
                    gp = UpArrowCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout:
                    gp = WedgeRectCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.WedgeRoundRectCallout:
                    gp = WedgeRoundRectCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.WedgeEllipseCallout:
                    gp = WedgeEllipseCallout();
                    break;
            }

            // The state is saved before the smoothing mode is changed, so the Restore at the end
            // puts back the caller's smoothing mode; the line-callout renderers also draw inside
            // this window and so are anti-aliased too.
            GraphicsState state = _graphics.Save();
            _graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Null also comes back from WedgeEllipseCallout when its geometry yields no path
            // element.
            if (gp != null)
            {
                // The fill comes before the stroke so the border is painted over the edge of the
                // fill; the brush and the pen are both requested for the path they paint.
                Brush b = _datalabel.ChartFrameInternal.AreaInternal.GetBrush(gp);
                _graphics.FillPath(b, gp);
                Aspose.Cells.Internal.Rendering.GarmenixPen pen = _datalabel.ChartFrameInternal.BorderInternal.GetPen(gp);
                _graphics.DrawPath(pen, gp);
                gp.Dispose();
            }

            // These four types get no closed outline from the first switch; their methods fill the
            // text rectangle and stroke the leader lines themselves, still inside the saved state.
            switch (_datalabel.ShapeType)
            {
                case Aspose.Cells.Drawing.DataLabelShapeType.LineCallout:
                    RenderLineCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.BentLineCallout:
                    RenderBentLineCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.LineWithAccentBarCallout:
                    RenderLineWithAccentBarCallout();
                    break;
                case Aspose.Cells.Drawing.DataLabelShapeType.BentLineWithAccentBarCallout:
                    RenderBentLineWithAccentBarCallout();
                    break;
            }

            _graphics.Restore(state);
        }

        /// <summary>
        /// Builds a rounded rectangle over the ellipse-bounding box of the label, not over the
        /// label box itself. The corner radius is the shorter side times adjust value 0, or times
        /// 0.2 by default. Example: a 100 x 40 label grows to about 141.42 x 56.57, so the default
        /// radius is 56.57 x 0.2 = 11.31 and each corner arc is drawn in a square of side 22.63.
        /// </summary>
        private GraphicsPath RoundRect()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);

            // Replaces the box with the bounding box of the ellipse through the label's corners,
            // so the shape is larger than the label by a factor of the square root of two in each
            // direction.
            rect = GetOutEllipsRect(rect);

            float minorValue;
            float adjRadius;

            GraphicsPath path = new GraphicsPath();
            // The adjust values are used only when there are exactly as many as
            // GetShapeAdjustValueCount expects for this shape type; any other count, including
            // none, falls back to the default.
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                adjRadius = Math.Min(rect.Width, rect.Height) * Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
            }
            else
            {
                adjRadius = Math.Min(rect.Width, rect.Height) * 0.2f;
            }

            // A zero or negative radius, for example from an adjust value of 0, gives a plain
            // rectangle with square corners.
            if (adjRadius <= 0)
            {
                path.AddRectangle(rect);
            }
            else
            {
                // AddArc takes the bounding square of a full circle, so its side is twice the
                // corner radius.
                minorValue = adjRadius * 2;
                SizeF size = new SizeF(minorValue, minorValue);
                RectangleF arcRect = new RectangleF(rect.Location, size);

                // Corners are added clockwise from the top-left, starting at 180, 270, 0 and 90
                // degrees; within one figure GraphicsPath joins each arc to the next with a
                // straight line, and those joins form the top, right and bottom edges.
                path.AddArc(arcRect, 180, 90);

                // Only X moves, so the square stays on the top edge for the top-right corner.
                arcRect.X = rect.Right - minorValue;
                path.AddArc(arcRect, 270, 90);

                // Keeps the right-hand X and drops to the bottom edge for the bottom-right corner.
                arcRect.Y = rect.Bottom - minorValue;
                path.AddArc(arcRect, 0, 90);

                // Returns to the left edge, still at the bottom, for the last corner.
                arcRect.X = rect.Left;
                path.AddArc(arcRect, 90, 90);

            }
            // Closing the figure adds the left edge, from the end of the bottom-left arc back to
            // the start of the top-left arc.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Builds the ellipse that passes through the four corners of the label box. Its semi-axes
        /// are the square root of two times the half-width and half-height, so a corner at offset
        /// (a, b) satisfies a²/2a² + b²/2b² = 1. A 100 x 40 label gets a 141.42 x 56.57 ellipse on
        /// the same center.
        /// </summary>
        private GraphicsPath Ellipse()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            rect = GetOutEllipsRect(rect);

            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(rect);
            return path;
        }

        /// <summary>
        /// Builds a box with an arrow pointing right from its right side. The total length
        /// arrowWidth is the width divided by adjust value 3, and the box width rDis multiplies it
        /// back by the same value, so the box keeps the label's width up to rounding and the arrow
        /// sticks out past the label's right edge. The arrow sizes scale with the smaller of
        /// arrowWidth and the height.
        /// </summary>
        private GraphicsPath RightArrowCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float x = rect.X;
            float y = rect.Y;
            float arrowWidth = 0;
            float height = rect.Height;
            float rArrowHead = 0;
            float rArrowWidth = 0;
            float rArrowHeight = 0;
            float rDis = 0;
            float width = rect.Width;
            float dis = 0;
            float aDis = 0;
            float aArrowWidth = 0;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Adjust value 0 sets the shaft thickness, value 1 the half-height of the head and
                // value 2 the head's length, each as a fraction of min; value 3 is the ratio of
                // box width to total length.
                arrowWidth = width / Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);
                float min = Math.Min(arrowWidth, height);
                rArrowHead = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                rArrowWidth = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);
                rArrowHeight = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value);
                rDis = arrowWidth * Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);
            }
            else
            {
                // Default example: a 100 x 40 label gives arrowWidth = 100 / 0.64616 ≈ 154.76 and
                // min = 40, so the shaft thickness, head half-height and head length are all 10.
                arrowWidth = width / 0.64616f;
                float min = Math.Min(arrowWidth, height);
                rArrowHead = min * 0.25f;
                rArrowWidth = min * 0.25f;
                rArrowHeight = min * 0.25f;
                rDis = arrowWidth * 0.64616f;
            }
            width = rDis;//矩形宽度
            dis = arrowWidth - rArrowHeight;//指向部分的宽度
            aDis = height / 2 - rArrowWidth;//指向部分的高度的一半
            // aArrowWidth is the gap between the box's top edge and the shaft, half the height
            // less half the shaft thickness. In the example that is 20 - 5 = 15, so the shaft runs
            // from y + 15 to y + 25 while the base of the head runs from y + 10 to y + 30.
            aArrowWidth = height / 2 - rArrowHead / 2;

            GraphicsPath path = new GraphicsPath();
            // The eleven points go clockwise from the box's top-left corner: along the top, down
            // to the shaft, out to the base of the head, around the tip at mid-height and back,
            // then along the bottom. AddPolygon closes the last point to the first. In the example
            // the base of the head sits at x + 144.76 and the tip at x + 154.76.
            PointF[] pf = new PointF[11];
            pf[0] = new PointF(x, y);
            pf[1] = new PointF(x + width, y);
            pf[2] = new PointF(x + width, y + aArrowWidth);
            pf[3] = new PointF(x + dis, y + aArrowWidth);
            pf[4] = new PointF(x + dis, y + aDis);
            pf[5] = new PointF(x + arrowWidth, y + height / 2f);
            pf[6] = new PointF(x + dis, y + height - aDis);
            pf[7] = new PointF(x + dis, y + height - aArrowWidth);
            pf[8] = new PointF(x + width, y + height - aArrowWidth);
            pf[9] = new PointF(x + width, y + height);
            pf[10] = new PointF(x, y + height);
            path.AddPolygon(pf);
            return path;
        }

        /// <summary>
        /// Vertical counterpart of RightArrowCallout: the arrow hangs from the box's bottom edge
        /// and points down. arrowHeight is the height divided by adjust value 3 (default 0.66019),
        /// and rDis multiplies it back, so the box keeps the label's height and the arrow extends
        /// below the label. Example: a 60 x 30 label gives arrowHeight ≈ 45.44, min = 45.44 and
        /// each arrow size ≈ 11.36.
        /// </summary>
        private GraphicsPath DownArrowCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float x = rect.X;
            float y = rect.Y;
            float width = rect.Width;
            float arrowHeight = 0;
            float rArrowHead = 0;
            float rArrowWidth = 0;
            float rArrowHeight = 0;
            float rDis = 0;
            float height = rect.Height;
            float dis = 0;
            float aDis = 0;
            float aArrowWidth = 0;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Same roles as in RightArrowCallout with the axes swapped: value 3 is the ratio
                // of box height to total height including the arrow.
                arrowHeight = height / Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);

                float min = Math.Min(width, arrowHeight);
                rArrowHead = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                rArrowWidth = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);
                rArrowHeight = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value);
                rDis = arrowHeight * Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);
            }
            else
            {
                arrowHeight = height / 0.66019f;

                float min = Math.Min(width, arrowHeight);
                rArrowHead = min * 0.25f;
                rArrowWidth = min * 0.25f;
                rArrowHeight = min * 0.25f;
                rDis = arrowHeight * 0.66019f;
            }
            // From here height is the box height and arrowHeight the full extent including the
            // tip; dis is where the head starts, and aDis and aArrowWidth measure in from the left
            // side to the edges of the head and the shaft. In the example the shaft spans x +
            // 24.32 to x + 35.68 and the tip sits at y + 45.44.
            height = rDis;
            dis = arrowHeight - rArrowHeight;
            aDis = width / 2 - rArrowWidth;
            aArrowWidth = width / 2 - rArrowHead / 2;

            // The points run down the left side, in along the box bottom to the shaft, down to the
            // head, to the tip at the horizontal center, back up the other side of the shaft and
            // out to the top-right corner.
            PointF[] pf = new PointF[11];
            GraphicsPath path = new GraphicsPath();
            pf[0] = new PointF(x, y);
            pf[1] = new PointF(x, y + height);
            pf[2] = new PointF(x + aArrowWidth, y + height);
            pf[3] = new PointF(x + aArrowWidth, y + dis);
            pf[4] = new PointF(x + aDis, y + dis);
            pf[5] = new PointF(x + width / 2f, y + arrowHeight);
            pf[6] = new PointF(x + width - aDis, y + dis);
            pf[7] = new PointF(x + width - aArrowWidth, y + dis);
            pf[8] = new PointF(x + width - aArrowWidth, y + height);
            pf[9] = new PointF(x + width, y + height);
            pf[10] = new PointF(x + width, y);
            path.AddPolygon(pf);
            return path;
        }

        /// <summary>
        /// Mirror of RightArrowCallout with the arrow on the left. The same sizes are computed;
        /// then x is moved left by the arrow's overhang, so the box still covers the label's own
        /// span and the tip lies to the left of it.
        /// </summary>
        private GraphicsPath LeftArrowCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float x = rect.X;
            float y = rect.Y;
            float arrowWidth = 0;
            float height = rect.Height;
            float rArrowHead = 0;
            float rArrowWidth = 0;
            float rArrowHeight = 0;
            float rDis = 0;
            float width = rect.Width;
            float dis = 0;
            float aDis = 0;
            float aArrowWidth = 0;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Adjust values have the same roles as in RightArrowCallout.
                arrowWidth = width / Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);
                float min = Math.Min(arrowWidth, height);
                rArrowHead = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                rArrowWidth = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);
                rArrowHeight = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value);
                rDis = arrowWidth * Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);
            }
            else
            {
                arrowWidth = width / 0.64616f;
                float min = Math.Min(arrowWidth, height);
                rArrowHead = min * 0.25f;
                rArrowWidth = min * 0.25f;
                rArrowHeight = min * 0.25f;
                rDis = arrowWidth * 0.64616f;
            }
            // Uses the label width before the next line overwrites it with rDis. Example: width
            // 100 and arrowWidth 154.76 move x left by 54.76; the box then spans x + 54.76 to x +
            // 154.76, which are the original label's left and right edges.
            x -= arrowWidth - width;
            width = rDis;//矩形宽度
            dis = arrowWidth - rArrowHeight;
            aDis = height / 2 - rArrowWidth;//指向部分的高度的一半
            aArrowWidth = height / 2 - rArrowHead / 2;

            GraphicsPath path = new GraphicsPath();
            // The points start at the box's top-left, go around its right side to the bottom-left,
            // then along the shaft to the base of the head at x + rArrowHeight, out to the tip at
            // the far-left x, and back along the upper half.
            PointF[] pf = new PointF[11];

            pf[0] = new PointF(x + arrowWidth - width, y);
            pf[1] = new PointF(x + arrowWidth, y);
            pf[2] = new PointF(x + arrowWidth, y + height);
            pf[3] = new PointF(x + arrowWidth - width, y + height);
            pf[4] = new PointF(x + arrowWidth - width, y + height - aArrowWidth);
            pf[5] = new PointF(x + rArrowHeight, y + height - aArrowWidth);
            pf[6] = new PointF(x + rArrowHeight, y + height - aDis);
            pf[7] = new PointF(x, y + height / 2f);
            pf[8] = new PointF(x + rArrowHeight, y + aDis);
            pf[9] = new PointF(x + rArrowHeight, y + aArrowWidth);
            pf[10] = new PointF(x + arrowWidth - width, y + aArrowWidth);

            path.AddPolygon(pf);
            return path;
        }

        /// <summary>
        /// Mirror of DownArrowCallout with the arrow on top pointing up; y is moved up by the
        /// arrow's overhang, so the box keeps the label's vertical span and the tip lies above it.
        /// </summary>
        private GraphicsPath UpArrowCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float x = rect.X;
            float y = rect.Y;
            float width = rect.Width;
            float arrowHeight = 0;
            float rArrowHead = 0;
            float rArrowWidth = 0;
            float rArrowHeight = 0;
            float rDis = 0;
            float height = rect.Height;
            float dis = 0;
            float aDis = 0;
            float aArrowWidth = 0;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Adjust values have the same roles as in DownArrowCallout.
                arrowHeight = height / Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);

                float min = Math.Min(width, arrowHeight);
                rArrowHead = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                rArrowWidth = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);
                rArrowHeight = min * Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value);
                rDis = arrowHeight * Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value);
            }
            else
            {
                arrowHeight = height / 0.66019f;

                float min = Math.Min(width, arrowHeight);
                rArrowHead = min * 0.25f;
                rArrowWidth = min * 0.25f;
                rArrowHeight = min * 0.25f;
                rDis = arrowHeight * 0.66019f;
            }
            // Computed while height is still the label height. For example, height 30 and
            // arrowHeight 45.44 move y up by 15.44, and the box then spans y + 15.44 to y + 45.44,
            // the original top and bottom.
            y -= arrowHeight - height;
            height = rDis;
            dis = arrowHeight - rArrowHeight;
            aDis = width / 2 - rArrowWidth;
            aArrowWidth = width / 2 - rArrowHead / 2;

            PointF[] pf = new PointF[11];
            GraphicsPath path = new GraphicsPath();

            // The points run from the box's top-left along the top to the shaft, up to the base of
            // the head at y + rArrowHeight, to the tip at the top center, back down the other
            // side, then around the box's right and bottom edges.
            pf[0] = new PointF(x, y + arrowHeight - height);
            pf[1] = new PointF(x + aArrowWidth, y + arrowHeight - height);
            pf[2] = new PointF(x + aArrowWidth, y + rArrowHeight);
            pf[3] = new PointF(x + aDis, y + rArrowHeight);
            pf[4] = new PointF(x + width / 2f, y);
            pf[5] = new PointF(x + width - aDis, y + rArrowHeight);
            pf[6] = new PointF(x + width - aArrowWidth, y + rArrowHeight);
            pf[7] = new PointF(x + width - aArrowWidth, y + arrowHeight - height);
            pf[8] = new PointF(x + width, y + arrowHeight - height);
            pf[9] = new PointF(x + width, y + arrowHeight);
            pf[10] = new PointF(x, y + arrowHeight);
            path.AddPolygon(pf);
            return path;
        }

        /// <summary>
        /// Builds a rectangle with a triangular pointer. The tip comes from adjust values 0 and 1,
        /// which are offsets from the center as fractions of width and height, or from the label's
        /// adjust point. A tip inside the box gives a plain rectangle. Otherwise the tip's
        /// direction picks one of eight sectors, which fixes the side that carries the pointer's
        /// base and whether the box has to be offset from a tip lying beyond its left or top edge.
        /// </summary>
        private GraphicsPath WedgeRectCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);

            GraphicsPath path = new GraphicsPath();

            // dis1 and dis2 are the tip's horizontal and vertical distances from the box side
            // farther from it: a tip right of the center sits at rect.X + dis1, one left of it at
            // rect.X + rect.Width - dis1. Each exceeds the box size only when the tip lies outside
            // the box on that axis.
            float dis1 = 0;
            float dis2 = 0;

            float adj1 = 0;
            float adj2 = 0;

            PointF[] pts = new PointF[7];

            PointF centerPoint = PointF.Empty;
            centerPoint.X = rect.X + rect.Width / 2;
            centerPoint.Y = rect.Y + rect.Height / 2;

            PointF adjustPoint = _datalabel.AdjustPoint;

            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);

                dis1 = rect.Width / 2 + rect.Width * Math.Abs(adj1);
                dis2 = rect.Height / 2 + rect.Height * Math.Abs(adj2);

                // The tip is placed relative to the center; for example, adj1 = 0.25 on a width of
                // 100 puts it 25 right of the center.
                adjustPoint.X = centerPoint.X + rect.Width * adj1;
                adjustPoint.Y = centerPoint.Y + rect.Height * adj2;
                // A tip left of or above the box moves the box's origin onto it. The sector
                // branches then add dif1 = dis1 - Width or dif2 = dis2 - Height, which equals the
                // gap between the tip and the box, so the box is drawn where it was while the
                // polygon coordinates are measured from the tip.
                if (adjustPoint.X < rect.X)
                    rect.X = adjustPoint.X;
                if (adjustPoint.Y < rect.Y)
                    rect.Y = adjustPoint.Y;

            }
            else
            {
                // Default tip: straight below the center at 1.6 box heights, so dis1 = Width / 2
                // and dis2 = 2.1 x Height.
                adj1 = 0f;
                adj2 = 1.6f;
                dis1 = rect.Width / 2 + rect.Width * Math.Abs(adj1);
                dis2 = rect.Height / 2 + rect.Height * Math.Abs(adj2);
                // An adjust point replaces the default tip: the distances come from its offsets to
                // the center, and the signs of adj1 and adj2 record which side it lies on.
                if (!adjustPoint.IsEmpty)
                {
                    dis1 = rect.Width / 2 + Math.Abs(adjustPoint.X - centerPoint.X);
                    dis2 = rect.Height / 2 + Math.Abs(adjustPoint.Y - centerPoint.Y);
                    adj1 = (dis1 - rect.Width / 2) / rect.Width;
                    // A point counts as left of the center unless its X exceeds the center by more
                    // than 0.2, and as above it unless its Y exceeds the center by more than 0.5;
                    // after this, adj1 and adj2 are used only for their signs when the sector is
                    // chosen.
                    if (adjustPoint.X < centerPoint.X + 0.2f)
                    {
                        adj1 = -adj1;
                    }

                    adj2 = (dis2 - rect.Height / 2) / rect.Height;
                    if (adjustPoint.Y < centerPoint.Y + 0.5f)
                    {
                        adj2 = -adj2;
                    }
                    if (adjustPoint.X < rect.X)
                        rect.X = adjustPoint.X;
                    if (adjustPoint.Y < rect.Y)
                        rect.Y = adjustPoint.Y;

                }
            }

            // With the tip inside the box on both axes, no pointer is drawn.
            if (dis1 <= rect.Width && dis2 <= rect.Height)
            {
                path.AddRectangle(rect);
                return path;
            }

            // Angle in degrees between the vertical and the box's diagonal, atan(Width / Height).
            // For 100 x 40 it is about 68.2, so 90 - jiajiao ≈ 21.8 is the diagonal's angle from
            // the horizontal and separates pointers on the right side from pointers on the bottom.
            float jiajiao = (float)(Math.Atan(rect.Width / rect.Height) * 180 / Math.PI);

            // The angle is atan(dis2 / dis1) placed in a quadrant by the signs of adj1 and adj2,
            // with Y growing downward: 0 to 90 is lower right, 90 to 180 lower left, 180 to 270
            // upper left and 270 to 360 upper right. A zero adj1 with a positive adj2 counts as
            // lower left. Default example: dis1 = 50 and dis2 = 84 give 180 - 59.2 = 120.8.
            float angle = 0;
            if (adj1 > 0 && adj2 > 0)
            {
                angle = (float)(Math.Atan((dis2) / (dis1)) * 180 / Math.PI);
            }
            else if (adj1 <= 0 && adj2 > 0)
            {
                angle = 180 - (float)(Math.Atan(dis2 / dis1) * 180 / Math.PI);
            }
            else if (adj1 < 0 && adj2 <= 0)
            {
                angle = 180 + (float)(Math.Atan(dis2 / dis1) * 180 / Math.PI);
            }
            else
            {
                angle = 360 - (float)(Math.Atan(dis2 / dis1) * 180 / Math.PI);
            }

            ///范围：[0,90-jiajiao]
            if (angle >= 0 && angle <= 90 - jiajiao)
            {
                // Shallow lower-right tip: the pointer's base sits on the right side between 58%
                // and 83% of the height. The points start at the tip and go around the box
                // corners, and AddPolygon closes back to the tip.
                pts[0] = new PointF(rect.X + dis1, rect.Y + dis2);
                pts[1] = new PointF(rect.X + rect.Width, rect.Y + rect.Height *
                    0.83f);
                pts[2] = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
                pts[3] = new PointF(rect.X, rect.Y + rect.Height);
                pts[4] = new PointF(rect.X, rect.Y);
                pts[5] = new PointF(rect.X + rect.Width, rect.Y);
                pts[6] = new PointF(rect.X + rect.Width, rect.Y + rect.Height *
                    0.58f);
            }
            else if (angle >= 90 - jiajiao && angle <= 90)///范围：[90-jiajiao,90]
            {
                // Steep lower-right tip: the base sits on the bottom between 58% and 83% of the
                // width.
                pts[0] = new PointF(rect.X + dis1, rect.Y + dis2);
                pts[1] = new PointF(rect.X + rect.Width * 0.58f, rect.Y + rect.Height);
                pts[2] = new PointF(rect.X, rect.Y + rect.Height);
                pts[3] = new PointF(rect.X, rect.Y);
                pts[4] = new PointF(rect.X + rect.Width, rect.Y);
                pts[5] = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
                pts[6] = new PointF(rect.X + rect.Width * 0.83f, rect.Y + rect.Height);
            }
            else if (angle > 90 && angle <= 90 + jiajiao)
            {
                // Steep lower-left tip, with the base on the bottom between 17% and 42% of the
                // width. When dis1 exceeds the width the tip lies left of the box, rect.X was
                // moved onto it, and dif1 shifts the box back to the right.
                if (dis1 > rect.Width)
                {
                    float dif1 = dis1 - rect.Width;
                    pts[0] = new PointF(rect.X, dis2 + rect.Y);
                    pts[1] = new PointF(dif1 + 0.17f * rect.Width + rect.X, rect.Height + rect.Y);
                    pts[2] = new PointF(dif1 + rect.X, rect.Height + rect.Y);
                    pts[3] = new PointF(dif1 + rect.X, rect.Y);
                    pts[4] = new PointF(dis1 + rect.X, rect.Y);
                    pts[5] = new PointF(dis1 + rect.X, rect.Height + rect.Y);
                    pts[6] = new PointF(dif1 + 0.42f * rect.Width + rect.X, rect.Height + rect.Y);
                }
                else
                {
                    // Tip within the box's horizontal span: rect was not moved, and the tip's x is
                    // rect.X + Width - dis1. Default example for 100 x 40: tip at x + 50, y + 84,
                    // base from x + 17 to x + 42.
                    pts[0] = new PointF(rect.X + rect.Width - dis1, dis2 + rect.Y);
                    pts[1] = new PointF(0.17f * rect.Width + rect.X, rect.Height + rect.Y);
                    pts[2] = new PointF(rect.X, rect.Height + rect.Y);
                    pts[3] = new PointF(rect.X, rect.Y);
                    pts[4] = new PointF(rect.Width + rect.X, rect.Y);
                    pts[5] = new PointF(rect.Width + rect.X, rect.Height + rect.Y);
                    pts[6] = new PointF(0.42f * rect.Width + rect.X, rect.Height + rect.Y);
                }

            }
            else if (angle >= 90 + jiajiao && angle <= 180)
            {

                // Shallow lower-left tip: the base sits on the box's left side, dif1 to the right
                // of the moved origin, between 58% and 83% of the height.
                float dif1 = dis1 - rect.Width;
                pts[0] = new PointF(rect.X, dis2 + rect.Y);
                pts[1] = new PointF(dif1 + rect.X, rect.Height * 0.58f + rect.Y);
                pts[2] = new PointF(dif1 + rect.X, rect.Y);
                pts[3] = new PointF(dis1 + rect.X, rect.Y);
                pts[4] = new PointF(dis1 + rect.X, rect.Y + rect.Height);
                pts[5] = new PointF(dif1 + rect.X, rect.Height + rect.Y);
                pts[6] = new PointF(dif1 + rect.X, rect.Height * 0.83f + rect.Y);

            }
            else if (angle > 180 && angle <= 180 + (90 - jiajiao))
            {
                // Shallow upper-left tip, with the base on the left side between 17% and 42% of
                // the height. When dis2 exceeds the height the tip is above the box and both
                // origin coordinates were moved onto it, so dif1 and dif2 shift the box back.
                if (dis2 > rect.Height)
                {
                    float dif1 = dis1 - rect.Width;
                    float dif2 = dis2 - rect.Height;
                    pts[0] = new PointF(rect.X, rect.Y);
                    pts[1] = new PointF(dif1 + rect.X, rect.Height * 0.17f + dif2 + rect.Y);
                    pts[2] = new PointF(dif1 + rect.X, dif2 + rect.Y);
                    pts[3] = new PointF(dis1 + rect.X, dif2 + rect.Y);
                    pts[4] = new PointF(dis1 + rect.X, rect.Y + dis2);
                    pts[5] = new PointF(dif1 + rect.X, dis2 + rect.Y);
                    pts[6] = new PointF(dif1 + rect.X, rect.Height * 0.42f + dif2 + rect.Y);
                }
                else
                {
                    float dif1 = dis1 - rect.Width;
                    // Tip within the box's vertical span: only X was moved, and the tip's y is
                    // rect.Y + Height - dis2.
                    pts[0] = new PointF(rect.X, rect.Height - dis2 + rect.Y);
                    pts[1] = new PointF(dif1 + rect.X, rect.Height * 0.17f + rect.Y);
                    pts[2] = new PointF(dif1 + rect.X, rect.Y);
                    pts[3] = new PointF(dis1 + rect.X, rect.Y);
                    pts[4] = new PointF(dis1 + rect.X, rect.Y + rect.Height);
                    pts[5] = new PointF(dif1 + rect.X, rect.Height + rect.Y);
                    pts[6] = new PointF(dif1 + rect.X, rect.Height * 0.42f + rect.Y);
                }
            }
            else if (angle >= 180 + (90 - jiajiao) && angle <= 270)
            {
                // Steep upper-left tip: the base sits on the top side between 17% and 42% of the
                // width, offset by dif1 and dif2 when the tip is left of the box.
                if (dis1 > rect.Width)
                {
                    float dif1 = dis1 - rect.Width;
                    float dif2 = dis2 - rect.Height;
                    pts[0] = new PointF(rect.X, rect.Y);
                    pts[1] = new PointF(dif1 + 0.42f * rect.Width + rect.X, dif2 + rect.Y);
                    pts[2] = new PointF(dis1 + rect.X, dif2 + rect.Y);
                    pts[3] = new PointF(dis1 + rect.X, dis2 + rect.Y);
                    pts[4] = new PointF(dif1 + rect.X, rect.Y + dis2);
                    pts[5] = new PointF(dif1 + rect.X, dif2 + rect.Y);
                    pts[6] = new PointF(dif1 + 0.17f * rect.Width + rect.X, dif2 + rect.Y);
                }
                else
                {
                    // Tip within the horizontal span: only Y was moved, so the box keeps rect.X,
                    // is shifted down by dif2, and the tip's x is rect.X + Width - dis1.
                    float dif2 = dis2 - rect.Height;
                    pts[0] = new PointF(rect.X + rect.Width - dis1, rect.Y);
                    pts[1] = new PointF(0.42f * rect.Width + rect.X, dif2 + rect.Y);
                    pts[2] = new PointF(rect.Width + rect.X, dif2 + rect.Y);
                    pts[3] = new PointF(rect.Width + rect.X, dis2 + rect.Y);
                    pts[4] = new PointF(rect.X, rect.Y + dis2);
                    pts[5] = new PointF(rect.X, dif2 + rect.Y);
                    pts[6] = new PointF(rect.Width * 0.17f + rect.X, dif2 + rect.Y);
                }
            }
            else if (angle > 270 && angle <= 270 + jiajiao)
            {
                // Steep upper-right tip: only Y can have moved; the base sits on the top side
                // between 58% and 83% of the width, with the tip at rect.X + dis1 on the moved
                // top.
                float dif2 = dis2 - rect.Height;
                pts[0] = new PointF(rect.X + dis1, rect.Y);
                pts[1] = new PointF(0.83f * rect.Width + rect.X, dif2 + rect.Y);
                pts[2] = new PointF(rect.Width + rect.X, dif2 + rect.Y);
                pts[3] = new PointF(rect.Width + rect.X, dis2 + rect.Y);
                pts[4] = new PointF(rect.X, rect.Y + dis2);
                pts[5] = new PointF(rect.X, dif2 + rect.Y);
                pts[6] = new PointF(0.58f * rect.Width + rect.X, dif2 + rect.Y);

            }
            else if (angle >= 270 + jiajiao && angle <= 360)
            {
                // Shallow upper-right tip: the base sits on the right side between 17% and 42% of
                // the height, offset by dif2 when the tip is above the box.
                if (dis2 > rect.Height)
                {
                    float dif2 = dis2 - rect.Height;
                    pts[0] = new PointF(rect.X + dis1, rect.Y);
                    pts[1] = new PointF(rect.Width + rect.X, 0.42f * rect.Height + dif2 + rect.Y);
                    pts[2] = new PointF(rect.Width + rect.X, dis2 + rect.Y);
                    pts[3] = new PointF(rect.X, dis2 + rect.Y);
                    pts[4] = new PointF(rect.X, rect.Y + dif2);
                    pts[5] = new PointF(rect.Width + rect.X, dif2 + rect.Y);
                    pts[6] = new PointF(rect.Width + rect.X, dif2 + rect.Height * 0.17f + rect.Y);
                }
                else
                {
                    // Tip within the vertical span: the box is not moved and the tip sits at
                    // rect.Y + Height - dis2.
                    pts[0] = new PointF(rect.X + dis1, rect.Y + rect.Height - dis2);
                    pts[1] = new PointF(rect.Width + rect.X, 0.42f * rect.Height + rect.Y);
                    pts[2] = new PointF(rect.Width + rect.X, rect.Height + rect.Y);
                    pts[3] = new PointF(rect.X, rect.Height + rect.Y);
                    pts[4] = new PointF(rect.X, rect.Y);
                    pts[5] = new PointF(rect.Width + rect.X, rect.Y);
                    pts[6] = new PointF(rect.Width + rect.X, rect.Height * 0.17f + rect.Y);
                }
            }
            // AddPolygon closes the outline from the last base point back to the first point.
            path.AddPolygon(pts);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Rounded version of WedgeRectCallout over the ellipse-bounding box from GetOutEllipsRect.
        /// The same tip, distance, sector and offset rules apply, but the box is traced with four
        /// corner arcs of radius 15% of the shorter side, and the pointer is spliced into the
        /// outline as two lines between the arcs on either side of its edge. Here pts[1] is the tip
        /// and pts[0] and pts[2] are the base points in drawing order.
        /// </summary>
        private GraphicsPath WedgeRoundRectCallout()
        {

            RectangleF rect = UtilDrawing.DeepClone(_rect);

            // Tip offsets from adjust values are fractions of this enlarged box, so the same
            // values reach farther than they do in WedgeRectCallout.
            rect = GetOutEllipsRect(rect);

            GraphicsPath path = new GraphicsPath();

            float dis1 = 0;
            float dis2 = 0;
            float adj1 = 0;
            float adj2 = 0;

            PointF[] pts = new PointF[7];

            PointF centerPoint = PointF.Empty;
            centerPoint.X = rect.X + rect.Width / 2;
            centerPoint.Y = rect.Y + rect.Height / 2;

            PointF adjustPoint = _datalabel.AdjustPoint;

            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Adjust values 0 and 1 are read the same way as in WedgeRectCallout, but against
                // the enlarged box.
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);

                dis1 = rect.Width / 2 + rect.Width * Math.Abs(adj1);
                dis2 = rect.Height / 2 + rect.Height * Math.Abs(adj2);

                adjustPoint.X = centerPoint.X + rect.Width * adj1;
                adjustPoint.Y = centerPoint.Y + rect.Height * adj2;
                if (adjustPoint.X < rect.X)
                    rect.X = adjustPoint.X;
                if (adjustPoint.Y < rect.Y)
                    rect.Y = adjustPoint.Y;

            }
            else
            {
                adj1 = 0f;
                adj2 = 1.6f;
                dis1 = rect.Width / 2 + rect.Width * Math.Abs(adj1);
                dis2 = rect.Height / 2 + rect.Height * Math.Abs(adj2);

                if (!adjustPoint.IsEmpty)
                {
                    dis1 = rect.Width / 2 + Math.Abs(adjustPoint.X - centerPoint.X);
                    dis2 = rect.Height / 2 + Math.Abs(adjustPoint.Y - centerPoint.Y);
                    adj1 = (dis1 - rect.Width / 2) / rect.Width;
                    // Unlike WedgeRectCallout, the side tests here use the exact center with no
                    // margin.
                    if (adjustPoint.X < centerPoint.X)
                    {
                        adj1 = -adj1;
                    }

                    adj2 = (dis2 - rect.Height / 2) / rect.Height;
                    if (adjustPoint.Y < centerPoint.Y)
                    {
                        adj2 = -adj2;
                    }
                    if (adjustPoint.X < rect.X)
                        rect.X = adjustPoint.X;
                    if (adjustPoint.Y < rect.Y)
                        rect.Y = adjustPoint.Y;

                }
            }

            // A tip inside the enlarged box on both axes gives a plain rectangle with square
            // corners, not a rounded one.
            if (dis1 <= rect.Width && dis2 <= rect.Height)
            {
                path.AddRectangle(rect);
                return path;
            }

            // The same sector split as WedgeRectCallout; the enlargement scales both sides by the
            // same factor, so this angle equals the one for the label box.
            float jiajiao = (float)(Math.Atan(rect.Width / rect.Height) * 180 / Math.PI);

            float angle = 0;
            if (adj1 > 0 && adj2 > 0)
            {
                angle = (float)(Math.Atan((dis2) / (dis1)) * 180 / Math.PI);
            }
            else if (adj1 <= 0 && adj2 > 0)
            {
                angle = 180 - (float)(Math.Atan(dis2 / dis1) * 180 / Math.PI);
            }
            else if (adj1 < 0 && adj2 <= 0)
            {
                angle = 180 + (float)(Math.Atan(dis2 / dis1) * 180 / Math.PI);
            }
            else
            {
                angle = 360 - (float)(Math.Atan(dis2 / dis1) * 180 / Math.PI);
            }

            // Diameter of the corner arcs: twice a radius of 0.15 times the shorter side. Example:
            // the 141.42 x 56.57 box grown from a 100 x 40 label gets 2 x 56.57 x 0.15 ≈ 16.97.
            float minorValue = 2 * Math.Min(rect.Width, rect.Height) * 0.15f;

            ///范围：[0,90-jiajiao]
            if (angle >= 0 && angle <= 90 - jiajiao)
            {

                // Shallow lower-right tip: after the top-right arc the outline runs down the right
                // side to 58% of the height, out to the tip, back at 83%, and on to the
                // bottom-right arc. GraphicsPath joins each arc to the next piece with a straight
                // line.
                SizeF size = new SizeF(minorValue, minorValue);
                RectangleF arcRect = new RectangleF(rect.Location, size);
                pts[0] = new PointF(rect.X + rect.Width, rect.Y + rect.Height *
                    0.58f);
                pts[1] = new PointF(rect.X + dis1, rect.Y + dis2);
                pts[2] = new PointF(rect.X + rect.Width, rect.Y + rect.Height *
                    0.83f);
                path.AddArc(arcRect, 180, 90);
                arcRect.X = rect.Right - minorValue;
                path.AddArc(arcRect, 270, 90);
                path.AddLine(pts[0], pts[1]);
                path.AddLine(pts[1], pts[2]);
                arcRect.Y = rect.Bottom - minorValue;
                path.AddArc(arcRect, 0, 90);
                arcRect.X = rect.Left;
                path.AddArc(arcRect, 90, 90);
            }
            else if (angle >= 90 - jiajiao && angle <= 90)///范围：[90-jiajiao,90]
            {
                // Steep lower-right tip: the pointer is inserted after the bottom-right arc and
                // runs right to left along the bottom, from 83% to 58% of the width.
                SizeF size = new SizeF(minorValue, minorValue);
                RectangleF arcRect = new RectangleF(rect.Location, size);
                pts[0] = new PointF(rect.X + rect.Width * 0.83f, rect.Y + rect.Height);
                pts[1] = new PointF(rect.X + dis1, rect.Y + dis2);
                pts[2] = new PointF(rect.X + rect.Width * 0.58f, rect.Y + rect.Height);
                path.AddArc(arcRect, 180, 90);
                arcRect.X = rect.Right - minorValue;
                path.AddArc(arcRect, 270, 90);
                arcRect.Y = rect.Bottom - minorValue;
                path.AddArc(arcRect, 0, 90);
                path.AddLine(pts[0], pts[1]);
                path.AddLine(pts[1], pts[2]);
                arcRect.X = rect.Left;
                path.AddArc(arcRect, 90, 90);
            }
            else if (angle > 90 && angle <= 90 + jiajiao)
            {
                if (dis1 > rect.Width)
                {
                    // Tip left of the box: the origin was moved onto it, so every arc square and
                    // base point is shifted right by difX to keep the box in place.
                    SizeF size = new SizeF(minorValue, minorValue);
                    float difX = dis1 - rect.Width;
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    pts[0] = new PointF(difX + 0.42f * rect.Width + rect.X, rect.Height + rect.Y);
                    pts[1] = new PointF(rect.X, dis2 + rect.Y);
                    pts[2] = new PointF(difX + 0.17f * rect.Width + rect.X, rect.Height + rect.Y);
                    arcRect.X += difX;
                    path.AddArc(arcRect, 180, 90);
                    arcRect.X = rect.Right - minorValue + difX;
                    path.AddArc(arcRect, 270, 90);
                    arcRect.Y = rect.Bottom - minorValue;
                    path.AddArc(arcRect, 0, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                    arcRect.X = rect.Left + difX;
                    path.AddArc(arcRect, 90, 90);
                }
                else
                {
                    // Tip within the horizontal span: no shift is needed, and the base runs from
                    // 42% to 17% of the width along the bottom, after the bottom-right arc.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    pts[0] = new PointF(0.42f * rect.Width + rect.X, rect.Height + rect.Y);
                    pts[1] = new PointF(rect.X + rect.Width - dis1, dis2 + rect.Y);
                    pts[2] = new PointF(0.17f * rect.Width + rect.X, rect.Height + rect.Y);
                    path.AddArc(arcRect, 180, 90);
                    arcRect.X = rect.Right - minorValue;
                    path.AddArc(arcRect, 270, 90);
                    arcRect.Y = rect.Bottom - minorValue;
                    path.AddArc(arcRect, 0, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                    arcRect.X = rect.Left;
                    path.AddArc(arcRect, 90, 90);
                }
            }
            else if (angle >= 90 + jiajiao && angle <= 180)
            {

                // Shallow lower-left tip: all four arcs come first, shifted by difX, and the
                // pointer goes up the left side from 83% to 58% of the height. CloseFigure then
                // joins the last base point to the start of the top-left arc.
                float difX = dis1 - rect.Width;
                SizeF size = new SizeF(minorValue, minorValue);
                RectangleF arcRect = new RectangleF(rect.Location, size);
                pts[0] = new PointF(difX + rect.X, rect.Height * 0.83f + rect.Y);
                pts[1] = new PointF(rect.X, dis2 + rect.Y);
                pts[2] = new PointF(difX + rect.X, rect.Height * 0.58f + rect.Y);
                arcRect.X += difX;
                path.AddArc(arcRect, 180, 90);
                arcRect.X = rect.Right - minorValue + difX;
                path.AddArc(arcRect, 270, 90);
                arcRect.Y = rect.Bottom - minorValue;
                path.AddArc(arcRect, 0, 90);
                arcRect.X = rect.Left + difX;
                path.AddArc(arcRect, 90, 90);
                path.AddLine(pts[0], pts[1]);
                path.AddLine(pts[1], pts[2]);

            }
            else if (angle > 180 && angle <= 180 + (90 - jiajiao))
            {
                if (dis2 > rect.Height)
                {
                    // Shallow upper-left tip above the box: both origin coordinates were moved
                    // onto the tip, so the arcs are offset by difX and difY, and the pointer goes
                    // up the left side from 42% to 17% of the height.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    float difX = dis1 - rect.Width;
                    float difY = dis2 - rect.Height;
                    pts[0] = new PointF(difX + rect.X, rect.Height * 0.42f + difY + rect.Y);
                    pts[1] = new PointF(rect.X, rect.Y);
                    pts[2] = new PointF(difX + rect.X, rect.Height * 0.17f + difY + rect.Y);
                    arcRect.X += difX;
                    arcRect.Y += difY;
                    path.AddArc(arcRect, 180, 90);
                    arcRect.X = rect.Right - minorValue + difX;
                    path.AddArc(arcRect, 270, 90);
                    arcRect.Y = rect.Bottom - minorValue + difY;
                    path.AddArc(arcRect, 0, 90);
                    arcRect.X = rect.Left + difX;
                    path.AddArc(arcRect, 90, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                }
                else
                {
                    // Tip within the vertical span: only X was moved, and the tip's y is rect.Y +
                    // Height - dis2.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    float difX = dis1 - rect.Width;
                    pts[0] = new PointF(difX + rect.X, rect.Height * 0.42f + rect.Y);
                    pts[1] = new PointF(rect.X, rect.Height - dis2 + rect.Y);
                    pts[2] = new PointF(difX + rect.X, rect.Height * 0.17f + rect.Y);
                    arcRect.X += difX;
                    path.AddArc(arcRect, 180, 90);
                    arcRect.X = rect.Right - minorValue + difX;
                    path.AddArc(arcRect, 270, 90);
                    arcRect.Y = rect.Bottom - minorValue;
                    path.AddArc(arcRect, 0, 90);
                    arcRect.X = rect.Left + difX;
                    path.AddArc(arcRect, 90, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                }
            }
            else if (angle >= 180 + (90 - jiajiao) && angle <= 270)
            {
                if (dis1 > rect.Width)
                {
                    // Steep upper-left tip left of the box: the pointer is spliced in right after
                    // the top-left arc, along the top from 17% to 42% of the width, with both
                    // offsets applied.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    float difX = dis1 - rect.Width;
                    float difY = dis2 - rect.Height;
                    pts[0] = new PointF(difX + 0.17f * rect.Width + rect.X, difY + rect.Y);
                    pts[1] = new PointF(rect.X, rect.Y);
                    pts[2] = new PointF(difX + 0.42f * rect.Width + rect.X, difY + rect.Y);
                    arcRect.X += difX;
                    arcRect.Y += difY;
                    path.AddArc(arcRect, 180, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                    arcRect.X = rect.Right - minorValue + difX;
                    path.AddArc(arcRect, 270, 90);
                    arcRect.Y = rect.Bottom - minorValue + difY;
                    path.AddArc(arcRect, 0, 90);
                    arcRect.X = rect.Left + difX;
                    path.AddArc(arcRect, 90, 90);
                }
                else
                {
                    // Tip within the horizontal span: only Y was moved, so the arcs shift down by
                    // difY and the tip's x is rect.X + Width - dis1.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    float difY = dis2 - rect.Height;
                    pts[0] = new PointF(rect.Width * 0.17f + rect.X, difY + rect.Y);
                    pts[1] = new PointF(rect.X + rect.Width - dis1, rect.Y);
                    pts[2] = new PointF(0.42f * rect.Width + rect.X, difY + rect.Y);
                    arcRect.Y += difY;
                    path.AddArc(arcRect, 180, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                    arcRect.X = rect.Right - minorValue;
                    path.AddArc(arcRect, 270, 90);
                    arcRect.Y = rect.Bottom - minorValue + difY;
                    path.AddArc(arcRect, 0, 90);
                    arcRect.X = rect.Left;
                    path.AddArc(arcRect, 90, 90);
                }


            }
            else if (angle > 270 && angle <= 270 + jiajiao)
            {
                // Steep upper-right tip: only Y can have moved, and the pointer follows the
                // top-left arc along the top from 58% to 83% of the width, with the tip at rect.X
                // + dis1.
                SizeF size = new SizeF(minorValue, minorValue);
                RectangleF arcRect = new RectangleF(rect.Location, size);
                float difY = dis2 - rect.Height;
                pts[0] = new PointF(0.58f * rect.Width + rect.X, difY + rect.Y);
                pts[1] = new PointF(rect.X + dis1, rect.Y);
                pts[2] = new PointF(0.83f * rect.Width + rect.X, difY + rect.Y);
                arcRect.Y += difY;
                path.AddArc(arcRect, 180, 90);
                path.AddLine(pts[0], pts[1]);
                path.AddLine(pts[1], pts[2]);
                arcRect.X = rect.Right - minorValue;
                path.AddArc(arcRect, 270, 90);
                arcRect.Y = rect.Bottom - minorValue + difY;
                path.AddArc(arcRect, 0, 90);
                arcRect.X = rect.Left;
                path.AddArc(arcRect, 90, 90);
            }
            else if (angle >= 270 + jiajiao && angle <= 360)
            {
                if (dis2 > rect.Height)
                {
                    // Shallow upper-right tip above the box: the arcs shift down by difY and the
                    // pointer follows the top-right arc down the right side, from 17% to 42% of
                    // the height.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    float difX = dis1 - rect.Width;
                    float difY = dis2 - rect.Height;
                    pts[0] = new PointF(rect.Width + rect.X, difY + rect.Height * 0.17f + rect.Y);
                    pts[1] = new PointF(rect.X + dis1, rect.Y);
                    pts[2] = new PointF(rect.Width + rect.X, 0.42f * rect.Height + difY + rect.Y);
                    arcRect.Y += difY;
                    path.AddArc(arcRect, 180, 90);
                    arcRect.X = rect.Right - minorValue;
                    path.AddArc(arcRect, 270, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                    arcRect.Y = rect.Bottom - minorValue + difY;
                    path.AddArc(arcRect, 0, 90);
                    arcRect.X = rect.Left;
                    path.AddArc(arcRect, 90, 90);
                }
                else
                {
                    // Tip within the vertical span: no shift is needed, and the tip sits at rect.Y
                    // + Height - dis2 beside the right side.
                    SizeF size = new SizeF(minorValue, minorValue);
                    RectangleF arcRect = new RectangleF(rect.Location, size);
                    float difX = dis1 - rect.Width;
                    pts[0] = new PointF(rect.Width + rect.X, rect.Height * 0.17f + rect.Y);
                    pts[1] = new PointF(rect.X + dis1, rect.Y + rect.Height - dis2);
                    pts[2] = new PointF(rect.Width + rect.X, 0.42f * rect.Height + rect.Y);
                    path.AddArc(arcRect, 180, 90);
                    arcRect.X = rect.Right - minorValue;
                    path.AddArc(arcRect, 270, 90);
                    path.AddLine(pts[0], pts[1]);
                    path.AddLine(pts[1], pts[2]);
                    arcRect.Y = rect.Bottom - minorValue;
                    path.AddArc(arcRect, 0, 90);
                    arcRect.X = rect.Left;
                    path.AddArc(arcRect, 90, 90);
                }

            }
            // Closes the outline from the last arc or pointer line back to the start of the
            // top-left arc.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Builds an ellipse with a wedge pointing at a tip, over the ellipse-bounding box of the
        /// label. The tip fractions, taken from adjust values 0 and 1 or from defaults that the
        /// adjust point can override, are scaled to integers over 100000 and passed to a
        /// Geometry2D. Its guides, connection sites, handle and single path describe the shape, and
        /// the first path it creates is returned.
        /// </summary>
        private GraphicsPath WedgeEllipseCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            rect = GetOutEllipsRect(rect);

            long longAdj1 = 0, longAdj2 = 0;

            float dis1 = 0;
            float dis2 = 0;
            float adj1 = 0;
            float adj2 = 0;

            PointF centerPoint = PointF.Empty;
            centerPoint.X = rect.X + rect.Width / 2;
            centerPoint.Y = rect.Y + rect.Height / 2;

            PointF adjustPoint = _datalabel.AdjustPoint;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value);
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value);

                // The distances are measured on the enlarged box, as in WedgeRoundRectCallout.
                dis1 = rect.Width / 2 + rect.Width * Math.Abs(adj1);
                dis2 = rect.Height / 2 + rect.Height * Math.Abs(adj2);
            }
            else
            {
                // Defaults as integers over 100000: adj1 = -0.20833 and adj2 = 0.625, a tip left
                // of and below the center.
                longAdj1 = -20833;
                longAdj2 = 62500;

                adj1 = Convert.ToSingle(longAdj1 / 100000f);
                adj2 = Convert.ToSingle(longAdj2 / 100000f);

                dis1 = rect.Width / 2 + rect.Width * Math.Abs(adj1);
                dis2 = rect.Height / 2 + rect.Height * Math.Abs(adj2);

                if (!adjustPoint.IsEmpty)
                {
                    // An adjust point sets the distances from its offsets to the center, and adj1
                    // and adj2 keep those offsets as signed fractions of the box size. For
                    // example, a point 30 right of the center of a box 150 wide gives adj1 = 0.2.
                    dis1 = rect.Width / 2 + Math.Abs(adjustPoint.X - centerPoint.X);
                    dis2 = rect.Height / 2 + Math.Abs(adjustPoint.Y - centerPoint.Y);
                    adj1 = (dis1 - rect.Width / 2) / rect.Width;
                    if (adjustPoint.X < centerPoint.X)
                    {
                        adj1 = -adj1;
                    }

                    adj2 = (dis2 - rect.Height / 2) / rect.Height;
                    if (adjustPoint.Y < centerPoint.Y)
                    {
                        adj2 = -adj2;
                    }
                }

            }
            // Convert.ToInt64 rounds to the nearest integer, so -0.20833 becomes -20833 on the
            // same scale as the default integers.
            longAdj1 = Convert.ToInt64(adj1 * 100000);
            longAdj2 = Convert.ToInt64(adj2 * 100000);
            // With the tip inside the box on both axes, a plain ellipse on the same box is
            // returned and no geometry is built.
            if (dis1 <= rect.Width && dis2 <= rect.Height)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height));
                return path;
            }

            // A single path made of the commands move, line, arc and close, with the normal fill
            // mode.
            PathEx[] pathexs = new PathEx[]
            {
                new PathEx(new PathCommandEx[]{PathCommandEx.MoveTo, PathCommandEx.LineTo, PathCommandEx.ArcTo, PathCommandEx.Close},
                new long[] {-27273042329614L, -27273042329615L, -27273042329623L, -27273042329624L, -27273042329640L, -27273042329641L, -27273042329629L, -27273042329633L },
                0,0,PathFillModeEx.Normal,true,true)
            };
            // The adjust values named adj1 and adj2 carry the tip on the 100000 scale; the guides
            // that follow are named steps built from Multiply, Plus, ArcTangent, Cosine, Sine and
            // IfElse operations.
            Geometry2D geo = new Geometry2D(new AdjustValueEx[]
            {
                new AdjustValueEx("adj1", longAdj1),
                new AdjustValueEx("adj2", longAdj2)
            },
                                                 new GeometryGuideEx[] {
                new GeometryGuideEx("dxPos", GeometryGuideOperationEx.Multiply, -27273042329602L, 27273042316901L, 100000, false),
                new GeometryGuideEx("dyPos", GeometryGuideOperationEx.Multiply, -27273042329603L, 27273042316902L, 100000, false),
                new GeometryGuideEx("xPos", GeometryGuideOperationEx.Plus, -27273042329606L, -27273042329612L, 0, false),
                new GeometryGuideEx("yPos", GeometryGuideOperationEx.Plus, -27273042329607L, -27273042329613L, 0, false),
                new GeometryGuideEx("sdx", GeometryGuideOperationEx.Multiply, -27273042329612L, -27273042329603L, 1, false),
                new GeometryGuideEx("sdy", GeometryGuideOperationEx.Multiply, -27273042329613L, -27273042329602L, 1, false),
                new GeometryGuideEx("pang", GeometryGuideOperationEx.ArcTangent, -27273042329616L, -27273042329617L, 0, false),
                new GeometryGuideEx("stAng", GeometryGuideOperationEx.Plus, -27273042329618L, 11*60000, 0, false),
                new GeometryGuideEx("enAng", GeometryGuideOperationEx.Plus, -27273042329618L, 0, 11*60000, false),
                new GeometryGuideEx("dx1", GeometryGuideOperationEx.Cosine, -27273042329640L, -27273042329619L, 0, false),
                new GeometryGuideEx("dy1", GeometryGuideOperationEx.Sine, -27273042329641L, -27273042329619L, 0, false),
                new GeometryGuideEx("x1", GeometryGuideOperationEx.Plus, -27273042329606L, -27273042329621L, 0, false),
                new GeometryGuideEx("y1", GeometryGuideOperationEx.Plus, -27273042329607L, -27273042329622L, 0, false),
                new GeometryGuideEx("dx2", GeometryGuideOperationEx.Cosine, -27273042329640L, -27273042329620L, 0, false),
                new GeometryGuideEx("dy2", GeometryGuideOperationEx.Sine, -27273042329641L, -27273042329620L, 0, false),
                new GeometryGuideEx("x2", GeometryGuideOperationEx.Plus, -27273042329606L, -27273042329625L, 0, false),
                new GeometryGuideEx("y2", GeometryGuideOperationEx.Plus, -27273042329607L, -27273042329626L, 0, false),
                new GeometryGuideEx("stAng1", GeometryGuideOperationEx.ArcTangent, -27273042329621L, -27273042329622L, 0, false),
                new GeometryGuideEx("enAng1", GeometryGuideOperationEx.ArcTangent, -27273042329625L, -27273042329626L, 0, false),
                new GeometryGuideEx("swAng1", GeometryGuideOperationEx.Plus, -27273042329630L, 0, -27273042329629L, false),
                new GeometryGuideEx("swAng2", GeometryGuideOperationEx.Plus, -27273042329631L, 21600*1000, 0, false),
                new GeometryGuideEx("swAng", GeometryGuideOperationEx.IfElse, -27273042329631L, -27273042329631L, -27273042329632L, false),
                new GeometryGuideEx("idx", GeometryGuideOperationEx.Cosine, -27273042329640L, 45*60000, 0, false),
                new GeometryGuideEx("idy", GeometryGuideOperationEx.Sine, -27273042329641L, 45*60000, 0, false),
                new GeometryGuideEx("il", GeometryGuideOperationEx.Plus, -27273042329606L, 0, -27273042329634L, false),
                new GeometryGuideEx("ir", GeometryGuideOperationEx.Plus, -27273042329606L, -27273042329634L, 0, false),
                new GeometryGuideEx("it", GeometryGuideOperationEx.Plus, -27273042329607L, 0, -27273042329635L, false),
                new GeometryGuideEx("ib", GeometryGuideOperationEx.Plus, -27273042329607L, -27273042329635L, 0, false),
                new GeometryGuideEx("wd2", GeometryGuideOperationEx.Multiply, -27273042329602L, 1, 2, true),
                new GeometryGuideEx("hd2", GeometryGuideOperationEx.Multiply, -27273042329603L, 1, 2, true),
                new GeometryGuideEx("3cd4", GeometryGuideOperationEx.Multiply, -27273042329601L, 3, 4, true),
                new GeometryGuideEx("cd4", GeometryGuideOperationEx.Multiply, -27273042329601L, 1, 4, true)
            },
                                                new ConnectionSite[] {
                new ConnectionSite(-27273042329606L, -27273042329609L, -27273042329642L),
                new ConnectionSite(-27273042329636L, -27273042329638L, -27273042329642L),
                new ConnectionSite(-27273042329636L, -27273042329639L, -27273042329643L),
                new ConnectionSite(-27273042329606L, -27273042329611L, -27273042329643L),
                new ConnectionSite(-27273042329637L, -27273042329639L, -27273042329643L),
                new ConnectionSite(-27273042329610L, -27273042329607L, 0),
                new ConnectionSite(-27273042329637L, -27273042329638L, -27273042329642L),
                new ConnectionSite(-27273042329614L, -27273042329615L, -27273042329618L)
            },
                                                new AdjustHandle[] {
                new AdjustHandle(false, 27273042316901L, -2147483647, 2147483647, 27273042316902L, -2147483647, 2147483647, -27273042329614L, -27273042329615L)
            },
                                                pathexs,
                                                new AdjustmentPoint(-27273042329636L, -27273042329638L),
                                                new AdjustmentPoint(-27273042329637L, -27273042329639L));
            geo.Preset = ShapeTypeEx.Custom;
            // The path elements are created for the enlarged box; only the first is returned, and
            // null comes back when there are none, which Draw then skips.
            GraphicsPath[] gps = geo.CreateShapeElements(rect.X, rect.Y, rect.Width, rect.Height);
            int length = gps.Length;
            if (length > 0)
            {
                return gps[0];
            }
            return null;
        }

        /// <summary>
        /// Returns the bounding box, on the same center, of the ellipse that keeps the rectangle's
        /// aspect ratio and passes through its four corners: each half-size grows by the square
        /// root of two. Example: 100 x 40 at (0, 0) has its center at (50, 20) and becomes about
        /// (-20.71, -8.28, 141.42, 56.57).
        /// </summary>
        private RectangleF GetOutEllipsRect(RectangleF rectangle)
        {
            //外接椭圆算法
            float dis1 = rectangle.Width / 2;
            float dis2 = rectangle.Height / 2;

            float realDis1 = (float)Math.Sqrt(2) * dis1;
            // Scales realDis1 by the height-to-width ratio, which gives the square root of two
            // times the half-height.
            float realDis2 = realDis1 * dis2 / dis1;

            PointF cPoint = PointF.Empty;
            cPoint.X = rectangle.X + rectangle.Width / 2;
            cPoint.Y = rectangle.Y + rectangle.Height / 2;

            return new RectangleF(cPoint.X - realDis1, cPoint.Y - realDis2, 2 * realDis1, 2 * realDis2);
        }

        /// <summary>
        /// Fills the label box and strokes its outline plus one straight leader line. The line's
        /// ends are offsets from the box's top-left, (adj2, adj1) and (adj4, adj3), taken from
        /// adjust values scaled by width and height, or from defaults in which the adjust point
        /// replaces the far end.
        /// </summary>
        private void RenderLineCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float textX = rect.X;
            float textY = rect.Y;
            float textWidth = rect.Width;
            float textHeight = rect.Height;

            float adj1 = 0;
            float adj2 = 0;
            float adj3 = 0;
            float adj4 = 0;

            PointF adjustPoint = _datalabel.AdjustPoint;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Adjust values come in (y, x) pairs, 0 and 1 for the near end and 2 and 3 for the
                // far end, each a fraction of the text height or width.
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value) * textHeight;
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value) * textWidth;
                adj3 = Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value) * textHeight;
                adj4 = Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value) * textWidth;

                // textX and textY become the smallest of the box origin and the two line ends on
                // each axis.
                if (rect.X + adj2 < textX)
                {
                    textX = rect.X + adj2;
                }

                if (rect.X + adj4 < textX)
                {
                    textX = rect.X + adj4;
                }
                if (rect.Y + adj1 < textY)
                {
                    textY = rect.Y + adj1;
                }
                if (rect.Y + adj3 < textY)
                {
                    textY = rect.Y + adj3;
                }
            }
            else
            {

                // Default ends as fractions: the near end at -8.333% of the width and 18.75% of
                // the height, the far end at -38.333% and 112.5%, which puts both left of the box
                // and the far end below its bottom.
                adj1 = 0.1875f * textHeight;
                adj2 = -0.08333f * textWidth;
                adj3 = 1.125f * textHeight;
                adj4 = -0.38333f * textWidth;

                // textX and textY are lowered to the line ends only when there is an adjust point;
                // without one they stay at the box origin, which changes where the box lands
                // below.
                if (!adjustPoint.IsEmpty)
                {
                    // The adjust point becomes the far end, expressed relative to the box's
                    // top-left.
                    adj3 = adjustPoint.Y - rect.Y;
                    adj4 = adjustPoint.X - rect.X;
                    if (rect.X + adj2 < textX)
                    {
                        textX = rect.X + adj2;
                    }

                    if (rect.X + adj4 < textX)
                    {
                        textX = rect.X + adj4;
                    }
                    if (rect.Y + adj1 < textY)
                    {
                        textY = rect.Y + adj1;
                    }
                    if (rect.Y + adj3 < textY)
                    {
                        textY = rect.Y + adj3;
                    }
                }
            }
            // x and x1 are the two ends' X offsets, and y and y1 their Y offsets.
            float x = adj2;
            float x1 = adj4;
            float y = adj1;
            float y1 = adj3;

            // Smallest and largest offsets on each axis; a negative smallest offset becomes
            // needMoveX or needMoveY.
            float min1 = (x > x1 ? x1 : x);
            float max1 = (x < x1 ? x1 : x);
            float min2 = (y > y1 ? y1 : y);
            float max2 = (y < y1 ? y1 : y);

            float needMoveX = 0;
            float outWidth = 0;

            float needMoveY = 0;
            float outHeight = 0;

            if (min1 < 0)
            {
                needMoveX = -min1;
            }

            if (max1 > textWidth)
            {
                outWidth = max1 - textWidth;
            }

            if (max2 > textHeight)
            {
                outHeight = max2 - textHeight;
            }

            if (min2 < 0)
            {
                needMoveY = -min2;
            }

            GraphicsPath path = new GraphicsPath();
            // When textX was lowered, it already includes the most negative X offset, so adding
            // needMoveX brings the box back to rect.X. Default example, 100 x 40 with no adjust
            // point: offsets -8.33 and -38.33 give needMoveX = 38.33 while textX stays at rect.X,
            // so the box is drawn 38.33 right of rect.X and the line runs from (rect.X + 30,
            // rect.Y + 7.5) to (rect.X, rect.Y + 45).
            RectangleF textRect = new RectangleF(textX + needMoveX, textY + needMoveY, textWidth, textHeight);
            path.AddRectangle(textRect);
            Brush b = _datalabel.ChartFrameInternal.AreaInternal.GetBrush(path);
            // The fill is made while the path holds only the rectangle, so the leader line added
            // next is stroked but not filled.
            _graphics.FillPath(b, path);
            // StartFigure keeps the line from being joined to the rectangle's outline.
            path.StartFigure();
            path.AddLine(textX + x + needMoveX, textY + y + needMoveY, textX + x1 + needMoveX, textY + y1 + needMoveY);

            Aspose.Cells.Internal.Rendering.GarmenixPen pen = _datalabel.ChartFrameInternal.BorderInternal.GetPen(path);
            // A single DrawPath strokes both the box outline and the leader with the border pen.
            _graphics.DrawPath(pen, path);
            path.Dispose();

        }

        /// <summary>
        /// Like RenderLineCallout, but the leader bends once: it runs from the start (adj3, adj4)
        /// to the bend (adj5, adj6) and on to the end (adj1, adj2), all offsets from the box's
        /// top-left. The adjust point replaces the end.
        /// </summary>
        private void RenderBentLineCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float textX = rect.X;
            float textY = rect.Y;
            float textWidth = rect.Width;
            float textHeight = rect.Height;

            float adj1 = 0;
            float adj2 = 0;
            float adj3 = 0;
            float adj4 = 0;
            float adj5 = 0;
            float adj6 = 0;

            PointF adjustPoint = _datalabel.AdjustPoint;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Adjust values come in (y, x) pairs, read in reverse into the fields: 0 and 1
                // give the start, 2 and 3 the bend, 4 and 5 the end, each scaled by the text
                // height or width.
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[5].Value) * textWidth;
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[4].Value) * textHeight;
                adj3 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value) * textWidth;
                adj4 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value) * textHeight;
                adj5 = Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value) * textWidth;
                adj6 = Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value) * textHeight;
                // textX and textY drop to the smallest of the box origin and the three points on
                // each axis.
                if (rect.X + adj1 < textX)
                {
                    textX = rect.X + adj1;
                }
                if (rect.X + adj3 < textX)
                {
                    textX = rect.X + adj3;
                }
                if (rect.X + adj5 < textX)
                {
                    textX = rect.X + adj5;
                }

                if (rect.Y + adj2 < textY)
                {
                    textY = rect.Y + adj2;
                }
                if (rect.Y + adj4 < textY)
                {
                    textY = rect.Y + adj4;
                }
                if (rect.Y + adj6 < textY)
                {
                    textY = rect.Y + adj6;
                }
            }
            else
            {
                // Defaults: start at (-8.333% W, 18.75% H), bend at (-16.667% W, 18.75% H), end at
                // (-46.667% W, 112.5% H). The first leg is horizontal, and the second drops below
                // the box.
                adj1 = -0.46667f * textWidth;
                adj2 = 1.125f * textHeight;
                adj3 = -0.08333f * textWidth;
                adj4 = 0.1875f * textHeight;
                adj5 = -0.16667f * textWidth;
                adj6 = 0.1875f * textHeight;

                if (!adjustPoint.IsEmpty)
                {
                    // The adjust point becomes the end of the second leg.
                    adj2 = adjustPoint.Y - rect.Y;
                    adj1 = adjustPoint.X - rect.X;
                    if (rect.X + adj1 < textX)
                    {
                        textX = rect.X + adj1;
                    }
                    if (rect.X + adj3 < textX)
                    {
                        textX = rect.X + adj3;
                    }
                    if (rect.X + adj5 < textX)
                    {
                        textX = rect.X + adj5;
                    }

                    if (rect.Y + adj2 < textY)
                    {
                        textY = rect.Y + adj2;
                    }
                    if (rect.Y + adj4 < textY)
                    {
                        textY = rect.Y + adj4;
                    }
                    if (rect.Y + adj6 < textY)
                    {
                        textY = rect.Y + adj6;
                    }
                }
            }
            float x5 = adj5;
            // The nested conditionals give the minimum and maximum of the three X offsets, and the
            // Y pair below does the same for the three Y offsets. With the defaults at width 100
            // these are -46.67 and -8.33.
            float minX = (x5 > (adj1 > adj3 ? adj3 : adj1) ? (adj1 > adj3 ? adj3 : adj1) : x5);
            float maxX = (x5 < (adj1 < adj3 ? adj3 : adj1) ? (adj1 < adj3 ? adj3 : adj1) : x5);

            float y5 = adj6;
            float minY = (y5 > (adj2 > adj4 ? adj4 : adj2) ? (adj2 > adj4 ? adj4 : adj2) : y5);
            float maxY = (y5 < (adj2 < adj4 ? adj4 : adj2) ? (adj2 < adj4 ? adj4 : adj2) : y5);

            float needMoveX = 0;
            float outWidth = 0;

            float needMoveY = 0;
            float outHeight = 0;

            // As in RenderLineCallout, a negative minimum becomes the shift that brings the box
            // and leader back into place.
            if (minX < 0)
            {
                needMoveX = -minX;
            }

            if (maxX > textWidth)
            {
                outWidth = maxX - textWidth;
            }

            if (maxY > textHeight)
            {
                outHeight = maxY - textHeight;
            }

            if (minY < 0)
            {
                needMoveY = -minY;
            }

            GraphicsPath path = new GraphicsPath();
            // Default example, 100 x 40 with no adjust point: minX = -46.67 gives needMoveX =
            // 46.67 while textX stays at rect.X, so the box is drawn 46.67 right of rect.X and the
            // leader runs through x + 38.33, x + 30 and x + 0.
            RectangleF textRect = new RectangleF(textX + needMoveX, textY + needMoveY, textWidth, textHeight);
            path.AddRectangle(textRect);
            Brush b = _datalabel.ChartFrameInternal.AreaInternal.GetBrush(path);
            // The fill is made before the legs are added, so only the rectangle is filled.
            _graphics.FillPath(b, path);
            path.StartFigure();
            // Both legs are added to one figure, so they meet as a joint at the bend point.
            path.AddLine(textX + adj3 + needMoveX, textY + adj4 + needMoveY, textX + adj5 + needMoveX, textY + adj6 + needMoveY);
            path.AddLine(textX + adj5 + needMoveX, textY + adj6 + needMoveY, textX + adj1 + needMoveX, textY + adj2 + needMoveY);

            Aspose.Cells.Internal.Rendering.GarmenixPen pen = _datalabel.ChartFrameInternal.BorderInternal.GetPen(path);
            _graphics.DrawPath(pen, path);
            path.Dispose();
        }

        /// <summary>
        /// Fills the label box but does not stroke it; the pen draws a straight leader from (adj1,
        /// adj2) to (adj3, adj4) plus a vertical bar at the leader's start X that spans the box
        /// height. The adjust point replaces the far end.
        /// </summary>
        private void RenderLineWithAccentBarCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float textX = rect.X;
            float textY = rect.Y;
            float textWidth = rect.Width;
            float textHeight = rect.Height;

            float adj1 = 0;
            float adj2 = 0;
            float adj3 = 0;
            float adj4 = 0;

            PointF adjustPoint = _datalabel.AdjustPoint;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // Values 0 and 1 give the start's y and x, and values 2 and 3 the far end, each
                // scaled by the text height or width.
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value) * textWidth;
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value) * textHeight;
                adj3 = Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value) * textWidth;
                adj4 = Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value) * textHeight;
                if (rect.X + adj1 < textX)
                {
                    textX = rect.X + adj1;
                }
                if (rect.X + adj3 < textX)
                {
                    textX = rect.X + adj3;
                }


                if (rect.Y + adj2 < textY)
                {
                    textY = rect.Y + adj2;
                }
                if (rect.Y + adj4 < textY)
                {
                    textY = rect.Y + adj4;
                }
            }
            else
            {
                // The same default ends as RenderLineCallout: start at (-8.333% W, 18.75% H), far
                // end at (-38.333% W, 112.5% H).
                adj1 = -0.08333f * textWidth;
                adj2 = 0.1875f * textHeight;
                adj3 = -0.38333f * textWidth;
                adj4 = 1.125f * textHeight;

                if (!adjustPoint.IsEmpty)
                {
                    // The adjust point becomes the far end of the leader, not the bar's position.
                    adj4 = adjustPoint.Y - rect.Y;
                    adj3 = adjustPoint.X - rect.X;
                    if (rect.X + adj1 < textX)
                    {
                        textX = rect.X + adj1;
                    }
                    if (rect.X + adj3 < textX)
                    {
                        textX = rect.X + adj3;
                    }


                    if (rect.Y + adj2 < textY)
                    {
                        textY = rect.Y + adj2;
                    }
                    if (rect.Y + adj4 < textY)
                    {
                        textY = rect.Y + adj4;
                    }
                }
            }
            float x = adj1;
            float x1 = adj3;
            float y = adj2;
            float y1 = adj4;

            float min1 = (x > x1 ? x1 : x);
            float max1 = (x < x1 ? x1 : x);
            float min2 = (y > y1 ? y1 : y);
            float max2 = (y < y1 ? y1 : y);

            float needMoveX = 0;
            float outWidth = 0;

            float needMoveY = 0;
            float outHeight = 0;

            if (min1 < 0)
            {
                needMoveX = -min1;
            }

            if (max1 > textWidth)
            {
                outWidth = max1 - textWidth;
            }

            if (max2 > textHeight)
            {
                outHeight = max2 - textHeight;
            }

            if (min2 < 0)
            {
                needMoveY = -min2;
            }

            GraphicsPath path = new GraphicsPath();
            RectangleF textRect = new RectangleF(textX + needMoveX, textY + needMoveY, textWidth, textHeight);
            path.AddRectangle(textRect);
            Brush b = _datalabel.ChartFrameInternal.AreaInternal.GetBrush(path);
            _graphics.FillPath(b, path);
            // This path holds only the box and is disposed right after the fill, so the box gets
            // no border.
            path.Dispose();

            GraphicsPath path1 = new GraphicsPath();
            path1.StartFigure();
            // First figure: the leader from its start to its far end.
            path1.AddLine(textX + adj1 + needMoveX, textY + adj2 + needMoveY, textX + adj3 + needMoveX, textY + adj4 + needMoveY);
            // Second figure: the bar at the leader's start X, from the box's top to its bottom,
            // kept separate so it is not joined to the leader. Default example for 100 x 40: the
            // box is drawn from x + 38.33 and the bar stands at x + 30, 8.33 left of it.
            path1.StartFigure();
            path1.AddLine(textX + adj1 + needMoveX, textY + needMoveY, textX + adj1 + needMoveX, textY + textHeight + needMoveY);

            Aspose.Cells.Internal.Rendering.GarmenixPen pen = _datalabel.ChartFrameInternal.BorderInternal.GetPen(path1);
            _graphics.DrawPath(pen, path1);
            path1.Dispose();
        }

        /// <summary>
        /// Combines the bent leader of RenderBentLineCallout with the unstroked box and accent bar
        /// of RenderLineWithAccentBarCallout. The leader runs from the end (adj1, adj2) through the
        /// bend (adj5, adj6) to the start (adj3, adj4), and the bar stands at the start's X over
        /// the box height.
        /// </summary>
        private void RenderBentLineWithAccentBarCallout()
        {
            RectangleF rect = UtilDrawing.DeepClone(_rect);
            float textX = rect.X;
            float textY = rect.Y;
            float textWidth = rect.Width;
            float textHeight = rect.Height;

            float adj1 = 0;
            float adj2 = 0;
            float adj3 = 0;
            float adj4 = 0;
            float adj5 = 0;
            float adj6 = 0;

            PointF adjustPoint = _datalabel.AdjustPoint;
            if (_datalabel.ShapeAdjustValues.Count == Charts.DataLabels.GetShapeAdjustValueCount(_datalabel.ShapeType))
            {
                // The same reverse (y, x) pairing as RenderBentLineCallout: values 0 and 1 for the
                // start, 2 and 3 for the bend, 4 and 5 for the end.
                adj1 = Convert.ToSingle(_datalabel.ShapeAdjustValues[5].Value) * textWidth;
                adj2 = Convert.ToSingle(_datalabel.ShapeAdjustValues[4].Value) * textHeight;
                adj3 = Convert.ToSingle(_datalabel.ShapeAdjustValues[1].Value) * textWidth;
                adj4 = Convert.ToSingle(_datalabel.ShapeAdjustValues[0].Value) * textHeight;
                adj5 = Convert.ToSingle(_datalabel.ShapeAdjustValues[3].Value) * textWidth;
                adj6 = Convert.ToSingle(_datalabel.ShapeAdjustValues[2].Value) * textHeight;

                if (rect.X + adj1 < textX)
                {
                    textX = rect.X + adj1;
                }
                if (rect.X + adj3 < textX)
                {
                    textX = rect.X + adj3;
                }
                if (rect.X + adj5 < textX)
                {
                    textX = rect.X + adj5;
                }

                if (rect.Y + adj2 < textY)
                {
                    textY = rect.Y + adj2;
                }
                if (rect.Y + adj4 < textY)
                {
                    textY = rect.Y + adj4;
                }
                if (rect.Y + adj6 < textY)
                {
                    textY = rect.Y + adj6;
                }
            }
            else
            {
                // The same defaults as RenderBentLineCallout.
                adj1 = -0.46667f * textWidth;
                adj2 = 1.125f * textHeight;
                adj3 = -0.08333f * textWidth;
                adj4 = 0.1875f * textHeight;
                adj5 = -0.16667f * textWidth;
                adj6 = 0.1875f * textHeight;

                if (!adjustPoint.IsEmpty)
                {
                    // The adjust point becomes the leader's end; the bar stays at the start.
                    adj2 = adjustPoint.Y - rect.Y;
                    adj1 = adjustPoint.X - rect.X;
                    if (rect.X + adj1 < textX)
                    {
                        textX = rect.X + adj1;
                    }
                    if (rect.X + adj3 < textX)
                    {
                        textX = rect.X + adj3;
                    }
                    if (rect.X + adj5 < textX)
                    {
                        textX = rect.X + adj5;
                    }

                    if (rect.Y + adj2 < textY)
                    {
                        textY = rect.Y + adj2;
                    }
                    if (rect.Y + adj4 < textY)
                    {
                        textY = rect.Y + adj4;
                    }
                    if (rect.Y + adj6 < textY)
                    {
                        textY = rect.Y + adj6;
                    }
                }
            }
            float x5 = adj5;

            float minX = (x5 > (adj1 > adj3 ? adj3 : adj1) ? (adj1 > adj3 ? adj3 : adj1) : x5);
            float maxX = (x5 < (adj1 < adj3 ? adj3 : adj1) ? (adj1 < adj3 ? adj3 : adj1) : x5);

            float y5 = adj6;
            float minY = (y5 > (adj2 > adj4 ? adj4 : adj2) ? (adj2 > adj4 ? adj4 : adj2) : y5);
            float maxY = (y5 < (adj2 < adj4 ? adj4 : adj2) ? (adj2 < adj4 ? adj4 : adj2) : y5);

            float needMoveX = 0;
            float outWidth = 0;

            float needMoveY = 0;
            float outHeight = 0;

            // The shifts come from the minima as in the other line callouts; each check writes its
            // own variable, so their order does not matter.
            if (minX < 0)
            {
                needMoveX = -minX;
            }

            if (minY < 0)
            {
                needMoveY = -minY;
            }

            if (maxX > textWidth)
            {
                outWidth = maxX - textWidth;
            }

            if (maxY > textHeight)
            {
                outHeight = maxY - textHeight;
            }

            GraphicsPath path = new GraphicsPath();
            RectangleF textRect;
            textRect = new RectangleF(textX + needMoveX, textY + needMoveY, textWidth, textHeight);
            path.AddRectangle(textRect);
            Brush b = _datalabel.ChartFrameInternal.AreaInternal.GetBrush(path);
            _graphics.FillPath(b, path);
            // The box path is disposed after the fill and never stroked, so only the leader and
            // the bar get the border pen.
            path.Dispose();
            GraphicsPath path1 = new GraphicsPath();
            path1.StartFigure();
            // Drawn from the end back to the start, so the leader finishes where the bar stands.
            path1.AddLine(textX + adj1 + needMoveX, textY + adj2 + needMoveY, textX + adj5 + needMoveX, textY + adj6 + needMoveY);
            path1.AddLine(textX + adj5 + needMoveX, textY + adj6 + needMoveY, textX + adj3 + needMoveX, textY + adj4 + needMoveY);
            path1.StartFigure();
            // The bar at the start's X, in its own figure. Default example for 100 x 40: needMoveX
            // = 46.67, so the box's left edge is at x + 46.67 and the bar at x + 38.33.
            path1.AddLine(textX + adj3 + needMoveX, textY + needMoveY, textX + adj3 + needMoveX, textY + needMoveY + textHeight);

            Aspose.Cells.Internal.Rendering.GarmenixPen pen = _datalabel.ChartFrameInternal.BorderInternal.GetPen(path1);
            _graphics.DrawPath(pen, path1);
            path1.Dispose();
        }
    }
}
