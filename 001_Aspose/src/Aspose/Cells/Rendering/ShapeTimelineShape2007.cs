/*
 * Renders a timeline control from the TimelineShapeData of the source shape. DrawShapeGraph calls
 * the helpers in a fixed top-to-bottom order: outer frame, header with a rule, time level and
 * selection label on one row, per-item period labels with coloured blocks, and finally the slider
 * bar. Each helper that returns a float gives back the y where the next band starts, so the order
 * of calls sets the layout. DrawRectangle fills the shared rectangle field, which every later
 * helper uses for its right edge, so it must run first. Nothing is drawn when the timeline data is
 * null.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Internal.Rendering;
using System.Drawing.Drawing2D;
using Aspose.Cells.Timelines;
namespace Aspose.Cells.Rendering
{
    internal class ShapeTimelineShape2007 : BaseShape
    {
        /// <summary>
        /// rectangle is the outer frame, set by DrawRectangle. marginX and marginY are the inner
        /// padding and the vertical spacing, in the same units as the frame.
        /// </summary>
        System.Drawing.RectangleF rectangle;
        float marginX = 6f;
        float marginY = 5f;
        internal ShapeTimelineShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {

        }
        /// <summary>
        /// Creating a pen with a weight of 2 or more also switches the shared graphics to
        /// HighQuality smoothing. That setting stays in force for whatever is drawn afterwards,
        /// until the state saved in DrawShapeGraph is restored.
        /// </summary>
        internal GarmenixPen CreatPen(Color color, float weight)
        {

            GarmenixPen p = new GarmenixPen(color, weight);
            if (weight >= 2.0)
            {
                _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.HighQuality, true);
            }
            return p;
        }
        internal override void DrawShapeGraph()
        {
            TimelineShapeData timelineData = _shape.SourceShape.TimelineShapeData;
            // Returns before the graphics state is saved, so nothing needs restoring.
            if (timelineData == null)
            {
                return;
            }
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            //画整体矩形
            DrawRectangle(timelineData);
            // Content starts one margin inside the frame's top-left corner. tempY is threaded
            // through the helpers and advanced by each one that returns a value.
            float tempX = rectangle.X + marginX;
            float tempY = rectangle.Y + marginY;
            //绘制头部
            tempY = DrawHeader(timelineData, tempX, tempY);
            //绘制时间级别
            DrawTimeLevel(timelineData, tempY);
            //绘制选择
            tempY = DrawSlectionLabel(timelineData, tempX, tempY);
            //绘制标签,显示块
            tempY = DrawLabelsAndBlocks(timelineData, tempX, tempY);
            //绘制滑块栏
            DrawSlideBar(timelineData, tempX, tempY);
            _graphics.Restore(state);
        }
        //绘制滑块栏
        private void DrawSlideBar(TimelineShapeData timelineData, float x, float y)
        {
            //左侧从块
            RectangleF leftBlock = new RectangleF(x, y, timelineData.SlideBarHTBlockWH, timelineData.SlideBarHTBlockWH);
            //右侧滑块
            RectangleF rightBlock = new RectangleF(rectangle.Right - marginX - timelineData.SlideBarHTBlockWH, y, timelineData.SlideBarHTBlockWH, timelineData.SlideBarHTBlockWH);
            //滑块
            GraphicsPath lrPath = new GraphicsPath();
            // Both end squares go into one path so a single stroke draws them. They have side
            // SlideBarHTBlockWH; the left one starts at x and the right one ends marginX before
            // the frame's right edge.
            lrPath.AddRectangle(leftBlock);
            lrPath.AddRectangle(rightBlock);
            // This pen has weight 1, so creating it does not change the smoothing mode.
            GarmenixPen p = CreatPen(Color.Gray, 1f);
            _graphics.DrawPath(p, lrPath);
            //绘制左右三角箭头
            //左侧掉头点
            PointF leftMidPoint = new PointF(x + timelineData.SlideBarTriangleOffset, y + timelineData.SlideBarHTBlockWH / 2);
            //左侧上角
            PointF leftTopPoint = new PointF(x + timelineData.SlideBarTriangleOffset + 5, y - 4 + timelineData.SlideBarHTBlockWH / 2);
            //左侧下角
            PointF leftBottomPoint = new PointF(x + timelineData.SlideBarTriangleOffset + 5, y + 4 + timelineData.SlideBarHTBlockWH / 2);
            //右侧掉头点
            PointF rightMidPoint = new PointF(rectangle.Right - marginX - timelineData.SlideBarTriangleOffset, y + timelineData.SlideBarHTBlockWH / 2);
            //右侧上角
            PointF rightTopPoint = new PointF(rectangle.Right - marginX - timelineData.SlideBarTriangleOffset - 5, y - 4 + timelineData.SlideBarHTBlockWH / 2);
            //右侧下角
            PointF rightBottomPoint = new PointF(rectangle.Right - marginX - timelineData.SlideBarTriangleOffset - 5, y + 4 + timelineData.SlideBarHTBlockWH / 2);
            // Each triangle has its tip SlideBarTriangleOffset inside its square and its base 5
            // units further in, spanning 4 units above and below the square's middle. The left
            // triangle points left and the right one points right.
            GraphicsPath ltrPath = new GraphicsPath();
            ltrPath.AddPolygon(new PointF[] { leftMidPoint, leftTopPoint, leftBottomPoint });
            ltrPath.AddPolygon(new PointF[] { rightMidPoint, rightTopPoint, rightBottomPoint });
            // Both arrowheads are filled with one dark grey brush in a single call.
            _graphics.FillPath(new System.Drawing.SolidBrush(Color.DarkGray), ltrPath);
            //中间横条儿
            RectangleF midRect = new RectangleF(x + timelineData.SlideBarHTBlockWH + 2, y, timelineData.SlideBarWidth, timelineData.SlideBarHeight);
            // The middle bar starts 2 units after the left square. Its width and height come
            // straight from SlideBarWidth and SlideBarHeight, not from the gap between the
            // squares.
            GraphicsPath midPath = new GraphicsPath();
            midPath.AddRectangle(midRect);
            _graphics.DrawPath(p, midPath);
        }

        //绘制标签,显示块
        private float DrawLabelsAndBlocks(TimelineShapeData timelineData, float x, float y)
        {

            // deltaY starts at 20 and is passed by ref to DrawLabels. That height is reserved when
            // an item has no first period label, and it becomes the height of the last measured
            // first label. localY tracks the lowest block bottom seen so far.
            int len = timelineData.items.Count;
            float deltaY = 20.0f, localY = y;
            for (int i = 0; i < len; i++)
            {
                // Items are laid out left to right. Each one starts at x plus the full widths of
                // the items before it, and every item starts at the same y.
                TimelineShapeDataItem item = (TimelineShapeDataItem)timelineData.items[i];
                //宽度
                float preWidth = GetPreWidth(timelineData, i);
                //X
                float tempx = x + preWidth;
                //Y
                float tempy = y;
                //添加第一/第二期标签
                DrawLabels(ref deltaY, item, tempx, ref tempy);
                //添加颜色显示块
                RectangleF rect = new RectangleF(tempx, tempy, item.BlockWidth - timelineData.BlockGapPixel, item.BlockHeight);
                GraphicsPath rectPath = new GraphicsPath();
                rectPath.AddRectangle(rect);
                //设置渐变块的渐变颜色
                if (item.BlockStyle.IsGradient)
                {
                    // A gradient block blends vertically from the fore colour at the top to the
                    // background colour at the bottom, using a two-stop blend.
                    Color[] colors = new Color[2];
                    colors[0] = item.BlockStyle.ForeInternalColor.GetDisplayColor(_shape.WorkBook);
                    colors[1] = item.BlockStyle.BackgroundInternalColor.GetDisplayColor(_shape.WorkBook);
                    LinearGradientBrush lFillFrgb = new LinearGradientBrush(rect, colors[0], colors[1], LinearGradientMode.Vertical);
                    ColorBlend blend = new ColorBlend();
                    blend.Colors = colors;
                    blend.Positions = new float[] { 0f, 1f };
                    lFillFrgb.InterpolationColors = blend;
                    _graphics.FillPath(lFillFrgb, rectPath);
                }
                else
                {//设置背景色
                    // A block without a gradient is filled with BackgroundColor only.
                    _graphics.FillPath(new System.Drawing.SolidBrush(item.BlockStyle.BackgroundColor), rectPath);
                }
                tempy += item.BlockHeight;
                // Every item starts at the same y, so localY ends as the lowest bottom of all
                // items. With no items it stays y.
                if (tempy > localY)
                {
                    localY = tempy;
                }
            }
            // Leaves two margins below the tallest column. For example, with y 100 and the lowest
            // block bottom at 150, the method returns 160.
            y = localY + marginY * 2;
            return y;
        }

        //绘制第一/第二期标签
        private void DrawLabels(ref float deltaY, TimelineShapeDataItem item, float tempX, ref float tempY)
        {

            // When the first label is empty, its space is still reserved, so blocks in different
            // columns stay aligned. For example, with deltaY 20 and marginY 5, tempY moves down by
            // 25.
            if (string.IsNullOrEmpty(item.PeriodLabel1))
                tempY = tempY + (deltaY + marginY);
            else
            {

                Aspose.Cells.Font fontTemp = item.PeriodLabel1Style.Font;
                System.Drawing.Font _fontPeriod1 = new System.Drawing.Font(fontTemp.Name, (float)fontTemp.DoubleSize, fontTemp.GetFontStyle());
                System.Drawing.SizeF _stringSize = _graphics.MeasureString(item.PeriodLabel1, _fontPeriod1, Int32.MaxValue, System.Drawing.StringFormat.GenericTypographic);
                _graphics.DrawString(item.PeriodLabel1, _fontPeriod1, new System.Drawing.SolidBrush(fontTemp.Color), tempX, tempY);
                tempY = tempY + (_stringSize.Height + marginY);
                // The last measured first-label height is remembered for later items that have no
                // first label.
                deltaY = _stringSize.Height;
            }
            // The second label is always drawn. Its layout box runs from tempX to marginX before
            // the frame's right edge, with the measured height, so long text is bounded to the
            // right side of the frame.
            Aspose.Cells.Font font = item.PeriodLabel2Style.Font;
            System.Drawing.Font Period2Font = new System.Drawing.Font(font.Name, (float)font.DoubleSize, font.GetFontStyle());
            System.Drawing.SizeF Period2Size = _graphics.MeasureString(item.PeriodLabel2, Period2Font, Int32.MaxValue, System.Drawing.StringFormat.GenericTypographic);
            _graphics.DrawString(item.PeriodLabel2, Period2Font, new System.Drawing.SolidBrush(font.Color), new RectangleF(tempX, tempY, rectangle.Right - marginX - tempX, Period2Size.Height));
            tempY = tempY + (Period2Size.Height + marginY);

        }

        //绘制选择
        private float DrawSlectionLabel(TimelineShapeData timelineData, float x, float y)
        {

            // The selection label is drawn at the same y the time level used, so the two share one
            // row. The next band starts two margins below the label's measured height.
            Aspose.Cells.Font fontTemp = timelineData.SelectionLabelStyle.Font;
            System.Drawing.Font select = new System.Drawing.Font(fontTemp.Name, (float)fontTemp.DoubleSize, fontTemp.GetFontStyle());
            System.Drawing.SizeF selectSize = _graphics.MeasureString(timelineData.SelectionLabel, select, Int32.MaxValue, System.Drawing.StringFormat.GenericTypographic);

            _graphics.DrawString(timelineData.SelectionLabel, select, new System.Drawing.SolidBrush(fontTemp.Color), x, y);
            y += (selectSize.Height + marginY * 2);
            return y;
        }

        //绘制时间级别
        private void DrawTimeLevel(TimelineShapeData timelineData, float y)
        {


            // The time level does not move y. It only occupies the right end of the row that the
            // selection label starts.
            Aspose.Cells.Font fontTemp = timelineData.TimeLevelStyle.Font;
            System.Drawing.Font timeLevel = new System.Drawing.Font(fontTemp.Name, (float)fontTemp.DoubleSize, fontTemp.GetFontStyle());
            System.Drawing.SizeF selectSize = _graphics.MeasureString(timelineData.TimeLevel, timeLevel, Int32.MaxValue, System.Drawing.StringFormat.GenericTypographic);

            // Right-aligns the text by starting it at the measured width before the right margin.
            // For example, with the right edge at 300, marginX 6 and a width of 40, the text
            // starts at 254.
            _graphics.DrawString(timelineData.TimeLevel, timeLevel, new System.Drawing.SolidBrush(fontTemp.Color), (float)(rectangle.Right - marginX - selectSize.Width), y);


        }

        //绘制头部
        private float DrawHeader(TimelineShapeData timelineData, float x, float y)
        {
            // Draws the header text, then a horizontal rule, then returns the y below both. For
            // example, with y 5 and a header height of 15, the rule is at 25 and the method
            // returns 30.
            Aspose.Cells.Font fontTemp = timelineData.HeaderStyle.Font;
            System.Drawing.Font HeaderFont = new System.Drawing.Font(fontTemp.Name, (float)fontTemp.DoubleSize, fontTemp.GetFontStyle());
            System.Drawing.SizeF headSize = _graphics.MeasureString(timelineData.Header, HeaderFont, Int32.MaxValue, System.Drawing.StringFormat.GenericTypographic);
            _graphics.DrawString(timelineData.Header, HeaderFont, new System.Drawing.SolidBrush(fontTemp.Color), x, y);
            y += headSize.Height + marginY;

            //画一条线
            System.Drawing.Color color = timelineData.RectStyle.Borders[BorderType.LeftBorder].Color;
            // The rule spans from x to marginX before the right edge. It uses the colour of the
            // frame's left border and the weight of the shape's line.
            _graphics.DrawLine(CreatPen(color, _shape.Line.Weight), x, y, rectangle.Right - marginX, y);

            y += marginY; return y;
        }
        //画整体矩形
        private void DrawRectangle(TimelineShapeData timelineData)
        {
            // Only the position comes from ActualRect. The size comes from RectWidthPx and
            // RectHeightPx, and later helpers rely on this field for their right edge.
            rectangle = new RectangleF(_shape.ActualRect.X, _shape.ActualRect.Y, (float)timelineData.RectWidthPx, (float)timelineData.RectHeightPx);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rectangle);
            // The left border colour stands for the whole frame. The pen weight of 2 also switches
            // the smoothing mode, as CreatPen does.
            Color color = timelineData.RectStyle.Borders[BorderType.LeftBorder].Color;
            GarmenixPen p = CreatPen(color, 2f);

            // The stroke is drawn first and the background fill second, in the same path.
            _graphics.DrawPath(p, path);
            _graphics.FillPath(new System.Drawing.SolidBrush(timelineData.RectStyle.BackgroundColor), path);
        }

        /// <summary>
        /// Sums the full BlockWidth of the items before currIndex, so drawn blocks, which are
        /// narrowed by BlockGapPixel, leave gaps between them. For example, widths 40 and 60 give
        /// 100 for index 2. Index 0 gives 0.
        /// </summary>
        private float GetPreWidth(TimelineShapeData timelineData, int currIndex)
        {
            float preWidth = 0.0f;
            for (int i = 0; i < currIndex; i++)
            {
                preWidth += ((TimelineShapeDataItem)timelineData.items[i]).BlockWidth;
            }
            return preWidth;
        }
    }
}
