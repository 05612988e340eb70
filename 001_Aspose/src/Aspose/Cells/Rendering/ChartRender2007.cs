/*
 * Builds and paints a chart in the 2007 style. Init creates the chart area, axes, legend, title,
 * plot area, walls, floor and shape renderers, and the ...Internal properties cast the base-class
 * fields back to those 2007 types. Render runs the 2D or 3D helper's Calculate if the chart is not
 * yet calculated, then applies black-and-white, fills the chart area, renders the plot through the
 * helper and draws the chart-area border over it. After that it draws the shapes, the sub-charts
 * and the watermark text. Calculate follows the same helper path but writes results back to the
 * source chart instead of painting the frame. Most members that read the chart-area border's width
 * or visibility call its SetAuto first, so they read its resolved settings.
 */
using Aspose.Cells.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	using System.Collections;
	using System.Collections.Generic;
	using Aspose.Cells.Charts;
	using Aspose.Cells.Drawing;
	using System.Drawing.Drawing2D;


    internal class ChartRender2007 : ChartRender
	{

        /// <summary>
        /// Backing field for StyleIndex; Init starts it at 2, which its own comment maps to the
        /// small-object mode.
        /// </summary>
        private int innerStyleIdx;

        /// <summary>
        /// Created in Init with this chart as owner; ChangePalette hands palette changes straight
        /// to its ThemeColors.
        /// </summary>
        private ThemesChart2007 m_theme;

        internal SeriesCollectionRender2007 primarySeries;
        internal bool IsCustomizedPlotAreaInvalid = false;//for chart is customized plot area but plot area is not valid from spread

        /// <summary>
        /// Painted by Render after the plot area and the chart-area border, so shapes appear above
        /// the chart content.
        /// </summary>
        private ShapesShape2007 shapes;

        /// <summary>
        /// The font and color go to Init; only a non-empty color replaces the chart area's own font
        /// color.
        /// </summary>
        public ChartRender2007(System.Drawing.Font font, Color fontColor)
        {
            this.Init(font, fontColor);
        }

        /// <summary>
        /// Passes a null font and Color.Empty, so the chart area keeps whatever font color its
        /// renderer starts with.
        /// </summary>
        public ChartRender2007()
        {
            this.Init(null, Color.Empty);
        }

        /// <summary>
        /// Sets up every renderer with this chart as owner and fills in the defaults: a 480 x 288
        /// column chart with a visible legend, hidden secondary and series axes, no data table, gap
        /// width and gap depth of 150, and 3-D angles of elevation 15 and rotation 20.
        /// </summary>
        private void Init(System.Drawing.Font font, Color fontColor)
        {
            this.innerStyleIdx = 2;//mode 0, bigObject Mode;	1, mediumObject Mode; 2 smallObject Mode.
            this.m_theme = new ThemesChart2007(this);

            this.chartArea = new ChartFrameRender2007(this, this,
                AreaParentTypeChart.ChartArea, LineParentTypeChart.ChartArea);
            this.chartArea.Width = 480;
            this.chartArea.Height = 288;
            this.chartArea.Border.LineStyleInternal.SetInternalWidth(1.0);
            Color oldfontColor = this.chartArea.FontColor;
            this.chartArea.SetInternalFont(font);
            // Color.Empty means "no override", so the chart area's font color is only replaced
            // when a real color was passed.
            if (!fontColor.IsEmpty)
            {
                this.chartArea.FontColor = fontColor;
            }


            this.categoryAxis = new AxisRender2007(this,
                AxisTypeChart.X, LineParentTypeChart.CategoryAxis);

            this.category2Axis = new AxisRender2007(this,
                AxisTypeChart.X2, LineParentTypeChart.CategoryAxis);
            // Secondary axes start hidden; the series (depth) axis below starts hidden as well.
            this.category2Axis.IsVisible = false;

            this.valueAxis = new AxisRender2007(this, AxisTypeChart.Y,
                LineParentTypeChart.ValueAxis);

            this.value2Axis = new AxisRender2007(this,
                AxisTypeChart.Y2, LineParentTypeChart.ValueAxis);
            this.value2Axis.IsVisible = false;

            this.seriesAxis = new AxisRender2007(this,
                AxisTypeChart.Z, LineParentTypeChart.SeriesAxis);
            this.seriesAxis.IsVisible = false;

            this.chartDataTable = new ChartDataTableRender2007(this);
            this.isDataTableShown = false;
            this.isLegendShown = true;
            // A true value makes FillsChartArea and DrawBorderOfChartArea use a plain rectangle
            // rather than the rounded path with radius 13.
            isRectangularCornered = true;

            this.legend = new LegendRender2007(this,
                this, AreaParentTypeChart.Legend);

            this.nSeries = new SeriesCollectionRender2007(this);

            this.plotArea = new ChartFrameRender2007(this,
                this, AreaParentTypeChart.PlotArea, LineParentTypeChart.PlotArea);

            this.title = new TitleRender2007(this, this,
                AreaParentTypeChart.ChartTitle, LineParentTypeChart.ChartTitle);

            this.type = ChartTypeChart.Column;

            this.depthPercent = 100;
            this.gapDepth = 150;
            this.gapWidth = 150;
            this.heightPercent = 100;
            this.elevation = 15;
            this.rotation = 20;

            this.walls = new WallsRender2007(this);
            this.sideWalls = new WallsRender2007(this);
            this.backWalls = new WallsRender2007(this);
            this.floor = new FloorRender2007(this);

            this.shapes = new ShapesShape2007(this);

            this.isDate1904 = false;
            this.rightAngleAxes = true;
            this.autoScaling = true;
            this.isInnerMode = false;
            // Sub-charts collected here are drawn by RenderSubChart at the end of Render.
            this.subCharts = new System.Collections.Generic.List<ChartRender>();
            this.m_FormatRelInfo = new Aspose.Cells.Format.FormatRelInfo();
        }

        /// <summary>
        /// Each ...Internal property casts the base-class field back to the 2007 renderer that Init
        /// stored; if a field is later given a renderer of another type, the cast throws
        /// InvalidCastException.
        /// </summary>
        internal AxisRender2007 CategoryAxisInternal
        {
            get
            {
                return (AxisRender2007)this.categoryAxis;
            }
        }

        internal AxisRender2007 Category2AxisInternal
        {
            get
            {
                return (AxisRender2007)this.category2Axis;
            }
        }

        internal ChartFrameRender2007 ChartAreaInternal
        {
            get
            {
                return (ChartFrameRender2007)chartArea;
            }
        }

        internal ChartDataTableRender2007 ChartDataTableInternal
        {
            get
            {
                return (ChartDataTableRender2007)this.chartDataTable;
            }
        }

        internal FloorRender2007 FloorInternal
        {
            get
            {
                return (FloorRender2007)this.floor;
            }
        }

        internal LegendRender2007 LegendInternal
        {
            get
            {
                return (LegendRender2007)this.legend;
            }
        }

        internal SeriesCollectionRender2007 NSeriesInternal
        {
            get
            {
                return (SeriesCollectionRender2007)this.nSeries;
            }
        }

        internal ChartFrameRender2007 PlotAreaInternal
        {
            get
            {
                return (ChartFrameRender2007)this.plotArea;
            }
        }

        internal AxisRender2007 ValueAxisInternal
        {
            get
            {
                return (AxisRender2007)this.valueAxis;
            }
        }

        internal AxisRender2007 Value2AxisInternal
        {
            get
            {
                return (AxisRender2007)this.value2Axis;
            }
        }

        internal AxisRender2007 SeriesAxisInternal
        {
            get
            {
                return (AxisRender2007)this.seriesAxis;
            }
        }

        internal TitleRender2007 TitleInternal
        {
            get
            {
                return (TitleRender2007)this.title;
            }
        }

        internal WallsRender2007 WallsInternal
        {
            get
            {
                return (WallsRender2007)this.walls;
            }
        }



        internal WallsRender2007 SideWallsInternal
        {
            get
            {
                return (WallsRender2007)this.sideWalls;
            }
        }

        /// <summary>
        /// Exposes the side walls through the base WallsRender type; SideWallsInternal gives the
        /// same object as WallsRender2007.
        /// </summary>
        internal override WallsRender SideWalls
        {
            get { return sideWalls; }
        }


        internal WallsRender2007 BackWallsInternal
        {
            get
            {
                return (WallsRender2007)this.backWalls;
            }
        }

        internal override WallsRender BackWalls
        {
            get { return backWalls; }
        }

        /// <summary>
        /// Stored and returned without any range check.
        /// </summary>
        internal override int StyleIndex
        {
            get
            {
                return this.innerStyleIdx;
            }

            set
            {
                this.innerStyleIdx = value;
            }
        }

        internal ThemesChart2007 Themes
        {
            get
            {
                return this.m_theme;
            }
        }

        /// <summary>
        /// Forwards the palette unchanged to the theme's color set, so later color lookups through
        /// Themes see the new palette.
        /// </summary>
        internal override void ChangePalette(Color[] colors, Aspose.Cells.OpenXML.ColorStyleMethod colorStyleMethod, int colorStyleCount, IList variationList)
        {
            m_theme.ThemeColors.ChangePalette(colors, colorStyleMethod, colorStyleCount, variationList);
        }

        /// <summary>
        /// Chart size plus the chart-area border width when the border is visible. A width between
        /// 0 and 1 counts as a full pixel, and other widths go through UtilDrawing.ToCeilingInt.
        /// For example, a 480 x 288 chart with a 0.5 border gives 481 x 289; a hidden border gives
        /// 480 x 288.
        /// </summary>
        internal override Size ActualChartSize
        {
            get
            {
                this.ChartAreaInternal.BorderInternal.SetAuto();
                if (this.ChartAreaInternal.BorderInternal.IsVisible)
                {
                    double d = this.ChartAreaInternal.BorderInternal.Width;
                    int _tempStyleWidth = 0;
                    if (d > 0 && d < 1)
                    {
                        _tempStyleWidth = 1;
                    }
                    else
                    {
                        _tempStyleWidth = UtilDrawing.ToCeilingInt(d);
                    }

                    return new Size(Width + _tempStyleWidth, Height + _tempStyleWidth);
                }
                else
                {
                    return new Size(Width, Height);
                }
            }
        }

        internal ShapesShape2007 Shapes
        {
            get
            {
                return shapes;
            }
            set
            {
                shapes = value;
            }
        }


        /// <summary>
        /// Does nothing unless IsBlackAndWhite is set. The walls, the floor and the series axis are
        /// only converted for 3-D charts, because 2-D charts do not draw them.
        /// </summary>
        private void SetBlackAndWhite()
        {
            if (!IsBlackAndWhite)
            {
                return;
            }

            this.TitleInternal.SetBlackAndWhite();

            this.ChartAreaInternal.SetBlackAndWhite();
            this.PlotAreaInternal.SetBlackAndWhite();

            this.categoryAxis.SetBlackAndWhite();
            this.valueAxis.SetBlackAndWhite();

            this.category2Axis.SetBlackAndWhite();
            this.value2Axis.SetBlackAndWhite();

            this.LegendInternal.SetBlackAndWhite();
            this.ChartDataTableInternal.SetBlackAndWhite();

            this.NSeriesInternal.SetBlackAndWhite();

            if (Is3DChart())
            {
                this.BackWallsInternal.AreaInternal.SetBlackAndWhite();
                this.BackWallsInternal.BorderInternal.SetBlackAndWhite();

                this.FloorInternal.Area.SetBlackAndWhite();
                this.FloorInternal.Border.SetBlackAndWhite();

                this.SideWallsInternal.AreaInternal.SetBlackAndWhite();
                this.SideWallsInternal.BorderInternal.SetBlackAndWhite();
                this.SeriesAxisInternal.SetBlackAndWhite();
            }
        }

        /// <summary>
        /// Rebuilt on every Calculate and Render call from the current Position, so it always
        /// reflects the current border width and chart-area size.
        /// </summary>
        private void CreateBlankHelper()
        {
            this.BlankHelper = new ChartBlankHelper(Position, this);
        }

        /// <summary>
        /// Gives the stored bounding box as fractions of the chart size. For example, x 48 and
        /// width 240 in a 480-wide chart give X 0.1 and Width 0.5.
        /// </summary>
        internal RectangleF BoundingBox
        {
            get
            {
                return new RectangleF(BoundingBox_X / (float)Width, BoundingBox_Y / (float)Height, BoundingBox_Width /(float)Width, BoundingBox_Height / (float)Height);
            }
        }

        internal void SetBoundingBox(int x, int y, int width, int height)
        {
            this.BoundingBox_X = x;
            this.BoundingBox_Y = y;
            this.BoundingBox_Width = width;
            this.BoundingBox_Height = height;
        }

        /// <summary>
        /// The border width is truncated to an int and halved for the offset. A border of 2.5 gives
        /// (int)2.5 = 2, so the rectangle starts at (1, 1) and spans ChartAreaWidth x
        /// ChartAreaHeight.
        /// </summary>
        internal Rectangle Position
        {
            get
            {
                this.ChartAreaInternal.BorderInternal.SetAuto();
                int borderWidth = (int)this.ChartAreaInternal.BorderInternal.Width;
                int x = borderWidth / 2;
                int y = borderWidth / 2;
                                
                Rectangle position = new Rectangle(x, y,
                    this.ChartAreaWidth, this.ChartAreaHeight);
                return position;
            }
        }

        internal bool IsOutOfChart(Rectangle rect)
        {
            RectangleF rectf = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            return IsOutOfChart(rectf);
        }

        /// <summary>
        /// Returns true only when the rectangle ends at or before the left or top edge, or starts
        /// at or past the right or bottom edge; a partial overlap counts as inside. For example, in
        /// a 480-wide chart X -10 with width 5 gives Right -5 and is out, while X 470 with width 20
        /// is in.
        /// </summary>
        internal bool IsOutOfChart(RectangleF rect)
        {
            if (rect.Bottom <= 0 || rect.Right <= 0)
            {
                return true;
            }

            if (rect.X >= Width || rect.Y >= Height)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// The helper's Calculate step runs only while IsCalculated is false; the Render step
        /// always runs, with m_isCalculating set around it and around
        /// SetCalculatedResultsToSourceChart. Unlike Render, this path does not apply
        /// black-and-white or fill and border the chart area.
        /// </summary>
        internal override void Calculate(bool updateAllPoints)
        {
            this.CreateBlankHelper();

            if (!this.IsCalculated)
            {
                if (Is3DChart())
                {
                    Chart3DHelperChart2007.Calculate(this);
                }
                else
                {
                    Chart2DHelperChart2007.Calculate(this);
                }
            }

            this.ChartAreaInternal.BorderInternal.SetAuto();
            this.ChartAreaInternal.AreaInternal.SetAuto();

            m_isCalculating = true;
            if (Is3DChart())
            {
                Chart3DHelperChart2007.Render(this);
            }
            else
            {
                Chart2DHelperChart2007.Render(this, updateAllPoints);
            }
            this.SetCalculatedResultsToSourceChart();
            m_isCalculating = false;
        }

        /// <summary>
        /// Ratio of the current width to the original width, e.g. 960 / 480 = 2; it is 1 when no
        /// original width was recorded.
        /// </summary>
        internal float ScaleWidth
        {
            get
            {
                if (OriginalWidthBeSet)
                {
                    return (float)Width / (float)OriginalWidth;
                }

                return 1;
            }
        }

        /// <summary>
        /// Same as ScaleWidth but for height; it is 1 when no original height was recorded.
        /// </summary>
        internal float ScaleHeight
        {
            get
            {
                if (OriginalHeightBeSet)
                {
                    return (float)Height / (float)OriginalHeight;
                }

                return 1;
            }
        }


        /// <summary>
        /// Draws the WarterMarker text in red with the given alpha, centred in Position. Starting
        /// at 10 pt and stepping by one point, it looks for a font size whose measured width falls
        /// between 55% and 80% of the chart-area width, e.g. 264 to 384 px for a 480-px area. A
        /// null or empty text draws nothing.
        /// </summary>
        private void DrawEvaluation(int transparent)
        {
            string text = this.WarterMarker;
            if (text == null || text == "")
            {
                return;
            }

            Rectangle position = this.Position;
            int fontSize = 10;
            string fontName = "Arial";

            System.Drawing.Font font = null;

            bool getMin = false;
            bool getNax = false;

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(transparent, 255, 0, 0)))
            {
                SizeF size;
                while (true)
                {
                    // Each trial creates a new font, so the previous trial font is disposed first.
                    if (font != null)
                    {
                        font.Dispose();
                    }

                    font = UtilDrawing.CreateFont(fontName, fontSize, FontStyle.Regular);

                    size = this.graphics.MeasureString(text, font);
                    if (size.Width < position.Width * 0.55)
                    {
                        fontSize += 1;
                        getMin = true;
                    }
                    else if (size.Width > position.Width * 0.8)
                    {
                        fontSize -= 1;
                        getNax = true;
                    }
                    else
                    {
                        break;
                    }

                    // Stops shrinking at size 1, even if the text is still wider than 80%.
                    if (fontSize <= 1)
                    {
                        break;
                    }
                    // Once the size has both grown and shrunk, no whole point size fits the band,
                    // so the loop stops with the last measured size instead of swinging back and
                    // forth forever.
                    if (getMin && getNax)
                    {
                        break;
                    }
                }

                // Centres the measured text box in the chart-area position, e.g. a 300-px text in
                // a 480-px area starting at 1 gets left 91.
                float left = position.Left + (position.Width - size.Width) / 2;
                float top = position.Top + (position.Height - size.Height) / 2;

                RectangleF rect = new RectangleF(left, top, size.Width, size.Height);

                System.Drawing.Drawing2D.GraphicsState s = null;
                bool bSaved = false;
                // Anti-aliasing is forced only over a transparent chart area and only when it is
                // not already on; the saved state is restored after DrawString, so later drawing
                // uses the caller's setting.
                if (this.ChartAreaInternal.AreaInternal.IsTransparent)
                {
                    if (graphics.TextRenderingHint != System.Drawing.Text.TextRenderingHint.AntiAlias)
                    {
                        s = graphics.Save();
                        bSaved = true;
                        graphics.SetTextRenderingHint(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
                    }


                }

                this.graphics.DrawString(text, font, brush, rect);

                if (bSaved)
                {
                    graphics.Restore(s);
                }

                if (font != null)
                {
                    font.Dispose();
                }
            }
        }

        #region Render

        /// <summary>
        /// The order sets the stacking: the background fill goes first so the plot paints over it,
        /// and the border goes after the plot so it lies on top. Shapes, sub-charts and the
        /// watermark are drawn last, above everything.
        /// </summary>
        public override void Render()
        {
            this.CreateBlankHelper();

            if (!this.IsCalculated)
            {
                if (Is3DChart())
                {
                    Chart3DHelperChart2007.Calculate(this);
                }
                else
                {
                    Chart2DHelperChart2007.Calculate(this);
                }
            }

            this.SetBlackAndWhite();

            this.FillsChartArea();

            if (Is3DChart())
            {
                Chart3DHelperChart2007.Render(this);
            }
            else
            {
                Chart2DHelperChart2007.Render(this, false);
            }

            this.DrawBorderOfChartArea();


            this.Shapes.Render(this.Graphics);
            this.RenderSubChart();

            // Alpha 150 out of 255 makes the watermark partly see-through.
            DrawEvaluation(150);


        }
        #endregion

        /// <summary>
        /// True for box-and-whisker, treemap, sunburst, funnel, Pareto line, waterfall and
        /// histogram types; all other types give false.
        /// </summary>
        internal bool Is2016Chart
        {
            get
            {
                switch (this.type)
                {
                    case ChartTypeChart.BoxWhisker:
                    case ChartTypeChart.TreeMap:
                    case ChartTypeChart.Sunburst:
                    case ChartTypeChart.Funnel:
                    case ChartTypeChart.ParetoLine:
                    case ChartTypeChart.Waterfall:
                    case ChartTypeChart.Histogram:
                        return true;
                }
                return false;
            }
        }

        internal bool IsSurfaceChart
        {

            get
            {
                switch (this.type)
                {
                    case ChartTypeChart.Surface:
                    case ChartTypeChart.SurfaceContour:
                    case ChartTypeChart.WireframeSurface:
                    case ChartTypeChart.WireframeSurfaceContour:

                        return true;
                }

                return false;
            }

        }

        #region FillsChartArea

        /// <summary>
        /// Works out the chart-area rectangle from ActualChartSize and the resolved border. A
        /// positive soft-edge radius first shrinks the rectangle through GetRectForSoftEdge and
        /// paints the soft edge; the area is then filled either as a rectangle or as a rounded path
        /// with radius 13.
        /// </summary>
        private void FillsChartArea()
        {
            ChartAreaInternal.BorderInternal.SetAuto();
            ChartAreaInternal.AreaInternal.SetAuto();
            RectangleF chartAreaRectF = UtilDrawing.GetChartAreaDrawRectangle(this, this.ActualChartSize,
                (float)ChartAreaInternal.BorderInternal.Width,
                ChartAreaInternal.BorderInternal.IsVisible);
            double radius = this.ChartAreaInternal.SoftEdgeRadius;
            if (radius > 0)
            {
                chartAreaRectF = this.GetRectForSoftEdge(chartAreaRectF, (float)radius);
                this.ChartAreaInternal.AreaInternal.PaintSoftEdge(chartAreaRectF, (float)radius);
            }

            if (this.IsRectangularCornered)
            {
                ChartAreaInternal.AreaInternal.Paint(chartAreaRectF);
            }
            else
            {
                this.PaintRoundRect(chartAreaRectF.X, chartAreaRectF.Y, chartAreaRectF.Width, chartAreaRectF.Height, 13);
            }
        }
        #endregion

        /// <summary>
        /// Uses the same rectangle as FillsChartArea, but without the soft-edge shrink, and strokes
        /// the border instead of filling.
        /// </summary>
        private void DrawBorderOfChartArea()
        {

            ChartAreaInternal.BorderInternal.SetAuto();
            ChartAreaInternal.AreaInternal.SetAuto();
            RectangleF chartAreaRectF =
                UtilDrawing.GetChartAreaDrawRectangle(this, this.ActualChartSize,
                  (float)ChartAreaInternal.BorderInternal.Width,
                  ChartAreaInternal.BorderInternal.IsVisible);

            if (this.IsRectangularCornered)
            {
                ChartAreaInternal.BorderInternal.Paint(chartAreaRectF);
            }
            else
            {
                this.DrawRoundRect(chartAreaRectF.X, chartAreaRectF.Y, chartAreaRectF.Width, chartAreaRectF.Height, 13);
            }
        }

        #region Function
        /// <summary>
        /// Builds a closed GraphicsPath from four edge lines and four quarter arcs of diameter 2 *
        /// radius: the arcs at 270, 0, 90 and 180 degrees are the top-right, bottom-right,
        /// bottom-left and top-left corners. The path is filled with the chart-area fill, with
        /// anti-aliasing switched on only between Save and Restore.
        /// </summary>
        private void PaintRoundRect(float X, float Y, float width, float height, float radius)
        {
            GraphicsState state = this.graphics.Save();
            this.graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GraphicsPath path = new GraphicsPath();
            path.AddLine(X + radius, Y, X + width - (radius * 2), Y);
            path.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            path.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));
            path.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            path.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            path.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            path.AddLine(X, Y + height - (radius * 2), X, Y + radius);
            path.AddArc(X, Y, radius * 2, radius * 2, 180, 90);

            path.CloseFigure();
            this.ChartAreaInternal.AreaInternal.Paint(path);
            path.Dispose();
            this.graphics.Restore(state);
        }


        /// <summary>
        /// Traces the same rounded path as PaintRoundRect but strokes it with the chart-area
        /// border; the graphics state is restored afterwards.
        /// </summary>
        private void DrawRoundRect(float X, float Y, float width, float height, float radius)
        {
            GraphicsState state = this.graphics.Save();
            this.graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GraphicsPath path = new GraphicsPath();
            path.AddLine(X + radius, Y, X + width - (radius * 2), Y);
            path.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            path.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));
            path.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            path.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            path.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            path.AddLine(X, Y + height - (radius * 2), X, Y + radius);
            path.AddArc(X, Y, radius * 2, radius * 2, 180, 90);

            path.CloseFigure();
            this.ChartAreaInternal.BorderInternal.Paint(path);
            path.Dispose();
            this.graphics.Restore(state);
        }


        #endregion



        internal HistogramHelper _HistogramHelper = null;
        internal System.Drawing.Color[] colorList = null;
    }
}
