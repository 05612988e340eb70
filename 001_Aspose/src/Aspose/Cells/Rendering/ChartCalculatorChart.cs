/*
 * Lays out a chart with an off-screen renderer and writes back into the chart model what the
 * renderer worked out: positions, sizes, scales, texts and automatic colors. Calculate picks the
 * 2007 or 2003 renderer from the chart's original file type. When the type is neither, the
 * workbook's processing mode decides. Covert runs the 2007 renderer in convert mode mainly to
 * resolve automatic formatting. Each path creates a ChartsToImageChart, asks it for a
 * ChartRender2007 or ChartRender2003, copies results through the Set helpers, and disposes the
 * render's Graphics in a finally block. Pixel rectangles become fractions of the chart size
 * through ToFractionUnit, and chart series are matched to rendered series by index lookups that
 * allow gaps.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 用来计算一些图片绘制前需要，但是Excel并未计算好的属性。
    /// 包含对Chart对象完整的计算过程和ToImage部分的计算过程。
    /// </summary>
    internal class ChartCalculatorChart
    {
        private bool mIsForce = false;
        private bool mIsLightly = false;//是否进行轻量级的计算
        /// <summary>
        /// Options from the last Calculate call. Calculate2007 and the 2007 SetSeriesAuto read its
        /// UpdateAllPoints flag, so Calculate has to assign it before any 2007 path runs, the
        /// Covert path included.
        /// </summary>
        private Aspose.Cells.Charts.ChartCalculateOptions m_calculateOptions;
        /// <summary>
        /// 进行完整的计算
        /// </summary>
        /// <param name="sourceChart"></param>
        /// <param name="isForce">是否进一步强制对各个区域进行位置计算和优化（这种计算将覆盖Excel保存的值）</param>
        internal void Calculate(Aspose.Cells.Charts.Chart sourceChart, bool isForce,bool isLightly,Charts. ChartCalculateOptions calculateOptions)
        {
            // The flags and options go into fields before dispatch because the helpers read
            // m_calculateOptions instead of taking it as an argument. A chart saved as 2007 takes
            // Calculate2007, and one saved as 2003 takes Calculate2003. Any other file type falls
            // back to the workbook's Is2007Process flag.
            mIsForce = isForce;
            mIsLightly = isLightly;
            m_calculateOptions = calculateOptions;
            if (sourceChart.OriginalFileType == Charts.FileType.File2007)
            {
                this.Calculate2007(sourceChart, isLightly);
            }
            else if(sourceChart.OriginalFileType == Charts.FileType.File2003)
            {
                this.Calculate2003(sourceChart, isLightly);
            }
            else
            {
                // Here the chart has neither a 2007 nor a 2003 origin, so the workbook's current
                // processing mode decides which renderer lays it out.
                if (sourceChart.Sheets.Workbook.Is2007Process)
                {
                    this.Calculate2007(sourceChart, isLightly);
                }
                else
                {
                    this.Calculate2003(sourceChart, isLightly);
                }
            }
       
        }

        private void Calculate2003(Aspose.Cells.Charts.Chart sourceChart, bool isLightly)
        {
            // The using block disposes the render object. The Graphics of the returned chart image
            // is disposed separately in the finally block, which runs even when one of the copy
            // steps throws.
            using (ChartsToImageChart render = new ChartsToImageChart(null))
            {
                ChartRender2003 chartImage = null;
                try
                {
                    // A null result leaves the chart unchanged. The finally block still runs and
                    // skips disposal because chartImage is null.
                    chartImage = render.Calculate2003(sourceChart);
                    //image接下来对各图表区进行了优化计算，让不同的渲染器渲染效果基本一致。
                    //同时保存计算后的数据，故此处需要我们把计算好的结果重新写入原Chart对象
                    if (chartImage == null)
                    {
                        return;
                    }
                    // BoundingBox goes straight to SetEdgePosition as a fraction rectangle, while
                    // boundingPlot comes from the plot area frame's own fraction conversion.
                    RectangleF boundingBox = chartImage.BoundingBox;//整个图表的边界信息
                    RectangleF boundingPlot = chartImage.PlotAreaInternal.GetBoundFraction();

                    // The 2003 path rewrites the plot area only when the chart does not leave both
                    // its size and its position automatic, or when the stored inner width ratio is
                    // zero. An auto-sized, auto-placed plot area with a nonzero stored width keeps
                    // its values.
                    if (!sourceChart.PlotArea.IsAutoSize || !sourceChart.PlotArea.IsAutoPos || sourceChart.PlotArea.InnerWidthRatioToChart + sourceChart.PlotArea.InnerWidthRatioToChart == 0)
                    {
                        if (!chartImage.Is3DChart())
                        { 
                            // For a 2D chart the edge is the whole bounding box the renderer
                            // computed.
                            sourceChart.PlotArea.SetEdgePosition(boundingBox.X, boundingBox.Y, boundingBox.Width, boundingBox.Height);
                        }
                        else
                        {//如果确实是三维图表的话我们仍然采用绘制区域作为Edge的Rectangle，而不采用绘制实际区域。
                            sourceChart.PlotArea.SetEdgePosition(boundingPlot.X, boundingPlot.Y, boundingPlot.Width, boundingPlot.Height);
                        }
                        // The inner ratios come from the plot area frame's fractions even for 2D
                        // charts, whose edge above came from the bounding box.
                        sourceChart.PlotArea.InnerXRatioToChart = boundingPlot.X;
                        sourceChart.PlotArea.InnerYRatioToChart = boundingPlot.Y;
                        sourceChart.PlotArea.InnerWidthRatioToChart = boundingPlot.Width;
                        sourceChart.PlotArea.InnerHeightRatioToChart = boundingPlot.Height;
                    }
                    // Unlike the 2007 path, this one reads the legend from the Legend property
                    // without a null check and overwrites its edge with the rendered frame's
                    // fractions.
                    RectangleF boundingLegend = chartImage.LegendInternal.ChartFrameInternal.GetBoundFraction();
                    Legend target = sourceChart.Legend;

                    target.SetEdgePosition(boundingLegend.X, boundingLegend.Y, boundingLegend.Width, boundingLegend.Height);

                    // Axis titles and display unit labels are written before the axis scales. All
                    // four axes are processed whether or not the chart shows them.
                    SetAxis2003TotalTitle(sourceChart, chartImage);

                    #region 2003坐标轴计算数据写入Chart
                    // Value axes copy a scale value only where the chart leaves it automatic,
                    // while category axes copy theirs unconditionally. See SetValueAxis and
                    // SetCategoryAxis.
                    SetValueAxis(sourceChart.ValueAxis, chartImage.ValueAxisInternal);

                    SetCategoryAxis(sourceChart.CategoryAxis, chartImage.CategoryAxis, chartImage.IsDate1904);

                    SetValueAxis(sourceChart.SecondValueAxis, chartImage.Value2AxisInternal);

                    SetCategoryAxis(sourceChart.SecondCategoryAxis, chartImage.Category2Axis, chartImage.IsDate1904);
                    #endregion

                    // This overload takes the 2003 renderer and writes nothing for a 2D chart.
                    SetWallsPosition(sourceChart, chartImage);

                    #region 计算文本
                    #region  获取文本总标题
                    // When GetInternalTitle gives null, no title is written and the render's title
                    // is ignored.
                    Title sourceTitle = sourceChart.GetInternalTitle();
                    if (sourceTitle != null)
                    {
                        // An automatic title adopts the rendered text only when that text is
                        // non-empty, so an empty render does not blank out a title.
                        if (sourceTitle.IsAutoText && chartImage.Title.Text != "")
                        {
                            sourceTitle.SetInternalText(chartImage.Title.Text);
                        }
                        // InnerText is read after the possible update above, so a title whose text
                        // was just filled in also gets its layout. A title left without text keeps
                        // its stored layout.
                        if (!string.IsNullOrEmpty(sourceTitle.InnerText))
                        {
                            // The default rectangle is where the renderer would place the title on
                            // its own, and the bound rectangle is where it actually ended up. Both
                            // are fractions of the chart size.
                            RectangleF defaultRect = chartImage.TitleInternal.ChartFrameInternal.GetDefaultBoundFraction();
                            sourceTitle.SetDefaultPosition(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                            RectangleF boundRect = chartImage.TitleInternal.ChartFrameInternal.GetBoundFraction();
                            sourceTitle.SetEdgePosition(boundRect.X, boundRect.Y, boundRect.Width, boundRect.Height);

                            // Only the 2003 path also stores the bound corner as X and Y ratios.
                            // The 2007 path does not set them.
                            sourceTitle.XRatioToChart = boundRect.X;
                            sourceTitle.YRatioToChart = boundRect.Y;

                            // Width and height are stored in pixels from the frame's actual
                            // rectangle, not as fractions.
                            sourceTitle.WidthPixelInternal = chartImage.TitleInternal.ChartFrameInternal.ActualRect.Width;
                            sourceTitle.HeightPixelInternal = chartImage.TitleInternal.ChartFrameInternal.ActualRect.Height;
                        }
                    }
                    #endregion

                    // This path has no SetAuto2003 step, so the 2003 series pass is called
                    // directly. It copies names, automatic formatting, point values and geometry,
                    // and label positions.
                    SetSeriesAuto(sourceChart.NSeries, chartImage.NSeriesInternal, chartImage);


                    #region 设置X轴
                    // For the 2003 renderer, SetAxis copies axis labels only, and only for axes
                    // the renderer marks visible.
                    SetAxis(sourceChart.CategoryAxis, chartImage.CategoryAxisInternal);

                    #region 设置X轴2

                    SetAxis(sourceChart.SecondCategoryAxis, chartImage.Category2AxisInternal);
                    #endregion

                    #endregion

                    #region 设置Y轴
                    SetAxis(sourceChart.ValueAxis, chartImage.ValueAxisInternal);

                    #region 设置Y轴2
                    SetAxis(sourceChart.SecondValueAxis, chartImage.Value2AxisInternal);

                    #endregion
                    #endregion



                    #endregion

                }
                finally
                {
                    // The null checks let disposal be skipped when the renderer returned no image
                    // or the image has no Graphics.
                    if (chartImage != null && chartImage.Graphics != null)
                    {
                        chartImage.Graphics.Dispose();
                    }
                }
            }
        }


        /// <summary>
        /// Copies title and display unit label layout for the primary and secondary category axes,
        /// then the primary and secondary value axes of a 2003 render.
        /// </summary>
        private void SetAxis2003TotalTitle(Chart sourceChart, ChartRender2003 destChart)
        {
            SetAxis2003Title(sourceChart.CategoryAxis, destChart.CategoryAxisInternal);
            SetAxis2003Title(sourceChart.SecondCategoryAxis, destChart.Category2AxisInternal);
            SetAxis2003Title(sourceChart.ValueAxis, destChart.ValueAxisInternal);
            SetAxis2003Title(sourceChart.SecondValueAxis, destChart.Value2AxisInternal);

        }

        /// <summary>
        /// Sets the title position type from the renderer and adopts rendered text for an automatic
        /// title. When the title has text, it copies the title's default and actual position as
        /// chart fractions plus its pixel size. The default comes from the frame's pixel
        /// DefaultRect converted by ToFractionUnit against the rendered chart, and the edge comes
        /// from GetBoundFraction. The display unit label is copied only when both the chart axis
        /// and the rendered axis have a display unit, so None on either side keeps the stored label
        /// layout.
        /// </summary>
        private void SetAxis2003Title(Axis source, AxisRender2003 dest)
        {
            source.AxisTitlePosType = ChartsEnumsConverterChart.ToAxisTitleType(dest.AxisTitlePosType);
            Title sourceTitle = source.GetInternalTitle();
            if (sourceTitle != null)
            {
                if (sourceTitle.IsAutoText && dest.Title.Text != "")
                {
                    sourceTitle.SetInternalText(dest.Title.Text);
                }
                if (!string.IsNullOrEmpty(sourceTitle.InnerText))
                {
                    Rectangle targetRect = dest.TitleInternal.ChartFrameInternal.DefaultRect;
                    // ToFractionUnit divides X and Width by the rendered chart's width, and Y and
                    // Height by its height.
                    Rectangle rect = new Rectangle(targetRect.X, targetRect.Y, targetRect.Width, targetRect.Height);
                    RectangleF defaultRect = ToFractionUnit(rect, dest.Chart);
                    sourceTitle.SetDefaultPosition(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                    RectangleF boundRect = dest.TitleInternal.ChartFrameInternal.GetBoundFraction();
                    sourceTitle.SetEdgePosition(boundRect.X, boundRect.Y, boundRect.Width, boundRect.Height);

                    sourceTitle.XRatioToChart = boundRect.X;
                    sourceTitle.YRatioToChart = boundRect.Y;

                    sourceTitle.WidthPixelInternal = dest.TitleInternal.ChartFrameInternal.ActualRect.Width;
                    sourceTitle.HeightPixelInternal = dest.TitleInternal.ChartFrameInternal.ActualRect.Height;
                }
            }
            if (source.DisplayUnit != DisplayUnitType.None && dest.DisplayUnitInternal.DisplayUnitType != DisplayUnitTypeChart.None)
            {
                Rectangle DefaultRect = dest.DisplayUnitInternal.ChartFrameInternal.DefaultRect;
                Rectangle rect = new Rectangle(DefaultRect.X, DefaultRect.Y, DefaultRect.Width, DefaultRect.Height);
                RectangleF defaultRect = ToFractionUnit(rect, dest.Chart);
                source.DisplayUnitLabel.SetDefaultPosition(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                RectangleF boundRect = dest.DisplayUnitInternal.ChartFrameInternal.GetBoundFraction();
                source.DisplayUnitLabel.SetEdgePosition(boundRect.X, boundRect.Y, boundRect.Width, boundRect.Height);
                source.DisplayUnitLabel.WidthPixelInternal = dest.DisplayUnitInternal.ChartFrameInternal.ActualRect.Width;
                source.DisplayUnitLabel.HeightPixelInternal = dest.DisplayUnitInternal.ChartFrameInternal.ActualRect.Height;
            }
        }

        /// <summary>
        /// Compared with the 2003 path, the plot area edge is always rewritten here, the inner plot
        /// area only when its position is automatic on both axes, and the legend only when the
        /// chart has one. Axis scales, walls, the chart title and axis titles follow. SetAuto2007
        /// runs last and copies frame, axis, series and point formatting and layout.
        /// </summary>
        private void Calculate2007(Aspose.Cells.Charts.Chart sourceChart, bool isLightly)
        {
           
            using (ChartsToImageChart render = new ChartsToImageChart(null))
            {
                ChartRender2007 chartImage = null;
                try
                {
                    // The UpdateAllPoints option goes to the renderer here and is read again by
                    // SetSeriesAuto, so both steps see the same setting.
                    chartImage = render.Calculate2007(sourceChart,m_calculateOptions.UpdateAllPoints);
                    //image接下来对各图表区进行了优化计算，让不同的渲染器渲染效果基本一致。
                    //同时保存计算后的数据，故此处需要我们把计算好的结果重新写入原Chart对象
                    if (chartImage == null)
                    {
                        return;
                    }

                    RectangleF boundingBox = chartImage.BoundingBox;//整个图表的边界信息
                    // The plot frame's fractions serve as the edge for 3D charts below, and they
                    // become the inner plot area when both positions are automatic.
                    RectangleF boundingPlot = chartImage.PlotAreaInternal.GetBoundFraction();
                    if (!chartImage.Is3DChart())
                    {
                        sourceChart.PlotArea.SetEdgePosition(boundingBox.X, boundingBox.Y, boundingBox.Width, boundingBox.Height);
                    }
                    else
                    {//如果确实是三维图表的话我们仍然采用绘制区域作为Edge的Rectangle，而不采用绘制实际区域。
                        sourceChart.PlotArea.SetEdgePosition(boundingPlot.X, boundingPlot.Y, boundingPlot.Width, boundingPlot.Height);
                    }
                    // The inner plot area is replaced only when both X and Y positions are
                    // automatic. A manually placed plot area keeps its inner rectangle, although
                    // its edge was already rewritten above.
                    if (sourceChart.PlotArea.IsAutoXPos && sourceChart.PlotArea.IsAutoYPos)
                    {
                        sourceChart.PlotArea.SetInnerPlotArea(boundingPlot.X, boundingPlot.Y, boundingPlot.Width, boundingPlot.Height);
                    }
                    RectangleF boundingLegend = chartImage.LegendInternal.ChartFrameInternal.GetBoundFraction();
                    // A null legend is skipped, and the rendered legend frame is then written
                    // nowhere.
                    Legend target = sourceChart.GetInternalLegend();
                    if (target != null)
                    {
                        target.SetEdgePosition(boundingLegend.X, boundingLegend.Y, boundingLegend.Width, boundingLegend.Height);
                    }

                    #region 2007坐标轴计算数据写入Chart
                    // The axis order matches the 2003 path: primary value, primary category,
                    // secondary value, secondary category.
                    SetValueAxis(sourceChart.ValueAxis, chartImage.ValueAxisInternal);

                    SetCategoryAxis(sourceChart.CategoryAxis, chartImage.CategoryAxis, chartImage.IsDate1904);

                    SetValueAxis(sourceChart.SecondValueAxis, chartImage.Value2AxisInternal);

                    SetCategoryAxis(sourceChart.SecondCategoryAxis, chartImage.Category2Axis, chartImage.IsDate1904);
                    #endregion

                    // This overload takes the 2007 renderer and returns at once for 2D charts.
                    SetWallsPosition(sourceChart, chartImage);

                    #region 计算文本
                    #region  获取文本总标题
                    Title sourceTitle = sourceChart.GetInternalTitle();
                    if (sourceTitle != null)
                    {
                        if (sourceTitle.IsAutoText && chartImage.Title.Text != "")
                        {
                            sourceTitle.SetInternalText(chartImage.Title.Text);
                        }
                        if (!string.IsNullOrEmpty(sourceTitle.InnerText))
                        {
                            RectangleF defaultRect = chartImage.TitleInternal.ChartFrameInternal.GetDefaultBoundFraction();
                            sourceTitle.SetDefaultPosition(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                            RectangleF boundRect = chartImage.TitleInternal.ChartFrameInternal.GetBoundFraction();
                            sourceTitle.SetEdgePosition(boundRect.X, boundRect.Y, boundRect.Width, boundRect.Height);
                            // The 2007 title gets no X and Y ratios, only the default and edge
                            // fractions and the pixel size.
                            sourceTitle.WidthPixelInternal = chartImage.TitleInternal.ChartFrameInternal.ActualRect.Width;
                            sourceTitle.HeightPixelInternal = chartImage.TitleInternal.ChartFrameInternal.ActualRect.Height;
                        }
                    }
                    #endregion

                    #region 设置X轴
                    // SetAxis2007Title sets each axis's title position type, title text and
                    // layout, and its display unit label.
                    SetAxis2007Title(sourceChart.CategoryAxis, chartImage.CategoryAxisInternal);

                    #region 设置X轴2

                    SetAxis2007Title(sourceChart.SecondCategoryAxis, chartImage.Category2AxisInternal);
                    #endregion



                    #endregion

                    #region 设置Y轴
                    SetAxis2007Title(sourceChart.ValueAxis, chartImage.ValueAxisInternal);

                    #region 设置Y轴2
                    SetAxis2007Title(sourceChart.SecondValueAxis, chartImage.Value2AxisInternal);

                    #endregion
                    #endregion

                    // SetAuto2007 runs after every layout value is written. It fills automatic
                    // areas, borders and markers, axis labels, and per-series and per-point data,
                    // including data label positions.
                    SetAuto2007(sourceChart, chartImage);
                    #endregion

                }
                finally
                {
                    if (chartImage != null && chartImage.Graphics != null)
                    {
                        chartImage.Graphics.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the same steps as SetAxis2003Title except that it stores no X and Y ratios for the
        /// title. It adopts rendered text for an automatic title, copies the title's default and
        /// actual layout when it has text, and copies the display unit label layout when both sides
        /// have a display unit.
        /// </summary>
        private void SetAxis2007Title(Axis source, AxisRender2007 dest)
        {
            source.AxisTitlePosType = ChartsEnumsConverterChart.ToAxisTitleType( dest.AxisTitlePosType);
            Title sourceTitle = source.GetInternalTitle();
            if (sourceTitle != null)
            {
                if (sourceTitle.IsAutoText && dest.Title.Text != "")
                {
                    sourceTitle.SetInternalText(dest.Title.Text);
                }
                if (!string.IsNullOrEmpty(sourceTitle.InnerText))
                {
                    Rectangle targetRect = dest.TitleInternal.ChartFrameInternal.DefaultRect;
                    Rectangle rect = new Rectangle(targetRect.X, targetRect.Y, targetRect.Width, targetRect.Height);
                    RectangleF defaultRect = ToFractionUnit(rect, dest.Chart);
                    sourceTitle.SetDefaultPosition(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                    RectangleF boundRect = dest.TitleInternal.ChartFrameInternal.GetBoundFraction();
                    sourceTitle.SetEdgePosition(boundRect.X, boundRect.Y, boundRect.Width, boundRect.Height);
                    sourceTitle.WidthPixelInternal = dest.TitleInternal.ChartFrameInternal.ActualRect.Width;
                    sourceTitle.HeightPixelInternal = dest.TitleInternal.ChartFrameInternal.ActualRect.Height;
                }
            }
            // Both conditions must hold. A chart axis with a display unit whose render has none
            // leaves its label's stored position as it was.
            if (source.DisplayUnit != DisplayUnitType.None && dest.DisplayUnitInternal.DisplayUnitType != DisplayUnitTypeChart.None)
            {
                Rectangle DefaultRect = dest.DisplayUnitInternal.ChartFrameInternal.DefaultRect;
                Rectangle rect = new Rectangle(DefaultRect.X, DefaultRect.Y, DefaultRect.Width, DefaultRect.Height);
                RectangleF defaultRect = ToFractionUnit(rect, dest.Chart);
                source.DisplayUnitLabel.SetDefaultPosition(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                RectangleF boundRect = dest.DisplayUnitInternal.ChartFrameInternal.GetBoundFraction();
                source.DisplayUnitLabel.SetEdgePosition(boundRect.X, boundRect.Y, boundRect.Width, boundRect.Height);
                source.DisplayUnitLabel.WidthPixelInternal = dest.DisplayUnitInternal.ChartFrameInternal.ActualRect.Width;
                source.DisplayUnitLabel.HeightPixelInternal = dest.DisplayUnitInternal.ChartFrameInternal.ActualRect.Height;
            
            }
        }

        /// <summary>
        /// Copies the category axis scale from the rendered axis. Tick label spacing is taken only
        /// when either side uses a category scale and the chart leaves spacing automatic. Major and
        /// minor units and the maximum and minimum values are overwritten regardless of the chart's
        /// auto flags. When the rendered axis is not an automatic scale, the major, base and minor
        /// time unit scales are also copied after conversion by ToTimeUnit.
        /// </summary>
        private void SetCategoryAxis(Axis sourceAxis, AxisRender destAxis, bool isDate1904)
        {
            // Either side is enough. A chart axis on automatic scale whose render uses a category
            // scale still takes the rendered spacing if its spacing is automatic.
            if (sourceAxis.CategoryType == CategoryType.CategoryScale || destAxis.CategoryType == CategoryTypeChart.CategoryScale)
            {
                if (sourceAxis.IsAutoTickLabelSpacing)
                {
                    sourceAxis.SetInternalTickLabelSpacing (destAxis.TickLabelSpacing);
                }
            }
            sourceAxis.SetInternalMajorUnit(destAxis.MajorUnit);
            // Both branches set the maximum. Only a non-automatic rendered scale adds the major
            // and base unit scales, so a rendered Months unit becomes TimeUnit.Months on the chart
            // axis.
            if (destAxis.CategoryType == CategoryTypeChart.AutomaticScale)
            {
                sourceAxis.SetInternalMaxValue(destAxis.MaxValue);
            }
            else
            {
                sourceAxis.SetInternalMaxValue (destAxis.MaxValue);
                sourceAxis.SetInternalMajorUnitScale( ToTimeUnit(destAxis.MajorUnitScale));
                sourceAxis.SetInternalBaseUnitScale (ToTimeUnit(destAxis.BaseUnitScale));
            }
            sourceAxis.SetInternalMinorUnit ( destAxis.MinorUnit);
            // The minimum follows the same split: it is set in both branches, and the minor unit
            // scale is copied only for a non-automatic rendered scale.
            if (destAxis.CategoryType == CategoryTypeChart.AutomaticScale)
            {
                sourceAxis.SetInternalMinValue (destAxis.MinValue);
            }
            else
            {
                sourceAxis.SetInternalMinValue (destAxis.MinValue);
                sourceAxis.SetInternalMinorUnitScale (ToTimeUnit ( destAxis.MinorUnitScale));
            }
            // Tick label data is replaced after either branch.
            sourceAxis.SetTickLabels(destAxis.TickLabels);
        }


        /// <summary>
        /// Visibility is always copied, but each scale value is copied only where the chart marks
        /// it automatic, so a user-set major unit, maximum, minor unit or minimum survives. For
        /// example, an axis with a fixed maximum of 100 and an automatic minimum keeps 100 and
        /// takes the rendered minimum.
        /// </summary>
        private void SetValueAxis(Axis sourceAxis, AxisRender destAxis)
        {
            sourceAxis.IsVisible = destAxis.IsVisible;
            if (sourceAxis.IsMajorUnitAuto)
            {
                sourceAxis.SetInternalMajorUnit(destAxis.MajorUnit);
            }
            if (sourceAxis.IsMaxValueAuto)
            {
                sourceAxis.SetInternalMaxValue(destAxis.MaxValue);
            }
            if (sourceAxis.IsMinorUnitAuto)
            {
                sourceAxis.SetInternalMinorUnit(destAxis.MinorUnit);
            }

            if (sourceAxis._IsAutoMinValue)
            {
                sourceAxis.SetInternalMinValue (destAxis.MinValue);
            }

            // Tick labels are replaced whatever the auto flags above say.
            sourceAxis.SetTickLabels(destAxis.TickLabels);

        }

        private void SetDataLabelsPosition(SeriesCollection sourceNSeries, SeriesCollectionRender2007 destNSeries, ChartRender2007 destChart)
        {
            for (int i = 0; i < sourceNSeries.Count; i++)
            {
                Series sourceSeries = (Series)sourceNSeries[i];
                SeriesRender2007 destSeries = GetSeriesBysourceIndex(destNSeries, i);
                int frameBlank = DataLabelsHelperChart2007.FrameBlank;
                if (destSeries != null && destSeries.IsPieSeries)
                {
                    //饼图的dataLabel的默认位置和饼图的遮挡，所以只进行水平扩展
                    frameBlank = PieHelperChart2007.FrameBlank;
                }
                int pointCount = sourceSeries.Points.Count;
                if (destSeries != null && destSeries is SeriesRender2007)
                {
                    for (int j = 0; j < pointCount; j++)
                    {
                        ChartPoint sourcePoint = sourceSeries.Points[j];
                        ChartPointRender2007 destPoint = destSeries.PointsInternal.getInternalChartPoint (j);
                        if (destPoint != null)
                        {
                            Rectangle defaultRect = destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect;
                            Rectangle rect = new Rectangle(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                            if (destPoint.DataLabelsInternal.IsLegendKeyShown)
                            {
                                rect.X -= frameBlank;
                                rect.Width += 2 * frameBlank;
                            }
                            rect.Y -= frameBlank;
                            rect.Height += 2 * frameBlank;
                            RectangleF defaultRectRatio = ToFractionUnit(rect, destChart);
                            sourcePoint.DataLabels.SetDefaultPosition(defaultRectRatio.X, defaultRectRatio.Y, defaultRectRatio.Width, defaultRectRatio.Height);

                               
                            Rectangle actualRect = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect;
                            RectangleF edgeRect = ToFractionUnit(actualRect ,destChart);
                            sourcePoint.DataLabels.SetEdgePosition(edgeRect.X, edgeRect.Y, edgeRect.Width, edgeRect.Height);

                            #region 设置dataLabel的
                            sourcePoint.DataLabels.WidthPixelInternal = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect.Width;
                            sourcePoint.DataLabels.HeightPixelInternal = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect.Height;
                            #endregion
                            
                        }

                    }
                    for (int j = 0; j < sourceSeries.TrendLines.Count; j++)
                    {
                        Trendline trendline = sourceSeries.TrendLines[j];
                        TrendlineRender2007 trendlineRender2007 = destSeries.TrendlinesInternal.GetInternalTrendline ( j);
                        if (trendlineRender2007 != null)
                        {
                            Rectangle defaultRect = trendlineRender2007.DataLabelsInternal.ChartFrameInternal.DefaultRect;
                            Rectangle rect = new Rectangle(defaultRect.X, defaultRect.Y, defaultRect.Width, defaultRect.Height);
                            RectangleF defaultRectRatio = ToFractionUnit(rect, destChart);
                            trendline.DataLabels.SetDefaultPosition(defaultRectRatio.X, defaultRectRatio.Y, defaultRectRatio.Width, defaultRectRatio.Height);


                            Rectangle actualRect = trendlineRender2007.DataLabelsInternal.ChartFrameInternal.ActualRect;
                            RectangleF edgeRect = ToFractionUnit(actualRect, destChart);
                            trendline.DataLabels.SetEdgePosition(edgeRect.X, edgeRect.Y, edgeRect.Width, edgeRect.Height);

                            #region 设置dataLabel的
                            trendline.DataLabels.WidthPixelInternal = trendlineRender2007.DataLabelsInternal.ChartFrameInternal.ActualRect.Width;
                            trendline.DataLabels.HeightPixelInternal = trendlineRender2007.DataLabelsInternal.ChartFrameInternal.ActualRect.Height;
                            #endregion
                        }

                    }
                }
            }


        }

        /// <summary>
        /// Finds the rendered series whose ID equals a chart series' position. The fast path checks
        /// the series at the same position. A linear scan handles gaps, for example when position 2
        /// of the rendered list holds ID 3 because one series was not rendered. It returns null for
        /// an empty list or when no ID matches, and callers then skip that chart series.
        /// </summary>
        private SeriesRender2007 GetSeriesBysourceIndex(SeriesCollectionRender2007 destNSeries, int sourceIndex)
        {
            if (destNSeries.Count == 0)
            {
                return null;
            }
            // The range test keeps GetInternalSeries inside the list. An index at or past the end
            // goes straight to the scan.
            if (sourceIndex >= 0 && sourceIndex < destNSeries.Count)
            {
                SeriesRender2007 series = destNSeries.GetInternalSeries (sourceIndex);
                // The fast path hits whenever no earlier series is missing from the render. For
                // example, with three series all rendered, position 1 holds ID 1.
                if (series.ID == sourceIndex)
                {
                    return series;
                }
               
            }
            // The scan returns the first series with a matching ID, and any later one with the
            // same ID is ignored.
            for (int i = 0; i < destNSeries.Count; i++)
            {
                if (destNSeries[i].ID == sourceIndex)
                {
                    return (SeriesRender2007)destNSeries[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Converts a pixel rectangle to fractions of the rendered chart's width and height. For a
        /// 400 by 300 chart, the rectangle (40, 30, 200, 150) becomes (0.1, 0.1, 0.5, 0.5). The
        /// division is done in float, so a zero chart width or height gives infinity or NaN rather
        /// than an exception.
        /// </summary>
        private RectangleF ToFractionUnit(Rectangle sourceRect, ChartRender destChart)
        {
            RectangleF result = RectangleF.Empty;
            result.X = (float)sourceRect.X / (float)destChart.Width;
            result.Y = (float)sourceRect.Y / (float)destChart.Height;
            result.Width = (float)sourceRect.Width / (float)destChart.Width;
            result.Height = (float)sourceRect.Height / (float)destChart.Height;
            return result;
        }


        /// <summary>
        /// Copies wall geometry from a 2007 render, and only for 3D charts. X is the rendered
        /// xCenter unchanged. The Y passed on is the rendered Y minus half the height, so a Y of
        /// 100 with a height of 40 is written as 80. Width, height, depth and the cube corner
        /// points are copied as the render holds them.
        /// </summary>
        private void SetWallsPosition (Aspose.Cells.Charts.Chart sourceChart, ChartRender2007 destChart)
        {
            if (destChart.Is3DChart() == false)
                return; //Only ThreeDChart has wall
            Aspose.Cells.Charts.Walls wall = sourceChart.Walls;
            WallsRender2007 destWall = destChart.WallsInternal;
            wall.SetWallsPosition(destWall.xCenter, destWall.Y - destWall.Height / 2f, destWall.Width, destWall.Height, destWall.Depth);
            wall.SetCubePoints(destWall.CubePoints);
        }

        /// <summary>
        /// Does the same as the 2007 overload, reading the wall geometry from a 2003 render.
        /// </summary>
        private void SetWallsPosition(Aspose.Cells.Charts.Chart sourceChart, ChartRender2003 destChart)
        {
            if (destChart.Is3DChart() == false)
                return; //Only ThreeDChart has wall
            Aspose.Cells.Charts.Walls wall = sourceChart.Walls;
            WallsRender2003 destWall = destChart.WallsInternal;
            wall.SetWallsPosition(destWall.xCenter, destWall.Y - destWall.Height / 2f, destWall.Width, destWall.Height, destWall.Depth);
            wall.SetCubePoints(destWall.CubePoints);
        }

        /// <summary>
        /// Maps the renderer's time unit to the chart enum. Years and Months map directly, and
        /// every other value becomes Days.
        /// </summary>
        private Aspose.Cells.Charts.TimeUnit ToTimeUnit(TimeUnitChart timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnitChart.Years:
                    {
                        return Aspose.Cells.Charts.TimeUnit.Years;
                    }
                case TimeUnitChart.Months:
                    {
                        return Aspose.Cells.Charts.TimeUnit.Months;
                    }
                default:
                    {
                        return Aspose.Cells.Charts.TimeUnit.Days;
                    }
            }
        }

        #region 计算Auto
        /// <summary>
        /// Runs the layout-free pass that resolves automatic formatting. Charts saved as 2007 take
        /// Convert2007, and every other file type goes to Convert2003, including charts with no
        /// 2003 origin.
        /// </summary>
        internal void Covert(Aspose.Cells.Charts.Chart sourceChart)
        {
            if (sourceChart.OriginalFileType == Charts.FileType.File2007)
            {
                this.Convert2007(sourceChart);
            }
            else
            {
                this.Convert2003(sourceChart);
            }
        }

        private void Convert2007(Aspose.Cells.Charts.Chart sourceChart)
        {
            using (ChartsToImageChart render = new ChartsToImageChart(null))
            {
                // IsConvert is set before Calculate2007 runs, and the false argument turns off
                // UpdateAllPoints for the render itself.
                render.IsConvert = true;
                ChartRender2007 chartImage = null;
                try
                {
                    chartImage = render.Calculate2007(sourceChart, false);
                    // SetAuto2007 returns at once on a null render, so it needs no guard here. The
                    // plot area step below checks for null on its own.
                    SetAuto2007(sourceChart, chartImage);

                    // Only a plot area with a manual size in inner mode is rewritten here.
                    // Auto-sized plot areas keep their stored positions.
                    if (chartImage != null && chartImage.PlotAreaInternal.IsSizeAuto == false && chartImage.IsInnerMode)
                    {
                        //需要根据Inner调整位置后进行应用:
                        RectangleF rectf = new RectangleF(chartImage.BoundingBox.X, chartImage.BoundingBox.Y, chartImage.BoundingBox.Width, chartImage.BoundingBox.Height);
                        // The bounding box is written as the edge first, and the plot frame's
                        // fractions then become the inner plot area.
                        sourceChart.PlotArea.SetEdgePosition(rectf.X, rectf.Y, rectf.Width, rectf.Height);
                        rectf = chartImage.PlotAreaInternal.GetBoundFraction();
                        sourceChart.PlotArea.SetInnerPlotArea(rectf.X, rectf.Y, rectf.Width, rectf.Height);
                    }
                }
                finally
                {
                    if (chartImage != null && chartImage.Graphics != null)
                    {
                        chartImage.Graphics.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the renderer's automatic formatting back into the chart in a fixed order: chart
        /// area, plot area, legend with its entry labels, title, the four axes, then series and
        /// points. The legend and title are skipped when the chart has none, and the legend entry
        /// list is rebuilt on each call. For 3D charts it then clears an automatic plot area fill
        /// and copies wall and floor area and border formatting from the render.
        /// </summary>
        private void SetAuto2007(Chart sourceChart, ChartRender2007 destChart)
        {
            if (destChart == null)
            {
                return;
            }


            // The 3D test uses the chart's own type, not the renderer's, and decides whether walls
            // and floor are touched.
            bool threeD = ChartObjUtil.Is3D(sourceChart.Type);


            // Chart area and plot area are processed without a null test, unlike the legend and
            // title below.
            SetChartFrame(sourceChart.ChartArea, destChart.ChartAreaInternal, sourceChart);

            SetChartFrame(sourceChart.PlotArea, destChart.PlotAreaInternal, sourceChart);

            var l = sourceChart.GetInternalLegend();
            if (l != null)
            {
                SetChartFrame(sourceChart.Legend, destChart.LegendInternal.ChartFrameInternal, sourceChart);
                // Entry labels are rebuilt only when a legend exists, so a chart without one keeps
                // whatever list it holds.
                SetLegendEntriesLabels(sourceChart.Legend, destChart.LegendInternal);
            }

            var t = sourceChart.GetInternalTitle();
            if (t != null)
            {
                SetChartFrame(sourceChart.Title, destChart.TitleInternal.ChartFrameInternal, sourceChart);
            }

            SetAxis(sourceChart.CategoryAxis, destChart.CategoryAxisInternal);

            SetAxis(sourceChart.SecondCategoryAxis, destChart.Category2AxisInternal);

            SetAxis(sourceChart.ValueAxis, destChart.ValueAxisInternal);

            SetAxis(sourceChart.SecondValueAxis, destChart.Value2AxisInternal);

            // Series run after the axes and receive the render so data label rectangles can be
            // converted against its size.
            SetSeriesAuto(sourceChart.NSeries, destChart.NSeriesInternal, destChart);

            if (threeD)
            {
                // An automatic fill on a 3D plot area is switched to None, so the area takes no
                // fill color from the renderer.
                if (sourceChart.PlotArea.Area.Formatting == Aspose.Cells.Charts.FormattingType.Automatic)
                {
                    sourceChart.PlotArea.Area.Formatting = Aspose.Cells.Charts.FormattingType.None;
                }

                // The chart's Walls object takes the rendered side wall area and border, each only
                // where the render used automatic formatting.
                if (destChart.SideWallsInternal.AreaInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetArea(sourceChart.Walls, destChart.SideWallsInternal.AreaInternal);
                }

                if (destChart.SideWallsInternal.BorderInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetBorder(sourceChart.Walls.Border, destChart.SideWallsInternal.BorderInternal, sourceChart);
                }

                // The floor follows the same rule, copying the rendered floor's area and border
                // only where each is automatic.
                if (destChart.FloorInternal.AreaInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetArea(sourceChart.Floor, destChart.FloorInternal.AreaInternal);
                }

                if (destChart.FloorInternal.BorderInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetBorder(sourceChart.Floor.Border, destChart.FloorInternal.BorderInternal, sourceChart);
                }
            }
        }


        /// <summary>
        /// 对region块进行赋值
        /// </summary>
        /// <param name="srcFrame"></param>
        /// <param name="destFrame"></param>
        /// <param name="c">当前图表，用于获取字体样式</param>
        private void SetChartFrame(Aspose.Cells.Charts.ChartFrame srcFrame, ChartFrameRender2007 destFrame, Chart c)
        {
            // The 2007 overloads test the renderer's Formatting rather than the chart's, so a
            // frame is updated only where the render itself used automatic formatting. SetArea
            // repeats that test, and SetBorder also requires the chart border to be automatic.
            if (destFrame.AreaInternal.Formatting == FormattingTypeChart.Automatic)
            {
                SetArea(srcFrame.Area, destFrame.AreaInternal);
            }

            if (destFrame.BorderInternal.Formatting == FormattingTypeChart.Automatic)
            {
                SetBorder(srcFrame.Border, destFrame.BorderInternal, c);
            }
        }

        /// <summary>
        /// 对Area通过算法赋值
        /// </summary>
        /// <param name="srcArea"></param>
        /// <param name="destArea"></param>
        private void SetArea(Aspose.Cells.Drawing.Area srcArea, AreaRender2007 destArea)
        {
            // Callers already test this, and repeating the test here means a direct call on a
            // non-automatic render area changes nothing.
            if (destArea.Formatting != FormattingTypeChart.Automatic)
            {
                return;
            }

            // Areas whose parent is the chart area, plot area, floor, walls or a point are set to
            // no fill whenever the render is automatic. An area with any other parent takes the
            // rendered foreground color as its automatic color, or no fill when that color is
            // empty.
            switch (destArea.AreaParentType)
            {
                case AreaParentTypeChart.ChartArea:
                case AreaParentTypeChart.PlotArea:
                case AreaParentTypeChart.Floor:
                case AreaParentTypeChart.Walls:
                case AreaParentTypeChart.Point:
                    srcArea.Formatting = FormattingType.None;
                    break;
                default:
                    {
                        if (destArea.ForegroundColor.IsEmpty)
                        {
                            srcArea.Formatting = FormattingType.None;
                        }
                        else
                        {
                            // SetAutomaticColor is used here, while the 2003 overload assigns
                            // ForegroundColor directly.
                            srcArea.SetAutomaticColor(destArea.ForegroundColor);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 对Border通过算法赋值
        /// </summary>
        /// <param name="srcBorder"></param>
        /// <param name="destBorder"></param>
        private void SetBorder(Aspose.Cells.Drawing.Line srcBorder, LineRender destBorder, Chart c)
        {
            //如果是自动的话采用色块的边框颜色，否则采用单独设置的颜色，无边框
            if (srcBorder.FormattingType == ChartLineFormattingType.Automatic)
            {
                // Only an automatic chart border changes. An empty rendered color turns the border
                // off. Otherwise the rendered color is taken, and the weight as well unless the
                // user already changed it or the rendered width is zero.
                if (destBorder.Color.IsEmpty)
                {
                    srcBorder.SetInternalFormattingType(ChartLineFormattingType.None);
                }
                else
                {
                    srcBorder.SetInternalColor(destBorder.Color);
                    if (!srcBorder.IsWeightChanged && destBorder.LineStyle.Width != 0)
                    {
                        // The rendered pixel width becomes points as width times 72 over
                        // UnitHelper.DPI, so 4 pixels at 96 DPI give 3 points.
                        srcBorder.SetInternalWeightPt(destBorder.LineStyle.Width * 72 / UnitHelper.DPI);
                    }
                }
            }
        }

        /// <summary>
        /// 对Marker属性赋值
        /// </summary>
        /// <param name="srcMarker"></param>
        /// <param name="destMarker"></param>
        private void SetMarker(Aspose.Cells.Charts.Marker srcMarker, MarkerRender2007 destMarker)
        {
            // The marker style is resolved only when the chart leaves it automatic. Area and
            // border follow the renderer's Automatic flags, and the border is resolved against the
            // marker's own chart.
            if (srcMarker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.Automatic)
            {
                srcMarker.SetInternalMarkerStyle(ChartsEnumsConverterChart.ToMarkerStyleFromChart(destMarker.MarkerStyle));
            }

            if (destMarker.AreaInternal.Formatting == FormattingTypeChart.Automatic)
            {
                SetArea(srcMarker.Area, destMarker.AreaInternal);
            }

            if (destMarker.BorderInternal.Formatting == FormattingTypeChart.Automatic)
            {
                SetBorder(srcMarker.Border, destMarker.BorderInternal, srcMarker.Chart);
            }
        }

        private void SetAxis(Aspose.Cells.Charts.Axis srcAxis, AxisRender2007 destAxis)
        {
            // Nothing is copied for an axis the renderer hides. For a visible axis, the title and
            // display unit label frames get automatic formatting, and any fill still marked
            // Automatic is then forced to None. The axis line and major and minor gridlines are
            // copied only where the render used automatic formatting, and axis labels come last.
            if (destAxis.IsVisible)
            {
                if (srcAxis.GetInternalTitle() != null)
                {
                    SetChartFrame(srcAxis.Title, destAxis.TitleInternal.ChartFrameInternal, srcAxis.Chart);
                    // This runs after SetChartFrame, so an axis title ends with no automatic fill
                    // even if SetArea left its Formatting as Automatic.
                    if (srcAxis.Title.Area.Formatting == FormattingType.Automatic)
                    {
                        srcAxis.Title.Area.Formatting = FormattingType.None;
                    }
                }

                if (srcAxis.GetInternalDisplayUnitLabel() != null)
                {
                    SetChartFrame(srcAxis.DisplayUnitLabel, destAxis.DisplayUnitInternal.ChartFrameInternal, srcAxis.Chart);
                    if (srcAxis.DisplayUnitLabel.Area.Formatting == FormattingType.Automatic)
                    {
                        srcAxis.DisplayUnitLabel.Area.Formatting = FormattingType.None;
                    }
                }

                if (destAxis.AxisLineInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetBorder(srcAxis.AxisLine, destAxis.AxisLineInternal, srcAxis.Chart);
                }
                if (destAxis.MajorGridLinesInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetBorder(srcAxis.MajorGridLines, destAxis.MajorGridLinesInternal, srcAxis.Chart);
                }

                if (destAxis.MinorGridLinesInternal.Formatting == FormattingTypeChart.Automatic)
                {
                    SetBorder(srcAxis.MinorGridLines, destAxis.MinorGridLinesInternal, srcAxis.Chart);
                }

                // Axis labels are copied from the rendered axis after all frame and line
                // formatting.
                srcAxis.SetAxisLabels(destAxis);
            }
        }

        /// <summary>
        /// 对TextArr属性赋值，若Source已赋值，则按Source数据提取无效文本
        /// </summary>
        /// <param name="srcLegend"></param>
        /// <param name="destLegend"></param>
        private void SetLegendEntriesLabels(Legend srcLegend, LegendRender2007 destLegend)
        {
            // The entry label list is created on first use and then filled with the names of the
            // legend entries the render displays, in display order. Entries the render hides get
            // no label.
            if (srcLegend._legendEntriesLabels == null)
            {
                srcLegend._legendEntriesLabels = new ArrayList();
            }
            // Clearing first keeps labels from an earlier run out of the list, for example when
            // the render shows 3 entries now and showed 5 before.
            srcLegend._legendEntriesLabels.Clear();
            for (int i = 0; i < destLegend.DisPlayLegendEntries.Count; i++)
            {
                LegendEntryRender2007 destLegendEntry = (LegendEntryRender2007)destLegend.DisPlayLegendEntries[i];
                srcLegend._legendEntriesLabels.Add(destLegendEntry.Name);
            }
        }

        /// <summary>
        /// Copies rendered series and point results into the chart's series, matching by position
        /// through GetSeriesBysourceIndex and skipping series the render lacks. Series formatting
        /// is copied only when colors are not varied by point. Line series keep their area, and
        /// waterfall and treemap series keep their border and marker. Point data is written only
        /// when UpdateAllPoints is set or the series already holds point objects. Trendlines are
        /// paired by position up to the shorter list.
        /// </summary>
        private void SetSeriesAuto(Aspose.Cells.Charts.SeriesCollection sourceNSeries, SeriesCollectionRender2007 destNSeries,ChartRender2007 destChart)
        {
            for (int i = 0; i < sourceNSeries.Count; i++)
            {
                Series sourceSeries = (Series)sourceNSeries[i];
                SeriesRender2007 destSeries = GetSeriesBysourceIndex(destNSeries, i);
                if (destSeries != null)
                {

                    // The display name comes from the render whatever formatting branches follow.
                    sourceSeries.m_DisplayName = destSeries.Name;

                    if (sourceNSeries.IsColorVaried == false)
                    {
                        if (destSeries.AreaInternal.Formatting == FormattingTypeChart.Automatic && !(destSeries.Type == ChartTypeChart.Line))
                        {
                            SetArea(sourceSeries.Area, destSeries.AreaInternal);
                        }
                        if (destSeries.Type != ChartTypeChart.Waterfall && destSeries.Type != ChartTypeChart.Treemap)
                        {
                            if (destSeries.LineInternal.Formatting == FormattingTypeChart.Automatic)
                            {
                                SetBorder(sourceSeries.Border, destSeries.LineInternal, sourceNSeries.Chart);
                            }

                            // The marker is resolved when the series has no marker object yet or
                            // its style is automatic.
                            if (sourceSeries.GetInternalMarker() == null || sourceSeries.Marker.MarkerStyle == ChartMarkerType.Automatic)
                            {
                                SetMarker(sourceSeries.Marker, destSeries.MarkerInternal);
                            }
                        }
                    }
                    // Without UpdateAllPoints, a series with no stored point objects is skipped,
                    // so the chart gains no point entries it did not already have.
                    if (m_calculateOptions.UpdateAllPoints || sourceSeries.Points.InnerList!=null && sourceSeries.Points.InnerList.Count > 0)
                    {
                        //计算出的Point比原Chart更多（原Chart需要添加自动点）
                        for (int j = 0; j <= destSeries.Points.Count; j++)
                        {
                            // The loop runs one step past the last rendered point. That extra
                            // index is used only for PieBar and PiePie charts, where it maps to
                            // the render's virtual point. With 5 rendered points, j goes from 0 to
                            // 4 for other charts and from 0 to 5 for these two.
                            if (sourceNSeries.Chart.Type != ChartType.PieBar && sourceNSeries.Chart.Type != Charts.ChartType.PiePie && j == destSeries.Points.Count)
                            {
                                continue;
                            }
                            ChartPointRender2007 destPoint = destSeries.PointsInternal.getInternalChartPoint(j);
                            // At the extra index the virtual point replaces the regular lookup.
                            if (j == destSeries.Points.Count)
                            {
                                destPoint = destSeries.VirtualPointInternal;
                            }
                            //点个数不相同时，对应的点为空。
                            if (m_calculateOptions.UpdateAllPoints || sourceSeries.Points.HasExistPoint(j))
                            {
                                // A point is written only when UpdateAllPoints is set or the index
                                // already has a point. A null point on either side skips the
                                // index.
                                ChartPoint sourcePoint = sourceSeries.Points[j];
                                if (sourcePoint != null && destPoint != null)
                                {
                                    {
                                        // X and Y values are copied with their types, converted to
                                        // the cell value type enum.
                                        sourcePoint.XValue = destPoint.XValueOriginal;
                                        sourcePoint.SetXValueType(ChartsEnumsConverterChart.ToBaseCellValueType(destPoint.XValueType));
                                        sourcePoint.YValue = destPoint.YValueOriginal;
                                        sourcePoint.SetYValueType(ChartsEnumsConverterChart.ToBaseCellValueType(destPoint.YValueType));
                                    }

                                    #region 不能通过添加Point补充默认值
                                    // The point's geometry comes from the render: position
                                    // rectangle, start and end angles, inner radius, and the top,
                                    // bottom and category axis point lists.
                                    sourcePoint.SetShapeLocation(destPoint.PositionRect.X, destPoint.PositionRect.Y);
                                    sourcePoint.SetShapeSize(destPoint.PositionRect.Width, destPoint.PositionRect.Height);
                                    sourcePoint.SetAngle(destPoint.StartAngle, destPoint.EndAngle);
                                    sourcePoint.SetInnerR(destPoint.InnerR);
                                    sourcePoint.SetShapeTopPoints(destPoint.GetInternalTopPoints());
                                    sourcePoint.SetShapeBottomPoints(destPoint.GetInternalBottomPoints());
                                    sourcePoint.SetOnCategoryAxisPoints(destPoint.GetInternalOnCategoryAxisPoints());
                                    #endregion

                                    // Point formatting is resolved only for points with their own
                                    // area, border or marker, and for every point of pie and
                                    // waterfall series. Other points get no formatting from this
                                    // block.
                                    if (sourcePoint.GetInternalArea() != null || sourcePoint.GetInternalBorder() != null || sourcePoint.GetInternalMarker() != null || ChartObjUtil.IsPie(sourceSeries.Type) || sourceSeries.Type == ChartType.Waterfall)
                                    {
                                        if (destPoint.AreaInternal.Formatting == FormattingTypeChart.Automatic)
                                        {
                                            SetArea(sourcePoint.Area, destPoint.AreaInternal);
                                        }

                                        if (destPoint.BorderInternal.Formatting == FormattingTypeChart.Automatic)
                                        {
                                            SetBorder(sourcePoint.Border, destPoint.BorderInternal, sourceNSeries.Chart);
                                        }

                                        if (sourcePoint.GetInternalMarker() == null || sourcePoint.Marker.MarkerStyle == ChartMarkerType.Automatic)
                                        {
                                            SetMarker(sourcePoint.Marker, destPoint.MarkerInternal);
                                        }
                                    }
                                    // A visible label's default rectangle is padded by FrameBlank
                                    // on top and bottom, and also on left and right when the
                                    // legend key is shown. A blank of b moves Y up by b and adds
                                    // 2b to the height. The padded default and the actual
                                    // rectangle are stored as chart fractions, and the actual size
                                    // in pixels.
                                    if (destPoint.DataLabelsInternal.IsVisible )
                                    {
                                        Rectangle rect = new Rectangle(destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.X, destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.Y, destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.Width, destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.Height);
                                        if (destPoint.DataLabelsInternal.IsLegendKeyShown)
                                        {
                                            rect.X -= DataLabelsHelperChart2007.FrameBlank;
                                            rect.Width += 2 * DataLabelsHelperChart2007.FrameBlank;
                                        }
                                        rect.Y -= DataLabelsHelperChart2007.FrameBlank;
                                        rect.Height += 2 * DataLabelsHelperChart2007.FrameBlank;
                                        RectangleF defaultRectRatio = ToFractionUnit(rect, destChart);
                                        sourcePoint.DataLabels.SetDefaultPosition(defaultRectRatio.X, defaultRectRatio.Y, defaultRectRatio.Width, defaultRectRatio.Height);


                                        Rectangle actualRect = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect;
                                        RectangleF edgeRect = ToFractionUnit(actualRect, destChart);
                                        sourcePoint.DataLabels.SetEdgePosition(edgeRect.X, edgeRect.Y, edgeRect.Width, edgeRect.Height);

                                        #region 设置dataLabel的
                                        sourcePoint.DataLabels.WidthPixelInternal = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect.Width;
                                        sourcePoint.DataLabels.HeightPixelInternal = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect.Height;
                                        #endregion
                                    }
                                }
                            }
                        }

                    }



                    // Trendlines are paired by position and the loop stops at the shorter of the
                    // chart's and the render's lists, so extra trendlines on either side stay as
                    // they are.
                    for (int j = 0; j < sourceSeries.TrendLines.Count
                        && j < destSeries.TrendlinesInternal.Count; j++)
                    {
                        Trendline sourceTrendline = sourceSeries.TrendLines[j];
                        TrendlineRender2007 destTrendline = destSeries.TrendlinesInternal.GetInternalTrendline (j);
                        if (destTrendline != null)
                        {
                            // The trendline border is copied only where the render used automatic
                            // formatting, and SetBorder also requires the chart's trendline border
                            // to be automatic.
                            if (destTrendline.BorderInternal.Formatting == FormattingTypeChart.Automatic)
                            {
                                SetBorder(sourceTrendline, destTrendline.BorderInternal, sourceNSeries.Chart);
                            }


                            if (destTrendline.DataLabelsInternal.IsVisible)
                            {
                                // An automatic label adopts non-empty rendered text, and any
                                // existing CharsList entries are cleared along with it.
                                if (sourceTrendline.DataLabels.IsAutoText && destTrendline.DataLabels.Text != "")
                                {
                                    sourceTrendline.DataLabels.SetInternalText(destTrendline.DataLabels.Text);
                                    if (sourceTrendline.DataLabels.CharsList != null && sourceTrendline.DataLabels.CharsList.Count > 0)
                                    {
                                        sourceTrendline.DataLabels.CharsList.Clear();
                                    }
                                }
                                Rectangle rect = new Rectangle(destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.X, destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.Y, destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.Width, destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.Height);
                                // Trendline labels are padded only vertically, by FrameBlank above
                                // and below. Point labels can also grow sideways.
                                rect.Y -= DataLabelsHelperChart2007.FrameBlank;
                                rect.Height += 2 * DataLabelsHelperChart2007.FrameBlank;

                                RectangleF defaultRectRatio = ToFractionUnit(rect, destChart);
                                sourceTrendline.DataLabels.SetDefaultPosition(defaultRectRatio.X, defaultRectRatio.Y, defaultRectRatio.Width, defaultRectRatio.Height);


                                Rectangle actualRect = destTrendline.DataLabelsInternal.ChartFrameInternal.ActualRect;
                                RectangleF edgeRect = ToFractionUnit(actualRect, destChart);
                                sourceTrendline.DataLabels.SetEdgePosition(edgeRect.X, edgeRect.Y, edgeRect.Width, edgeRect.Height);

                                #region 设置dataLabel的
                                sourceTrendline.DataLabels.WidthPixelInternal = destTrendline.DataLabelsInternal.ChartFrameInternal.ActualRect.Width;
                                sourceTrendline.DataLabels.HeightPixelInternal = destTrendline.DataLabelsInternal.ChartFrameInternal.ActualRect.Height;
                                #endregion
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region 计算Auto 2003
        private void Convert2003(Aspose.Cells.Charts.Chart sourceChart)
        {
        }


        /// <summary>
        /// 对region块进行赋值(输入为原图表坐标，输出为现计算出来的坐标)
        /// </summary>
        /// <param name="srcFrame"></param>
        /// <param name="destFrame"></param>
        /// <param name="c">当前图表，用于获取字体样式</param>
        private void SetChartFrame(Aspose.Cells.Charts.ChartFrame srcFrame, ChartFrameRender2003 destFrame, Chart c)
        {
            // The 2003 overloads check the chart side instead of the renderer: a frame with no
            // area or border object, or with automatic formatting, is resolved from the render.
            if (srcFrame.GetInternalArea() == null || srcFrame.Area.Formatting == FormattingType.Automatic)
            {
                SetArea(srcFrame.Area, destFrame.AreaInternal);
            }

            if (srcFrame.GetInternalBorder() == null || srcFrame.Border.FormattingType == ChartLineFormattingType.Automatic)
            {
                SetBorder(srcFrame.Border, destFrame.BorderInternal, c);
            }
        }

        /// <summary>
        /// 对Area通过算法赋值
        /// </summary>
        /// <param name="srcArea"></param>
        /// <param name="destArea"></param>
        private void SetArea(Aspose.Cells.Drawing.Area srcArea, AreaRender2003 destArea)
        {
            // An automatic area takes the rendered foreground color directly, or no fill when that
            // color is empty. The area's parent type plays no part here, unlike the 2007 overload.
            if (srcArea.Formatting == FormattingType.Automatic)
            {
                if (destArea.ForegroundColor.IsEmpty)
                {
                    srcArea.Formatting = FormattingType.None;
                }
                else
                {
                    srcArea.ForegroundColor = destArea.ForegroundColor;
                }
            }
        }

        /// <summary>
        /// 对Border通过算法赋值
        /// </summary>
        /// <param name="srcBorder"></param>
        /// <param name="destBorder"></param>
        private void SetBorder(Aspose.Cells.Drawing.Line srcBorder, LineRender2003 destBorder, Chart c)
        {//如果是自动的话采用色块的边框颜色，否则采用单独设置的颜色，无边框
            // Follows the 2007 rule. An empty rendered color turns the border off. Otherwise the
            // border takes the color, and also the weight in points (width times 72 over
            // UnitHelper.DPI) unless the user changed the weight or the width is zero.
            if (srcBorder.FormattingType == ChartLineFormattingType.Automatic)
            {
                if (destBorder.Color.IsEmpty)
                {
                    srcBorder.SetInternalFormattingType (ChartLineFormattingType.None);
                }
                else
                {
                    srcBorder.SetInternalColor (destBorder.Color);
                    if (!srcBorder.IsWeightChanged && destBorder.LineStyle.Width != 0)
                    {
                        srcBorder.SetInternalWeightPt (destBorder.LineStyle.Width * 72 / UnitHelper.DPI);
                    }
                }
            }
        }

        /// <summary>
        /// 对Marker属性赋值
        /// </summary>
        /// <param name="srcMarker"></param>
        /// <param name="destMarker"></param>
        private void SetMarker(Marker srcMarker, MarkerRender2003 destMarker)
        {
            // Style, area and border are each resolved only when the chart side is automatic or
            // has no object yet.
            if (srcMarker.MarkerStyle == ChartMarkerType.Automatic)
            {
                srcMarker.SetInternalMarkerStyle (ChartsEnumsConverterChart.ToMarkerStyleFromChart(destMarker.MarkerStyle));
            }

            if (srcMarker.GetInternalArea() == null || srcMarker.Area.Formatting == FormattingType.Automatic)
            {
                SetArea(srcMarker.Area, destMarker.AreaInternal);
            }

            if (srcMarker.GetInternalLine() == null || srcMarker.Border.FormattingType == ChartLineFormattingType.Automatic)
            {
                SetBorder(srcMarker.Border, destMarker.BorderInternal, srcMarker.Chart);
            }
        }


        /// <summary>
        /// Matches rendered series by each chart series' SeriesIndex through GetSeriesByIndex, not
        /// by position, and its formatting checks read the chart side. Unlike the 2007 overload, it
        /// writes every rendered point index without an UpdateAllPoints test, and it copies only
        /// the X and Y values, without their types.
        /// </summary>
        private void SetSeriesAuto(SeriesCollection sourceNSeries, SeriesCollectionRender2003 destNSeries,ChartRender2003 destChart)
        {
            for (int i = 0; i < sourceNSeries.Count; i++)
            {
                Series sourceSeries = (Series)sourceNSeries[i];
                SeriesRender2003 destSeries = GetSeriesByIndex(destNSeries, sourceSeries.SeriesIndex);

                if (destSeries != null)
                {
                    sourceSeries.m_DisplayName = destSeries.Name;

                    if (sourceNSeries.IsColorVaried == false)
                    {
                        // With colors varied by point, the series area, border and marker stay
                        // untouched, and only points are resolved.
                        if (sourceSeries.GetInternalArea() == null || sourceSeries.Area.Formatting == FormattingType.Automatic)
                        {
                            SetArea(sourceSeries.Area, destSeries.AreaInternal);
                        }

                        if (sourceSeries.GetInternalLine() == null || sourceSeries.Border.FormattingType == ChartLineFormattingType.Automatic)
                        {
                            SetBorder(sourceSeries.Border, destSeries.LineInternal, sourceNSeries.Chart);
                        }

                        if (sourceSeries.GetInternalMarker() == null || sourceSeries.Marker.MarkerStyle == ChartMarkerType.Automatic)
                        {
                            SetMarker(sourceSeries.Marker, destSeries.MarkerInternal);
                        }
                    }
                    //计算出的Point比原Chart更多（原Chart需要添加自动点）
                    for (int j = 0; j <= destSeries.PointsInternal.Count; j++)
                    {
                        // This is the same extra index as in the 2007 pass: one past the last
                        // rendered point, used only for PieBar and PiePie charts, where it takes
                        // the render's virtual point.
                        if (sourceNSeries.Chart.Type != ChartType.PieBar && sourceNSeries.Chart.Type != Charts.ChartType.PiePie && j == destSeries.Points.Count)
                        {
                            continue;
                        }
                        ChartPointRender2003 destPoint = destSeries.PointsInternal.getInternalChartPoint(j);

                        if (j == destSeries.Points.Count)
                        {
                            destPoint = destSeries.VirtualPointInternal;
                        }

                        //点个数不相同时，对应的点为空。
                        ChartPoint sourcePoint = sourceSeries.Points[j];//饼图会动态添加ChartPoint
                        if (sourcePoint != null && destPoint != null)
                        {
                            // Values are copied without their value types, unlike the 2007 pass.
                            sourcePoint.XValue = destPoint.XValueOriginal;
                            sourcePoint.YValue = destPoint.YValueOriginal;
                            #region 不能通过添加Point补充默认值
                            sourcePoint.SetShapeLocation(destPoint.PositionRect.X, destPoint.PositionRect.Y);
                            sourcePoint.SetShapeSize(destPoint.PositionRect.Width, destPoint.PositionRect.Height);
                            sourcePoint.SetAngle(destPoint.StartAngle, destPoint.EndAngle);
                            sourcePoint.SetInnerR(destPoint.InnerR);
                            sourcePoint.SetShapeTopPoints (destPoint.TopPoints);
                            sourcePoint.SetShapeBottomPoints (destPoint.BottomPoints);
                            sourcePoint.SetOnCategoryAxisPoints (destPoint.OnCategoryAxisPoints);
                            #endregion

                            // Point formatting is resolved only for points that carry their own
                            // area, border or marker. Pie and waterfall series get no special case
                            // here.
                            if (sourcePoint.GetInternalArea() != null || sourcePoint.GetInternalBorder() != null || sourcePoint.GetInternalMarker() != null)
                            {
                                if (sourcePoint.GetInternalArea() == null || sourcePoint.Area.Formatting == FormattingType.Automatic)
                                {
                                    SetArea(sourcePoint.Area, destPoint.AreaInternal);
                                }

                                if (sourcePoint.GetInternalBorder() == null || sourcePoint.Border.FormattingType == ChartLineFormattingType.Automatic)
                                {
                                    SetBorder(sourcePoint.Border, destPoint.BorderInternal, sourceNSeries.Chart);
                                }

                                if (sourcePoint.GetInternalMarker() == null || sourcePoint.Marker.MarkerStyle == ChartMarkerType.Automatic)
                                {
                                    SetMarker(sourcePoint.Marker, destPoint.MarkerInternal);
                                }
                            }
                            // Label padding uses the 2007 helper's FrameBlank here as well, so
                            // both renderers pad point labels alike.
                            if (destPoint.DataLabelsInternal.IsVisible )
                            {
                                Rectangle rect = new Rectangle(destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.X, destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.Y, destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.Width, destPoint.DataLabelsInternal.ChartFrameInternal.DefaultRect.Height);
                                if (destPoint.DataLabelsInternal.IsLegendKeyShown)
                                {
                                    rect.X -= DataLabelsHelperChart2007.FrameBlank;
                                    rect.Width += 2 * DataLabelsHelperChart2007.FrameBlank;
                                }
                                rect.Y -= DataLabelsHelperChart2007.FrameBlank;
                                rect.Height += 2 * DataLabelsHelperChart2007.FrameBlank;

                                RectangleF defaultRectRatio = ToFractionUnit(rect, destChart);
                                sourcePoint.DataLabels.SetDefaultPosition(defaultRectRatio.X, defaultRectRatio.Y, defaultRectRatio.Width, defaultRectRatio.Height);


                                Rectangle actualRect = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect;
                                RectangleF edgeRect = ToFractionUnit(actualRect, destChart);
                                sourcePoint.DataLabels.SetEdgePosition(edgeRect.X, edgeRect.Y, edgeRect.Width, edgeRect.Height);

                                #region 设置dataLabel的
                                sourcePoint.DataLabels.WidthPixelInternal = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect.Width;
                                sourcePoint.DataLabels.HeightPixelInternal = destPoint.DataLabelsInternal.ChartFrameInternal.ActualRect.Height;
                                #endregion
                            }
                        }
                    }

                    for (int j = 0; j < sourceSeries.TrendLines.Count && j < destSeries.TrendlinesInternal.Count; j++)
                    {
                        Trendline sourceTrendline = sourceSeries.TrendLines[j];
                        TrendlineRender2003 destTrendline = destSeries.TrendlinesInternal.getInternalTrendline (j);
                        if (destTrendline != null)
                        {
                            // The border call is unconditional, but SetBorder still changes only a
                            // trendline whose border is automatic.
                            SetBorder(sourceTrendline, destTrendline.BorderInternal, sourceNSeries.Chart);

                            if (destTrendline.DataLabelsInternal.IsVisible)
                            {
                                if (sourceTrendline.DataLabels.IsAutoText && destTrendline.DataLabels.Text != "")
                                {
                                    sourceTrendline.DataLabels.SetInternalText(destTrendline.DataLabels.Text);
                                    if (sourceTrendline.DataLabels.CharsList != null && sourceTrendline.DataLabels.CharsList.Count > 0)
                                    {
                                        sourceTrendline.DataLabels.CharsList.Clear();
                                    }
                                }

                                // As in the 2007 pass, trendline labels are padded only on top and
                                // bottom.
                                Rectangle rect = new Rectangle(destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.X, destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.Y, destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.Width, destTrendline.DataLabelsInternal.ChartFrameInternal.DefaultRect.Height);
                                rect.Y -= DataLabelsHelperChart2007.FrameBlank;
                                rect.Height += 2 * DataLabelsHelperChart2007.FrameBlank;
                                RectangleF defaultRectRatio = ToFractionUnit(rect, destChart);
                                sourceTrendline.DataLabels.SetDefaultPosition(defaultRectRatio.X, defaultRectRatio.Y, defaultRectRatio.Width, defaultRectRatio.Height);


                                Rectangle actualRect = destTrendline.DataLabelsInternal.ChartFrameInternal.ActualRect;
                                RectangleF edgeRect = ToFractionUnit(actualRect, destChart);
                                sourceTrendline.DataLabels.SetEdgePosition(edgeRect.X, edgeRect.Y, edgeRect.Width, edgeRect.Height);

                                #region 设置dataLabel的
                                sourceTrendline.DataLabels.WidthPixelInternal = destTrendline.DataLabelsInternal.ChartFrameInternal.ActualRect.Width;
                                sourceTrendline.DataLabels.HeightPixelInternal = destTrendline.DataLabelsInternal.ChartFrameInternal.ActualRect.Height;
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a rendered series by index. An index at or past the rendered count returns null
        /// at once. Otherwise the series at that position is tried first, and on a mismatch the
        /// whole list is searched by halves. For example, with 4 rendered series indexed 0, 1, 3
        /// and 4, a lookup of 3 misses at position 3, which holds 4, and the search then finds it
        /// at position 2.
        /// </summary>
        private SeriesRender2003 GetSeriesByIndex(SeriesCollectionRender2003 destNSeries, int index)
        { 
            if (index < destNSeries.Count)
            {
                SeriesRender2003 foundSeriesbyindex = destNSeries.GetInternalSeries(index);
                if (foundSeriesbyindex.SeriesIndex == index)
                    return foundSeriesbyindex;
                // The halving search covers the whole list, from 0 to Count minus 1.
                return GetSeriesByIndex(destNSeries, index, 0, destNSeries.Count - 1);
            }
            else
                return null;
        }

        //使用二分查找找Index为index的数值
        private SeriesRender2003 GetSeriesByIndex(SeriesCollectionRender2003 destNSeries, int index, int start, int end)
        {
            // The search expects the list sorted by ascending Index. Ranges of one or two entries
            // are compared directly. Longer ranges test the ends first, then the middle, and
            // recurse into the half that can hold the index, leaving out the end already tested.
            // Indexes below the first entry or above the last give null.
            switch ((end - start))
            {
                case 0:
                    {
                        SeriesRender2003 obj = destNSeries.GetInternalSeries(start);
                        if (index == obj.Index)
                        {
                            return obj;
                        }
                        return null;
                    }
                case 1:
                    {
                        SeriesRender2003 obj1 = destNSeries.GetInternalSeries(start);
                        SeriesRender2003 obj2 = destNSeries.GetInternalSeries(end);
                        if (index == obj1.Index)
                        {
                            return obj1;
                        }
                        if (index == obj2.Index)
                        {
                            return obj2;
                        }
                        return null;
                    }


                default:
                    {
                        SeriesRender2003 pstartseries = destNSeries.GetInternalSeries(start);
                        SeriesRender2003 pendseries = destNSeries.GetInternalSeries(end);
                        // An index above the last entry cannot lie in a sorted range, so the
                        // search stops.
                        if (index > pendseries.Index)   //如果高于最高位都不能找到，则返回Null
                            return null;
                        if (index == pendseries.Index)    //如果等于最高位，则返回最高位
                            return pendseries;
                        if (index > pstartseries.Index && index < pendseries.Index)
                        {
                            // A range from 0 to 6 splits at 3. A larger index recurses into 4 to 5
                            // and a smaller one into 1 to 2, since entries 0 and 6 were already
                            // compared.
                            int mindex = (end + start) / 2;
                            SeriesRender2003 pmseries = destNSeries.GetInternalSeries(mindex);
                            if (index > pmseries.Index)  //如果大于中间位
                            {
                                // When the middle sits next to the end, nothing lies strictly
                                // between them, so the search fails without recursing.
                                if (end - mindex == 1) //如果右边 - 中间 为1，则查找失败
                                    return null;
                                else return this.GetSeriesByIndex(destNSeries, index, mindex + 1, end - 1);  //则 向右折半查找
                            }
                            else if (index == pmseries.Index) //是中间位
                                return pmseries;
                            else    //如果小于中间位
                            {
                                // Likewise, a middle next to the start leaves no untested entry on
                                // the left, so the search ends with null.
                                if (mindex - start == 1)  //如果左边 - 中间 为1，则查找失败，
                                    return null;
                                else return this.GetSeriesByIndex(destNSeries, index, start + 1, mindex - 1);//则 向左折半查找
                            }
                        }
                        // This is reached when the index is not strictly between the ends. Either
                        // it matches the first entry or it is not in the range.
                        if (index == pstartseries.Index) //如果是最头位 ，则直接返回
                            return pstartseries;
                        return null;

                    }
            }
        }

        /// <summary>
        /// For the 2003 renderer only axis labels are copied, and only for visible axes. Titles,
        /// lines and gridlines are not touched here.
        /// </summary>
        private void SetAxis(Aspose.Cells.Charts.Axis srcAxis, AxisRender2003 destAxis)
        {

            if (destAxis.IsVisible)
            {
                srcAxis.SetAxisLabels(destAxis);
            }
        }




        #endregion
    }
}
