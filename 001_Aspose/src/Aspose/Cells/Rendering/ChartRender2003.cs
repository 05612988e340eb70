/*
 * Renders a chart in the older chart model. Init builds the chart area, five axes, the legend, the
 * data table, the series collection, the plot area, the title, walls, floor, shapes and two
 * palettes, and sets default sizes and 3D angles. Render works in a fixed order: it creates a
 * blank helper over the chart bounds, applies black-and-white settings, fills the chart area,
 * hands drawing to the 2D or 3D helper, draws shapes and sub-charts, and draws the watermark text
 * last so it sits on top. Calculate runs the same helper pass with m_isCalculating set and copies
 * the results back to the source chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    using System.Collections;
    using Aspose.Cells;
    using Aspose.Cells.OpenXML;
    using Aspose.Cells.Rendering.Util;

    /// <summary>
    /// Represents a graph in a chart sheet, embedded chart, or a PivotChart report. 
    /// </summary>
    internal class ChartRender2003 : ChartRender
    {
        /// <summary>
        /// The standard palette is used when Palette(false) is called; paletteExcel4 is returned
        /// for Palette(true).
        /// </summary>
        private ColorsChart2003 palette;
        private ColorsChart2003 paletteExcel4;
        private ShapesShape2003 shapes;
        /// <summary>
        /// Records the flag passed to SetBoundingBox.
        /// </summary>
        private bool m_is4000Unit = true;
        private Rectangle boundingBox = Rectangle.Empty;
        internal Rectangle SourcePlotRect = Rectangle.Empty;
        /// <summary>
        /// Creates a new Chart instance of Aspose.Cells.Rendering package.
        /// </summary>
        public ChartRender2003(Font font, Color fontColor)
        {
            Init(font, fontColor);
        }

        /// <summary>
        /// Creates a new Chart instance of Aspose.Cells.Rendering package.
        /// </summary>
        public ChartRender2003()
        {
            Init(null, Color.Empty);
            // This must follow Init, because plotArea is created there. It sets the plot-area
            // border to palette index 55.
            this.plotArea.Border.Color = this.Palette(false).GetColor(55);
        }

        /// <summary>
        /// Passing Color.Empty keeps the chart area's own font colour. The chart area defaults to
        /// 533 by 400. The data table starts hidden and the legend starts shown. The 3D defaults
        /// are 100% depth and height, gaps of 150, elevation 15 and rotation 20.
        /// </summary>
        private void Init(Font font, Color fontColor)
        {
            palette = new ColorsChart2003(null, false);
            paletteExcel4 = new ColorsChart2003(null, true);
            chartArea = new ChartFrameRender2003(this, this, AreaParentTypeChart.ChartArea);
            chartArea.Width = 533;
            chartArea.Height = 400;
            chartArea.SetInternalFont(font);
            if (!fontColor.IsEmpty)
                chartArea.FontColor = fontColor;
            categoryAxis = new AxisRender2003(this, AxisTypeChart.X);
            category2Axis = new AxisRender2003(this, AxisTypeChart.X2);
            // The secondary category and value axes start hidden. The series axis is shown only
            // for the 3D types listed in HasSeriresAxis.
            category2Axis.IsVisible = false;
            valueAxis = new AxisRender2003(this, AxisTypeChart.Y);
            value2Axis = new AxisRender2003(this, AxisTypeChart.Y2);
            value2Axis.IsVisible = false;
            seriesAxis = new AxisRender2003(this, AxisTypeChart.Z);
            seriesAxis.IsVisible = this.HasSeriresAxis;
            chartDataTable = new ChartDataTableRender2003(this);
            isDataTableShown = false;
            isLegendShown = true;
            isRectangularCornered = true;
            legend = new LegendRender2003(this, this, AreaParentTypeChart.Legend);
            nSeries = new SeriesCollectionRender2003(this);
            plotArea = new ChartFrameRender2003(this, this, AreaParentTypeChart.PlotArea);
            title = new TitleRender2003(this, this, AreaParentTypeChart.ChartTitle);
            type = ChartTypeChart.Column;
            isDate1904 = false;
            rightAngleAxes = true;
            autoScaling = true;
            isInnerMode = false;
            subCharts = new List<ChartRender>();
            depthPercent = 100;
            gapDepth = 150;
            gapWidth = 150;
            heightPercent = 100;
            elevation = 15;
            rotation = 20;
            walls = new WallsRender2003(this);
            floor = new FloorRender2003(this);
            this.shapes = new ShapesShape2003(this);
            m_FormatRelInfo = new Aspose.Cells.Format.FormatRelInfo();
        }

        internal AxisRender2003 CategoryAxisInternal => (AxisRender2003)this.categoryAxis;

        internal AxisRender2003 Category2AxisInternal => (AxisRender2003)this.category2Axis;

        internal ChartFrameRender2003 ChartAreaInternal => (ChartFrameRender2003)this.chartArea;

        internal ChartDataTableRender2003 ChartDataTableInternal => (ChartDataTableRender2003)this.chartDataTable;

        internal FloorRender2003 FloorInternal => (FloorRender2003)this.floor;

        internal LegendRender2003 LegendInternal => (LegendRender2003)this.legend;

        internal SeriesCollectionRender2003 NSeriesInternal => (SeriesCollectionRender2003)this.nSeries;

        internal ChartFrameRender2003 PlotAreaInternal => (ChartFrameRender2003)this.plotArea;

        internal AxisRender2003 ValueAxisInternal => (AxisRender2003)this.valueAxis;

        internal AxisRender2003 Value2AxisInternal => (AxisRender2003)this.value2Axis;

        internal AxisRender2003 SeriesAxisInternal => (AxisRender2003)this.seriesAxis;

        internal TitleRender2003 TitleInternal => (TitleRender2003)this.title;

        internal WallsRender2003 WallsInternal => (WallsRender2003)this.walls;

        /// <summary>
        /// Side and back walls are the same WallsRender object here, so a change to one shows on
        /// the other.
        /// </summary>
        internal override WallsRender SideWalls => this.walls;

        internal override WallsRender BackWalls => this.walls;

        /// <summary>
        /// Always reads 0, and the setter ignores any value assigned.
        /// </summary>
        internal override int StyleIndex
        {
            get { return 0; }
            set { }
        }
        internal ColorsChart2003 Palette(bool useExcel4Palette)
        {
            if (useExcel4Palette)
            {
                return paletteExcel4;
            }
            else
            {
                return palette;
            }
        }

        /// <summary>
        /// Only the colours array is used. The style method, style count and variation list are
        /// ignored, and both palettes receive the same colours.
        /// </summary>
        internal override void ChangePalette(Color[] colors, ColorStyleMethod colorStyleMethod, int colorStyleCount, IList variationList)
        {
            palette.ChangePalette(colors, false);
            paletteExcel4.ChangePalette(colors, true);
        }
        /// <summary>
        /// A visible border adds its width to both dimensions so the stroke fits. A width between 0
        /// and 1 still adds 1: with a 0.5 border, 533 by 400 becomes 534 by 401. Wider borders add
        /// the value from UtilDrawing.ToCeilingInt. A hidden border adds nothing.
        /// </summary>
        internal override Size ActualChartSize
        {
            get
            {
                if (ChartAreaInternal.BorderInternal.IsVisible)
                {
                    double width = ChartAreaInternal.BorderInternal.Width;
                    int d = 0;
                    if (width > 0 && width < 1)
                    {
                        d = 1;
                    }
                    else
                    {
                        d = UtilDrawing.ToCeilingInt(width);
                    }
                    return new Size(Width + d, Height + d);
                }
                else
                {
                    return new Size(Width, Height);
                }
            }
        }

        internal ShapesShape2003 Shapes
        {
            get { return shapes; }
            set { shapes = value; }
        }
        /// <summary>
        /// Does nothing unless IsBlackAndWhite is set. The floor and the series axis are converted
        /// only for 3D charts, since only those draw them.
        /// </summary>
        private void SetBlackAndWhite()
        {
            if (!IsBlackAndWhite)
            {
                return;
            }
            TitleInternal.SetBlackAndWhite();
            ChartAreaInternal.SetBlackAndWhite();
            PlotAreaInternal.SetBlackAndWhite();
            categoryAxis.SetBlackAndWhite();
            valueAxis.SetBlackAndWhite();
            category2Axis.SetBlackAndWhite();
            value2Axis.SetBlackAndWhite();
            LegendInternal.SetBlackAndWhite();
            ChartDataTableInternal.SetBlackAndWhite();
            NSeriesInternal.SetBlackAndWhite();
            if (Is3DChart())
            {
                FloorInternal.AreaInternal.SetBlackAndWhite();
                FloorInternal.BorderInternal.SetBlackAndWhite();
                SeriesAxisInternal.SetBlackAndWhite();
            }
        }

        /// <summary>
        /// The helper covers the chart's position and size, and is rebuilt at the start of each
        /// Render or Calculate.
        /// </summary>
        private void CreateBlankHelper()
        {
            BlankHelper = new ChartBlankHelper(new Rectangle(x, y, Width, Height), this);
        }

        /// <summary>
        /// A plot area with a manual size returns the stored values unchanged. With an automatic
        /// size, each value is divided by the chart-area dimension less 10. For example, a chart
        /// area 510 wide gives w = 500, so BoundingBox_X = 50 becomes 0.1.
        /// </summary>
        internal RectangleF BoundingBox
        {
            get
            {
                RectangleF boundingBox;

                if (!PlotArea.IsSizeAuto)
                {
                    boundingBox = new RectangleF(BoundingBox_X, BoundingBox_Y,
                        BoundingBox_Width, BoundingBox_Height);
                }
                else
                {
                    int w = chartArea.Width - 10;
                    int h = chartArea.Height - 10;

                    boundingBox = new RectangleF(((float)BoundingBox_X) / w,
                       ((float)BoundingBox_Y) / h,
                       ((float)BoundingBox_Width) / w, ((float)BoundingBox_Height) / h);
                }

                return boundingBox;
            }
        }

        /// <summary>
        /// Stores the four values as given; no scaling happens here.
        /// </summary>
        internal void SetBoundingBox(bool is4000Unit, int x, int y, int width, int height)
        {
            this.m_is4000Unit = is4000Unit;

            this.BoundingBox_X = x;
            this.BoundingBox_Y = y;
            this.BoundingBox_Width = width;
            this.BoundingBox_Height = height;
        }

        /// <summary>
        /// True only for the six 3D area, column, cone, cylinder, line and pyramid types, which
        /// Init uses to decide whether the series axis is shown.
        /// </summary>
        internal bool HasSeriresAxis
        {
            get
            {
                switch (this.type)
                {
                    case ChartTypeChart.Area3D:
                    case ChartTypeChart.Column3D:
                    case ChartTypeChart.ConicalColumn3D:
                    case ChartTypeChart.CylindricalColumn3D:
                    case ChartTypeChart.Line3D:
                    case ChartTypeChart.PyramidColumn3D:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Covers all six pie variants, including the pie-of-bar and pie-of-pie types.
        /// </summary>
        internal bool IsPie()
        {
            if (this.Type == ChartTypeChart.Pie || this.Type == ChartTypeChart.Pie3D ||
                this.Type == ChartTypeChart.Pie3DExploded || this.Type == ChartTypeChart.PieBar ||
                this.Type == ChartTypeChart.PieExploded || this.Type == ChartTypeChart.PiePie)
            {
                return true;
            }
            return false;
        }

        internal bool IsDoughnut()
        {
            if (this.Type == ChartTypeChart.Doughnut || this.Type == ChartTypeChart.DoughnutExploded)
            {
                return true;
            }
            return false;
        }

        internal bool IsRadar()
        {
            if (this.Type == ChartTypeChart.Radar || this.Type == ChartTypeChart.RadarFilled ||
                this.Type == ChartTypeChart.RadarWithDataMarkers)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the same 2D or 3D helper as Render but skips the black-and-white pass, the
        /// chart-area fill, shapes and the watermark. m_isCalculating stays true for the whole
        /// pass.
        /// </summary>
        internal override void Calculate(bool updateAllPoints)
        {            
            this.m_isCalculating = true;
            CreateBlankHelper();
            if (Is3DChart())
            {
                Chart3DHelperChart2003.Render(this);
            }
            else
            {
                Chart2DHelperChart2003.Render(this);
            }
            SetCalculatedResultsToSourceChart();
            m_isCalculating = false;

        }

        /// <summary>
        /// transparent is the alpha of the red brush; Render passes 150. Nothing is drawn when the
        /// text is null or empty. The text is centred over the whole chart.
        /// </summary>
        internal void DrawEvaluation(int transparent)
        {
            string warterMarker = WarterMarker;
            if (warterMarker == null || warterMarker == "")
            {
                return;
            }

            RectangleF totalSize = new RectangleF(0, 0, Width, Height);

            int size = 10;
            string fontName = "Microsoft Sans Serif";
            Font font = null;
            bool flag1 = false, flag2 = false;            
            using (SolidBrush b = new SolidBrush(Color.FromArgb(transparent, 255, 0, 0)))
            {
                SizeF sizef;
                // Starting at size 10, the font grows while the text is narrower than 55% of the
                // chart width and shrinks while it is wider than 80%. For a chart 533 wide, that
                // keeps the width between about 293 and 426. The loop also stops at size 1, or
                // once it has moved both up and down, so it cannot swing back and forth between
                // two sizes.
                while (true)
                {
                    if (font != null)
                    {
                        // Each measuring font is disposed before the next is made; the last one is
                        // kept for drawing.
                        font.Dispose();
                    }
                    font = UtilDrawing.CreateFont(fontName, (float)size, FontStyle.Regular);
                    sizef = graphics.MeasureString(warterMarker, font);
                    if (sizef.Width < totalSize.Width * 0.55)
                    {
                        size++;
                        flag1 = true;
                    }
                    else if (sizef.Width > totalSize.Width * 0.8)
                    {
                        size--;
                        flag2 = true;
                    }
                    else
                    {
                        break;
                    }

                    if (size <= 1)
                    {
                        break;
                    }
                    if (flag1 && flag2)
                    {
                        break;
                    }
                }

                float pos_X = totalSize.Left + (totalSize.Width - sizef.Width) / 2;
                float pos_Y = totalSize.Top + (totalSize.Height - sizef.Height) / 2;
                RectangleF rect = new RectangleF(pos_X, pos_Y, sizef.Width, sizef.Height);
                GraphicsState graphicsState = null;
                bool flag3 = false;
                // Over a transparent chart area, anti-aliased text is switched on for this one
                // draw, and the saved state restores the previous setting afterwards.
                if (ChartAreaInternal.AreaInternal.IsTransparent)
                {
                    if (graphics.TextRenderingHint != System.Drawing.Text.TextRenderingHint.AntiAlias)
                    {
                        graphicsState = graphics.Save();
                        flag3 = true;
                        graphics.SetTextRenderingHint(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
                    }
                }
                graphics.DrawString(warterMarker, font, b, rect);
                if (flag3)
                {
                    graphics.Restore(graphicsState);
                }
                if (font != null)
                {
                    font.Dispose();
                }
            }
        }

        /// <summary>
        /// Square corners use the area's Paint and the border's Paint. Rounded corners fill and
        /// stroke a path with corner radius 13, using brushes and pens from the 2003 helpers. The
        /// fill and the border share the same rectangle, which already allows for the border width.
        /// </summary>
        private void FillsChartArea()
        {
            RectangleF rect =
                UtilDrawing.GetChartAreaDrawRectangle(this, ActualChartSize,
                (float)ChartAreaInternal.BorderInternal.Width,
                ChartAreaInternal.BorderInternal.IsVisible);
            RectangleF filledRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            if (IsRectangularCornered)
            {
                ChartAreaInternal.AreaInternal.Paint(filledRect);
                ChartAreaInternal.BorderInternal.Paint(rect);
            }
            else
            {
                using (Brush b = AreaHelperChart2003.GetAreaBrush(ChartAreaInternal.AreaInternal, filledRect))
                {
                    FillRoundRect(Graphics, b, filledRect.X, filledRect.Y, filledRect.Width, filledRect.Height, 13);
                }
                using (Aspose.Cells.Internal.Rendering.GarmenixPen p =
                    LineHelperChart2003.GetLinePen(ChartAreaInternal.BorderInternal))
                {
                    DrawRoundRect(Graphics, p, rect.X, rect.Y, rect.Width, rect.Height, 13);
                }
            }
        }

        /// <summary>
        /// The order sets the stacking: the chart-area fill goes under the plot, shapes and
        /// sub-charts go over it, and the watermark is drawn last so nothing covers it.
        /// </summary>
        public override void Render()
        {
            CreateBlankHelper();
            SetBlackAndWhite();
            FillsChartArea();

            
            if (Is3DChart())
            {
                Chart3DHelperChart2003.Render(this);
            }
            else
            {
                Chart2DHelperChart2003.Render(this);
            }            
            Shapes.Render(this.Graphics);

            RenderSubChart();
            this.DrawEvaluation(150);
        }

        /// <summary>
        /// Anti-aliasing is on only for this path, and the saved state is restored afterwards. The
        /// path joins four straight edges with four 90-degree arcs of diameter twice the radius,
        /// running clockwise from the top edge.
        /// </summary>
        static private void DrawRoundRect(AbstractGraphics g, Aspose.Cells.Internal.Rendering.GarmenixPen p, float X, float Y,
            float width, float height, float radius)
        {
            GraphicsState gs = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath gp = new GraphicsPath();

            gp.AddLine(X + radius, Y, X + width - (radius * 2), Y);
            gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));
            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddLine(X, Y + height - (radius * 2), X, Y + radius);
            gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            g.DrawPath(p, gp);
            gp.Dispose();
            g.Restore(gs);
        }

        /// <summary>
        /// Traces the same outline as DrawRoundRect but fills it, so the fill and the border match
        /// when both get the same rectangle and radius.
        /// </summary>
        static private void FillRoundRect(AbstractGraphics g, Brush brush,
            float X, float Y, float width, float height, float radius)
        {
            GraphicsState gs = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(X + radius, Y, X + width - (radius * 2), Y);
            gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
            gp.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));
            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
            gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
            gp.AddLine(X, Y + height - (radius * 2), X, Y + radius);
            gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
            gp.CloseFigure();
            g.FillPath(brush, gp);
            gp.Dispose();
            g.Restore(gs);
        }
    }
}
