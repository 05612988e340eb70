/*
 * Draws treemaps, 2-D histogram and Pareto columns, and clustered and stacked 3-D columns, working
 * out each shape's geometry from the series points and the axis ranges. Shapes are painted through
 * the area, border and shape renderers of each point. The treemap draws its data labels itself.
 * The other methods return an ArrayList of object arrays that describe where each label goes. When
 * the category axis is a time scale, the histogram, clustered and stacked entry points hand off to
 * a time-based method, which places each category by its count of base units from the axis
 * minimum. Value heights are converted to log space when the value axis is logarithmic, then
 * scaled as value divided by (max − min) times the plot or wall height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2007
    {
        /// <summary>
        /// Renders the treemap.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="aSeries">A series.</param>
        /// <param name="rect">The rendering range.</param>
        internal static void RenderTreemap(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect)
        {
            // The treemap lays out nodes in a local space sized to rect. Every node's X and Y are
            // later offset by rect.X and rect.Y before painting.
            Treemap tree = new Treemap();
            tree.Width = rect.Width;
            tree.Height = rect.Height;
            ArrayList catNames = null;
            ArrayList vs = aSeries.Chart.NSeriesInternal.CategoryLabelsInternal;
            // The multi-level layout is used only when the category axis has multi-level labels
            // and the category label list is non-empty; otherwise the flat layout built from the
            // points alone is used.
            bool hasmulticat = aSeries.Chart.SourceChart.CategoryAxis.HasMultiLevelLabels;
            hasmulticat = hasmulticat && vs.Count > 0;
            ArrayList nodes = null;
            if (hasmulticat)
            {
                catNames = tree.Init(vs, aSeries.Points);
                nodes = tree.CalcMapMulti(catNames);
            }
            else
            {

                catNames = tree.Init(aSeries.Points);
                nodes = tree.CalcMap(catNames);
            }


            // With a single level the layout nodes are drawn as they are. With more levels each
            // top node is flattened into its leaf branches, and every leaf keeps a Parent
            // reference used below for formatting and labels.
            ArrayList ns = nodes;
            if (tree.Level > 1)
            {
                ns = new ArrayList();

                for (int i = 0; i < nodes.Count; i++)
                {
                    TreemapBranch node = (TreemapBranch)nodes[i];
                    ns.AddRange(node.GetLeafBranches());
                }
            }

            ColorsChart2003 colors = new ColorsChart2003(null, false);
            // First pass for multi-level trees: each leaf that has a parent is filled and outlined
            // with the area and border of the parent's point (looked up by node.Parent.Id). Leaves
            // without a parent are skipped here and painted with their own point in the second
            // pass.
            if (tree.Level > 1)
            {
                int j = 0;

                for (; j < ns.Count; j++)
                {
                    TreemapBranch node = (TreemapBranch)ns[j];
                    if (node.Parent == null)
                    {
                        continue;
                    }
                    double p_I_X = node.X + rect.X;
                    double p_I_Y = node.Y + rect.Y;
                    double width = node.Width;
                    double height = node.Height;

                    RectangleF rectf = new RectangleF((float)p_I_X, (float)p_I_Y, (float)width, (float)height);
                    ChartPointRender2007 ppp = aSeries.PointsInternal.getInternalChartPoint(node.Parent.Id);
                    AreaRender2007 area = ppp.AreaInternal;
                    LineRender2007 line = ppp.BorderInternal;
                    {
                        area.Paint(rectf);
                        line.Paint(rectf);
                    }
                }
            }
            // Holds the parent whose category label was drawn last. Only consecutive leaves
            // sharing a parent suppress a repeat label; if a parent reappears after a different
            // one, its label is drawn again.
            TreemapBranch laspp = null;



            // Second pass: for each leaf it paints the leaf itself when it has no multi-level
            // parent, draws the parent's label once per run, and always draws the leaf's own data
            // label.
            for (int i = 0; i < ns.Count; i++)
            {


                TreemapBranch node = (TreemapBranch)ns[i];
                double p_I_X = node.X + rect.X;
                double p_I_Y = node.Y + rect.Y;
                double width = node.Width;
                double height = node.Height;
                int glavolDiMegaloXoni = node.Id;
                ChartPointRender2007 ppp = aSeries.PointsInternal.getInternalChartPoint(glavolDiMegaloXoni);


                RectangleF rectf = new RectangleF((float)p_I_X, (float)p_I_Y, (float)width, (float)height);
                // Inset in pixels between a node's edge and its label, used on every side.
                int cat_pad = 4;
                {
                    // In a multi-level tree a leaf with a parent is not repainted here, because
                    // the first pass already filled it with the parent's formatting. Only the
                    // parent's label is added.
                    if (tree.Level > 1 && node.Parent != null)
                    {
                        ChartPointRender2007 ect = aSeries.PointsInternal.getInternalChartPoint(node.Parent.Id);
                        if (node.Parent != laspp)
                        {
                            laspp = node.Parent;
                            {
                                DataLabelsRender2007 dlo = ect.DataLabelsInternal;

                                // The width available to the parent label is the parent width
                                // minus the pad on both sides. For example, a 100 px wide parent
                                // leaves 92 px.
                                int width1 = (int)laspp.Width - 2 * cat_pad;

                                // The label is sized against the parent's box using the leaf's
                                // point id, then placed at the parent's top-left corner inset by
                                // cat_pad. The actual rect is resolved from DefaultRect before
                                // rendering.
                                SizeF size = DataLabelsHelperChart2007.GetDataLabelsSize(g, aSeries.Chart.CategoryAxisInternal, aSeries.NSeries, aSeries.Index, glavolDiMegaloXoni, width1, new SizeF((float)laspp.Width, (float)laspp.Height), true, 0);
                                dlo.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(rect.X + laspp.X + cat_pad), UtilDrawing.ToGeneralInt(rect.Y + laspp.Y + cat_pad), UtilDrawing.ToCeilingInt(size.Width), UtilDrawing.ToCeilingInt(size.Height));
                                dlo.ChartFrameInternal.SetActualRect();
                                // renderer with Treemap
                                DataLabelsHelperChart2007.RenderDataLabels(g, aSeries.Chart.CategoryAxisInternal, aSeries.NSeries, aSeries.Index, glavolDiMegaloXoni, dlo.ChartFrameInternal.ActualRect, true);
                            }
                        }
                    }
                    else
                    {
                        AreaRender2007 area = ppp.AreaInternal;
                        LineRender2007 line = ppp.BorderInternal;
                        area.Paint(rectf);
                        line.Paint(rectf);

                    }



                }

                {


                    // Every leaf's own label starts at its bottom-left corner, inset by cat_pad: X
                    // = left + 4, Y = bottom − 4 − label height.
                    DataLabelsRender2007 dlo = ppp.DataLabelsInternal;

                    int width1 = (int)rectf.Width - 2 * cat_pad;

                    SizeF size = DataLabelsHelperChart2007.GetDataLabelsSize(g, aSeries.Chart.CategoryAxisInternal, aSeries.NSeries, aSeries.Index, glavolDiMegaloXoni, width1, new SizeF((float)width, (float)height));

                    Rectangle rect1 = new Rectangle(UtilDrawing.ToGeneralInt(p_I_X + cat_pad), UtilDrawing.ToGeneralInt(rectf.Bottom - cat_pad - size.Height), UtilDrawing.ToCeilingInt(size.Width), UtilDrawing.ToCeilingInt(size.Height));

                    // A label wider than the leaf minus the pad is widened to the full leaf width
                    // and moved left by the pad, so it starts at the leaf's left edge.
                    // SizeOfNoRotation is kept in step. Example: leaf 50 wide with a 48 wide
                    // label, 48 > 46, gives width 50 and X = leaf left.
                    if (rect1.Width > width - cat_pad)
                    {
                        rect1.Width = (int)width;
                        rect1.X -= cat_pad;
                        dlo.SizeOfNoRotation.Width = rect1.Width;
                    }

                    // A label too tall for the leaf is given the full leaf height and moved down
                    // by the pad. SizeOfNoRotation height is updated to match.
                    if (rect1.Height > height - cat_pad)
                    {
                        rect1.Height = (int)height;
                        rect1.Y += cat_pad;
                        dlo.SizeOfNoRotation.Height = rect1.Height;
                    }


                    dlo.ChartFrameInternal.DefaultRect = rect1;
                    dlo.ChartFrameInternal.SetActualRect();


                    // renderer with Treemap
                    DataLabelsHelperChart2007.RenderDataLabels(g, aSeries.Chart.CategoryAxisInternal, aSeries.NSeries, aSeries.Index, glavolDiMegaloXoni, dlo.ChartFrameInternal.ActualRect);

                }
            }
        }

        /// <summary>
        /// 直方图类型
        /// </summary>
        /// <param name="g"></param>
        /// <param name="aSeries"></param>
        /// <param name="rect"></param>
        internal static ArrayList RenderHistogram(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            ChartRender2007 c = aSeries.Chart;
            // The histogram helper may be null. When present, its colCount replaces the number of
            // slots and its CatCountNums (one count per bin) replace the point Y values for
            // heights and Pareto sums.
            HistogramHelper helper = c._HistogramHelper;
            SeriesCollectionRender2007 cSeries = c.NSeriesInternal;
            int seriesCount = cSeries.Count;
            int columnSeriesCount;
            AxisRender2007 ca;
            AxisRender2007 va;
            AxisGroupTypeChart aAxisGroup = aSeries.AxisGroup;
            bool pLine = aSeries.Type == ChartTypeChart.ParetoLine;
            // The primary or secondary axis pair, and the column count for that group, are picked
            // from the series' axis group.
            if (aAxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                ca = c.CategoryAxisInternal;
                va = c.ValueAxisInternal;
                columnSeriesCount = cSeries.GetColumnSeriesCount(AxisGroupTypeChart.PrimaryAxis);
            }
            else
            {
                ca = c.Category2AxisInternal;
                va = c.Value2AxisInternal;
                columnSeriesCount = cSeries.GetColumnSeriesCount(AxisGroupTypeChart.SecondaryAxis);
            }
            // On a time-scale category axis the whole series is drawn by RenderTimeScaleColumns,
            // and its label list is returned instead.
            if (ca.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleColumns(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt);
            }


            // Max, min and the crossing value are all moved into log space on a logarithmic value
            // axis, so the later ratio (value / (max − min)) is taken in one consistent scale.
            double chartMaxValue = va.IsLogarithmic ? va.GetLogValue(va.MaxValue) : va.MaxValue;
            double chartMinValue = va.IsLogarithmic ? va.GetLogValue(va.MinValue) : va.MinValue;
            categoryAxisCrossAt = va.IsLogarithmic ? va.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // Overlap and gap width are stored as percentages and used here as fractions. For
            // example, GapWidth 150 becomes 1.5.
            float overlap = aSeries.Overlap / 100f;
            float gapWidth = aSeries.GapWidth / 100f;
            ArrayList dataLabels = new ArrayList();

            float delta = 0;
            // pointVs is the number of category slots: helper.colCount when a helper exists, else
            // maxPointsCount. A combined scatter category axis uses its MaxValue instead.
            int pointVs = helper == null ? maxPointsCount : helper.colCount;
            if (ca.IsCombineScatter)
            {
                pointVs = (int)ca.MaxValue;
            }
            // Between categories (or with a data table) there are pointVs slots. Otherwise points
            // sit on tick marks, so there are pointVs − 1 intervals; a single point is kept at 1,
            // and IsAddUnit adds half a slot. Example: 5 bins not between categories gives delta
            // 4; a 400 px rect then gives pointInterval 100.
            if (ca.AxisBetweenCategories || c.IsDataTableShown)
            {
                delta = pointVs;
            }
            else
            {
                delta = pointVs - 1;
                if (delta == 0f) delta = 1f;
                if (ca.IsAddUnit)
                {
                    delta += 0.5f;
                }
            }
            double pointInterval = (double)rect.Width / (delta);

            // A display order of −1 means the series has no place among the columns of its type
            // and group, so nothing is drawn and the empty label list is returned.
            int order = cSeries.GetSpecifiedSeriesDisplayOrder(aSeries, aAxisGroup, aSeries.Type);
            if (order == -1)
            {
                return dataLabels;
            }

            int seriesIndex = aSeries.Index;
            ArrayList orderedPoints = aSeries.PointsInternal.GetPointsOrderByYValue();
            double categoryValue = 0;
            // categoryValue is the denominator for the Pareto curve. For a Pareto line with a
            // helper it is the sum of all bin counts; otherwise it is the total Y of the series
            // points.
            if (pLine && helper != null)
            {
                for (int i = 0; i < helper.CatCountNums.Length; i++)
                {
                    categoryValue += helper.CatCountNums[i];
                }
            }
            else
            {
                categoryValue = aSeries.PointsInternal.GetTotalYValue();
            }

            double paretoCurSum = 0;
            ArrayList paretoPoints = new ArrayList();
            float delt1 = 1f;
            bool isIntervalLeftClosed = aSeries.LayoutProperties.IsIntervalLeftClosed;
            // The loop runs over helper.colCount bins when a helper exists, else over the ordered
            // points. Index i selects both the point and the bin count.
            int po = helper == null ? orderedPoints.Count : helper.colCount;
            for (int i = 0; i < po; i++)
            {
                ChartPointRender2007 cp = (ChartPointRender2007)orderedPoints[i];
                // delt1 is 1, so the overlap term cancels and the denominator is 1 + gapWidth.
                // Example: interval 100 and gap 1.5 give a 40 px column and a 60 px gap. The
                // column then starts 30 px into its slot, plus order × (width − overlap width) for
                // this series.
                float realPointWidth = (float)pointInterval / (delt1 - overlap * (delt1 - 1) + gapWidth);
                float ovlWidth = realPointWidth * overlap;
                float gapDis = realPointWidth * gapWidth;
                float widthOffset = order * (realPointWidth - ovlWidth);
                float pointX = (float)pointInterval * i + gapDis / 2 + widthOffset;

                // When points sit on tick marks, the slot is centred on the tick by shifting left
                // half an interval.
                if (!ca.AxisBetweenCategories && !c.IsDataTableShown)
                    pointX -= (float)(pointInterval / 2);//偏移

                // A reversed category axis mirrors the column inside rect, using its right edge so
                // the mirrored column keeps its width.
                if (ca.IsPlotOrderReversed)
                {
                    pointX = rect.X + rect.Width - pointX - realPointWidth;
                }
                else
                {
                    pointX = rect.X + pointX;
                }


                // Missing or unplotted points are skipped before the Pareto sum is updated, so
                // they add no Pareto vertex.
                if (cp == null || cp.NotPlotted)
                {
                    continue;
                }
                // val feeds the Pareto running sum. pointV drives the column height; both switch
                // to the bin count when the helper is present.
                double val = cp.YValue;
                if (pLine && helper != null)
                {
                    val = helper.CatCountNums[i];
                }

                double pointV = helper == null ? cp.YValue : helper.CatCountNums[i];
                // Height is |pointV| / (max − min) × rect height, drawn upward from categoryAxisY
                // whatever the value's sign. Example: pointV 5 on a 0..10 axis with a 200 px rect
                // gives 100 px.
                float columnHeight = (float)(Math.Abs(pointV) / (chartMaxValue - chartMinValue) * rect.Height);
                float pointY = categoryAxisY - columnHeight;
                RectangleF r = new RectangleF(pointX, pointY, realPointWidth, columnHeight);
                // rr keeps the unclipped rectangle, which is what the label record and label
                // visibility test use.
                RectangleF rr = new RectangleF(r.X, r.Y, r.Width, r.Height);
                // Clips the top to rect. The bottom is trimmed only when it overshoots by more
                // than 1 px, and then back to rect.Bottom exactly.
                if (r.Y < rect.Y)
                {
                    r.Height -= (rect.Y - r.Y);
                    r.Y = rect.Y;
                }
                if (r.Bottom > rect.Bottom + 1)
                {
                    r.Height -= (r.Bottom - (rect.Bottom));
                }

                // Horizontal clipping is applied only to columns that touch rect. Columns wholly
                // outside are neither drawn nor labelled but still add to the Pareto curve.
                if (r.Right >= rect.X && r.Left <= rect.Right)
                {
                    if (r.X < rect.X)
                    {
                        r.Width -= (rect.X - r.X);
                        r.X = rect.X;
                    }
                    else if (r.Right > rect.Right)
                    {
                        r.Width -= (r.Right - (rect.Right));
                    }
                    // A clipped column is drawn only if its remaining width is about a third of
                    // the full width. For a 40 px column, r.Width + 1 must be at least 13, so 12
                    // px or more.
                    if (r.Width + 1f >= (realPointWidth - 1f) / 3)
                    {

                        RenderColumn(g, cp, r, categoryAxisY, va, rect);

                        // Label record layout: series index, point index, unclipped rectangle,
                        // category axis, and whether the value is non-negative.
                        object[] di = new object[] { seriesIndex, cp.Index, rr, ca, pointV >= 0 };
                        if (IsColumnDataLabelShown(rr, rect, cp.DataLabelsInternal, false))
                        {
                            dataLabels.Add(di);
                        }
                    }
                }
                // The Pareto vertex height is running sum / total × rect height, measured up from
                // categoryAxisY; a zero total keeps the curve on the axis. Example: bins 6, 3, 1
                // on 200 px give 120, 180 and 200 px.
                paretoCurSum += val;
                float y;
                if (categoryValue == 0)
                {
                    y = 0;
                }
                else
                {
                    y = (float)(paretoCurSum / categoryValue * rect.Height);
                }
                // Pareto vertices sit at the centre of slot i measured from rect.X (from the right
                // edge when plot order is reversed), not at the column's own offset x.
                float x = rect.X + (float)pointInterval * i + (float)(pointInterval / 2);
                if (ca.IsPlotOrderReversed)
                    x = rect.X + rect.Width - (x - rect.X);
                y = categoryAxisY - y;
                PointF po1 = new PointF(x, y);
                paretoPoints.Add(po1);
            }

            // The Pareto polyline is painted anti-aliased inside a saved graphics state, which is
            // restored afterwards so the smoothing mode does not leak to later drawing. The path
            // is disposed after painting.
            if (aSeries.HasParetoLine)
            {
                GraphicsState state = g.Save();
                g.SetSmoothingMode(SmoothingMode.AntiAlias, true);//平滑
                GraphicsPath grp = new GraphicsPath();
                grp.AddLines(ArrayListToPointArray(paretoPoints));
                aSeries.ParetoLineInternal.Paint(grp);
                grp.Dispose();
                g.Restore(state);
            }

            // Only the labels collected for drawn, visible columns are returned; the caller
            // renders them.
            return dataLabels;
        }

        /// <summary>
        /// 绘制柱形图
        /// </summary>
        /// <param name="g">图片设备环境</param>
        /// <param name="chart">图表</param>
        internal static ArrayList RenderColumn3DClustereds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2007 cSeries = chart.NSeriesInternal;
            int seriesCount = cSeries.Count;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;

            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                // A time-scale category axis positions columns by date units instead of by index.
                return RenderTimeColumn3DClustereds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }

            ArrayList dataLabels = new ArrayList();

            // catWidth is the wall width divided equally among maxPointsCount categories.
            // shapeWidth comes from the walls for all series side by side, and gapWidth is
            // GapWidth percent of one shape width.
            float catWidth = chart.WallsInternal.Width / maxPointsCount;
            double chartMaxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double chartMinValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, maxPointsCount, seriesCount);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = (shapeWidth * chart.GapWidth / 100f);
            for (int i = 0; i < maxPointsCount; i++)
            {
                int i1 = i;
                // With Rotation above 180, categories (and series below) are visited in reverse.
                // Positions still come from i1 and j1, so the same boxes are painted in the
                // opposite sequence.
                if (chart.Rotation > 180)
                {
                    i1 = maxPointsCount - 1 - i;
                }
                IList seriesIndexes = cSeries.GetSeriesByOrder();

                // cp is passed by ref to RenderShape3D and reset to 1 for each category, so state
                // it carries does not cross categories.
                double cp = 1;
                for (int j = 0; j < seriesIndexes.Count; j++)
                {
                    int j1 = j;
                    if (chart.Rotation > 180)
                    {
                        j1 = seriesIndexes.Count - 1 - j;
                    }
                    SeriesRender2007 cs = (SeriesRender2007)seriesIndexes[j1];
                    int seriesIndex = cs.Index;

                    // X = wall X + catWidth × category + gap / 2 + series slot × shapeWidth.
                    // Example: wall X 50, catWidth 100, gap 20, shapeWidth 30, category 2, series
                    // 1 gives 50 + 200 + 10 + 30 = 290.
                    float ovl = (float)j1 * shapeWidth;
                    float valsaVo = catWidth * i1 + gapWidth / 2 + ovl;
                    valsaVo = chart.WallsInternal.X + valsaVo;
                    ChartPointCollectionRender2007 cp1 = cs.PointsInternal;
                    int idx = i1;
                    // On a reversed category axis the point is read from the mirrored index while
                    // the slot position stays the same.
                    if (chart.CategoryAxisInternal.IsPlotOrderReversed)
                        idx = (maxPointsCount - 1 - i1);
                    ChartPointRender2007 pp = cp1.getInternalChartPoint(idx);

                    if (pp != null && !pp.NotPlotted)
                    {
                        // The value is first limited by the axis. Height is the Reduce2Double
                        // result of the crossing value and the value, divided by the axis range
                        // and scaled to the wall height, with the sign negated on a reversed value
                        // axis.
                        double value = valueAxis.GetLimitYValue(pp.YValue);
                        float shapeHeight = (float)(UtilDrawing.Reduce2Double(categoryAxisCrossAt, value) / ((chartMaxValue - chartMinValue)) * chart.WallsInternal.Height);
                        if (valueAxis.IsPlotOrderReversed)
                            shapeHeight = -1 * shapeHeight;
                        RenderShape3D(g, pp, chart, valsaVo, shapeWidth, shapeDepth, categoryAxisY, shapeHeight,  double.NaN, ref cp);

                        // over remains true unless the height is strictly positive per
                        // Reduce2Double; it is stored in the label record.
                        bool over = true;
                        if (UtilDrawing.Reduce2Double(shapeHeight, 0) > 0)
                        {
                            over = false;
                        }
                        // Both label anchors are taken from the same spot: the shape's horizontal
                        // centre at categoryAxisY + shapeHeight, projected with the shape depth.
                        PointF bottomDataLabelloc = GetDataLabelRectLeaderline(chart, valsaVo + shapeWidth / 2, shapeDepth, categoryAxisY + shapeHeight);
                      
                        PointF topDataLabelloc = GetDataLabelRectLeaderline(chart, valsaVo + shapeWidth / 2, shapeDepth, categoryAxisY + shapeHeight);

                        // Record layout: series index, point index, bottom anchor, over flag, top
                        // anchor.
                        object[] detail = new object[5] { seriesIndex, idx, bottomDataLabelloc, over, topDataLabelloc };

                        dataLabels.Add(detail);
                
                    }

                }
            }




            return dataLabels;
        }

        static ArrayList RenderTimeColumn3DClustereds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt)
        {

            SeriesCollectionRender2007 cSeries = chart.NSeriesInternal;
            int seriesCount = cSeries.Count;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;

            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            ArrayList dataLabels = new ArrayList();

            // The category axis bounds are truncated to whole date serials. duration counts base
            // units between them plus one. For example, a monthly axis from January to June gives
            // 6 slots.
            int catMax = (int)categoryAxis.MaxValue;

            int catMin = (int)categoryAxis.MinValue;
            TimeUnitChart tu = categoryAxis.BaseUnitScale;
            int duration = AxisHelperChart2007.GetCountOfbaseUnit(tu, catMax, catMin, chart.IsDate1904) + 1;
            float catWidth = chart.WallsInternal.Width / duration;
            double chartMaxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double chartMinValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, duration, seriesCount);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = (shapeWidth * chart.GapWidth / 100f);
            // Category labels become integer date serials under the workbook's 1904 setting. Each
            // serial is normalised to the base unit and placed by its unit count from the axis
            // minimum, so missing dates leave empty slots.
            IntArrayList times = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int cs = times.Count;
            for (int j = 0; j < cs; j++)
            {
                int j1 = j;
                if (chart.Rotation > 180)
                {
                    j1 = cs - 1 - j;
                }
                int time = times[j1];
                time = AxisHelperChart2007.FormatDateTime(tu, time, chart.IsDate1904);
                int count = AxisHelperChart2007.GetCountOfbaseUnit(tu, time, (int)categoryAxis.MinValue, chart.IsDate1904);
                float time1 = (float)(catWidth * count);
                // time1 is the left edge of the category's group of shapes: unit count × slot
                // width, plus the wall X and half the gap.
                time1 += chart.WallsInternal.X + gapWidth / 2;
                IList ss1 = cSeries.GetSeriesByOrder();

                // Reset per category, as in the index-based clustered method.
                double cp = 1;
                for (int i = 0; i < ss1.Count; i++)
                {
                    int i1 = i;
                    if (chart.Rotation > 180)
                    {
                        i1 = ss1.Count - 1 - i;
                    }
                    SeriesRender2007 s = (SeriesRender2007)ss1[i1];
                    int seriesIndex = s.Index;

                    // Each series is offset by its order slot × shapeWidth within the date slot.
                    float startX = i1 * shapeWidth;

                    float shX = time1 + (float)startX;

                    ChartPointCollectionRender2007 cp1 = s.PointsInternal;
                    int idx = j1;
                    if (chart.CategoryAxisInternal.IsPlotOrderReversed)
                        idx = (cs - 1 - j1);
                    // The point index is mirrored on a reversed category axis, like the date slot
                    // index.
                    ChartPointRender2007 pp = cp1.getInternalChartPoint(idx);

                    if (pp != null && !pp.NotPlotted)
                    {

                        double value = valueAxis.GetLimitYValue(pp.YValue);
                        // Same height rule as the index-based clustered columns: the limited value
                        // against the crossing value, scaled by the axis range and wall height.
                        float shapeHeight = (float)(UtilDrawing.Reduce2Double(categoryAxisCrossAt, value) / ((chartMaxValue - chartMinValue)) * chart.WallsInternal.Height);


                        if (valueAxis.IsPlotOrderReversed)
                            shapeHeight = -1 * shapeHeight;
                        RenderShape3D(g, pp, chart, shX, shapeWidth, shapeDepth, categoryAxisY, shapeHeight,  double.NaN, ref cp);

                        bool over = true;
                        if (UtilDrawing.Reduce2Double(shapeHeight, 0) > 0)
                        {
                            over = false;
                        }
                        // As in the index-based version, both anchors come from the shape centre
                        // at categoryAxisY + shapeHeight.
                        PointF bottomDataLabelloc = GetDataLabelRectLeaderline(chart, shX + shapeWidth / 2, shapeDepth, categoryAxisY + shapeHeight);

				        PointF topDataLabelloc = GetDataLabelRectLeaderline(chart, shX + shapeWidth / 2, shapeDepth, categoryAxisY + shapeHeight);

                        Object[] detail = new Object[5] { seriesIndex, idx, bottomDataLabelloc, over,topDataLabelloc };

                        dataLabels.Add(detail);
                }


                }

            }

            return dataLabels;
        }
        /// <summary>
        /// 绘制柱形图
        /// </summary>
        /// <param name="g">图片设备环境</param>
        /// <param name="chart">图表</param>
        internal static ArrayList RenderColumn3DStacks(AbstractGraphics g, ChartRender2007 chart, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2007 cSeries = chart.NSeriesInternal;
            int seriesCount = cSeries.Count;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;

            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            IList seriesIndexes1 = cSeries.GetSeriesByOrder();
            // The point value type picks the stack base: 1 uses the axis minimum, 2 the axis
            // maximum, and anything else 0.
            int pos = Chart2DHelperChart2007.GetPointValueType(seriesIndexes1);
            double shapeStartVal = 0;
            if (pos == 1)
            {
                shapeStartVal = valueAxis.MinValue;
            }
            else if (pos == 2)
            {
                shapeStartVal = valueAxis.MaxValue;
            }
            float shapeStartPosY;
            // The baseline Y is wall Y (the wall bottom, since heights are subtracted) minus the
            // base's distance from the axis min, or from the max when reversed, as a fraction of
            // wall height. Example: axis −50..50, base 0, height 200 gives wall Y − 100.
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                shapeStartPosY = chart.WallsInternal.Y - ((float)Math.Abs((valueAxis.MaxValue - shapeStartVal) / ((float)(valueAxis.MaxValue - valueAxis.MinValue))) * chart.WallsInternal.Height);
            }
            else
            {
                shapeStartPosY = chart.WallsInternal.Y - ((float)Math.Abs((valueAxis.MinValue - shapeStartVal) / ((float)(valueAxis.MaxValue - valueAxis.MinValue))) * chart.WallsInternal.Height);
            }
            // The computed baseline is handed to the time-scale version as its categoryAxisY.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeColumn3DStacks(g, chart, shapeStartPosY, categoryAxisCrossAt, pos, shapeStartVal);
            }


            ArrayList dataLabels = new ArrayList();

            // shapeWidth is the per-category slot width here, while shapeWidth1 is the actual
            // shape width for a single stacked column. The gap is based on shapeWidth1.
            float shapeWidth = chart.WallsInternal.Width / maxPointsCount;
            double chartMaxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double chartMinValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;

            float shapeWidth1 = chart.WallsInternal.GetShapeWidth(false, maxPointsCount, 1);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = shapeWidth1 * chart.GapWidth / 100f;
            // Each category first collects its segments into shapeInformation, then paints them in
            // a second loop.
            for (int catIdx = 0; catIdx < maxPointsCount; catIdx++)
            {
                int catIdx1 = catIdx;
                if (chart.Rotation > 180)
                {
                    catIdx1 = maxPointsCount - 1 - catIdx;
                }
                float valsaVo = chart.WallsInternal.X + shapeWidth * catIdx1 + gapWidth / 2;

                ArrayList shapeInformation = new ArrayList();
                for (int i = 0; i < seriesIndexes1.Count; i++)
                {
                    SeriesRender2007 s = (SeriesRender2007)seriesIndexes1[i];
                    int seriesIndex = s.Index;

                    ChartPointCollectionRender2007 cp1 = s.PointsInternal;
                    int idx = catIdx1;
                    if (chart.CategoryAxisInternal.IsPlotOrderReversed)
                        idx = (maxPointsCount - 1 - catIdx1);
                    ChartPointRender2007 pp = cp1.getInternalChartPoint(idx);
                    int stackIndex = i;
                    if (pp != null && !pp.NotPlotted)
                    {

                        double pointValue = pp.YValue;
                        double shapeTotal;
                        // GetStackedValTotal may adjust pointValue and outputs the cumulative
                        // stack total up to this series; false skips the segment.
                        bool value = ChartUtil.GetStackedValTotal(ref pointValue, out shapeTotal, seriesIndexes1, stackIndex, idx, valueAxis.MaxValue, valueAxis.MinValue);
                        if (!value)
                        {
                            continue;
                        }
                        // Only the bottom segment has the base value subtracted, so it rises from
                        // the axis min or max instead of from zero.
                        if (pos == 1 && i == 0)
                        {
                            pointValue -= shapeStartVal;
                        }
                        else if (pos == 2 && i == 0)
                        {
                            pointValue -= shapeStartVal;
                        }

                        // Segment height and cumulative height are both measured from the base.
                        // The segment starts where the segments beneath it end: baseline − (total
                        // − own), with the height negated so it grows upward. Example: baseline
                        // 300, 100 units on 200 px, segments 20 then 30: the second starts at 260
                        // with height −60.
                        float shapeHeight = (float)(pointValue / ((chartMaxValue - chartMinValue)) * chart.WallsInternal.Height);
                        float shapeTotalHeight = (float)(((shapeTotal - shapeStartVal) / ((chartMaxValue - chartMinValue))) * chart.WallsInternal.Height);
                        float shapeStartPos;
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            shapeStartPos = shapeStartPosY + (shapeTotalHeight - shapeHeight);
                        }
                        else
                        {
                            shapeStartPos = shapeStartPosY - (shapeTotalHeight - shapeHeight);
                            shapeHeight = -shapeHeight;
                        }
                        // Both ends are clamped into the wall span [wall Y − height, wall Y] and
                        // the height is recomputed, so overflowing stacks are cut at the wall.
                        float shapeEndPos = shapeStartPos + shapeHeight;
                        if (shapeStartPos > chart.WallsInternal.Y)
                            shapeStartPos = chart.WallsInternal.Y;
                        if (shapeStartPos < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            shapeStartPos = chart.WallsInternal.Y - chart.WallsInternal.Height;
                        if (shapeEndPos > chart.WallsInternal.Y)
                            shapeEndPos = chart.WallsInternal.Y;
                        if (shapeEndPos < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            shapeEndPos = chart.WallsInternal.Y - chart.WallsInternal.Height;
                        shapeHeight = shapeEndPos - shapeStartPos;
                        // Region layout: point, X, start Y, height, stack total. AddShapeToList
                        // decides where it goes in shapeInformation using pointValue and the value
                        // axis, which sets the painting order.
                        Object[] region = new object[5] { pp, valsaVo, shapeStartPos, shapeHeight, shapeTotal };
                        AddShapeToList(pointValue, region, shapeInformation, valueAxis);

                        // The top label anchor is the centre of the segment. The leader-line
                        // anchors lie at the left and right shape edges at baseline + half height,
                        // with no depth for smooth shapes.
                        PointF topDataLabelloc = GetDataLabelRectCenterForStack(chart, valsaVo, shapeWidth1, shapeDepth, shapeStartPos, shapeHeight);

                        float dd = shapeDepth;
                        if (s.IsSmoothShape())
                            dd = 0;
                        PointF bottomDataLabelloc = GetDataLabelRectLeaderline(chart, valsaVo, dd, shapeStartPosY + shapeHeight / 2);
                        PointF topDataLableloc = GetDataLabelRectLeaderline(chart, valsaVo + shapeWidth1, dd, shapeStartPosY + shapeHeight / 2);
                        // Record layout: series index, point index, segment centre anchor, left
                        // leader-line anchor, right leader-line anchor.
                        object[] di = new object[5] { seriesIndex, idx, topDataLabelloc, bottomDataLabelloc, topDataLableloc };
                        dataLabels.Add(di);
                    }

                }
                // Paints the category's segments in list order, sharing one ref value across them.
                // The list is then cleared before the next category.
                double ff = 1.0;
                for (int i = 0; i < shapeInformation.Count; i++)
                {
                    Object[] o = (Object[])shapeInformation[i];
                    ChartPointRender2007 var = (ChartPointRender2007)o[0];
                    RenderShape3D(g, var, chart, (float)o[1], shapeWidth1, shapeDepth, (float)o[2], (float)o[3], (double)o[4], ref ff);
                }
                shapeInformation.Clear();


            }

            return dataLabels;
        }

        static ArrayList RenderTimeColumn3DStacks(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt, int pointValueType, double shapeStartVal)
        {
            SeriesCollectionRender2007 cSeries = chart.NSeriesInternal;
            int seriesCount = cSeries.Count;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;

            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            ArrayList dataLabels = new ArrayList();

            int catMax = (int)categoryAxis.MaxValue;

            int catMin = (int)categoryAxis.MinValue;
            TimeUnitChart tu = categoryAxis.BaseUnitScale;
            // Slot count is the base units between the truncated axis bounds plus one; shapes are
            // one series wide because segments stack.
            int duration = AxisHelperChart2007.GetCountOfbaseUnit(tu, catMax, catMin, chart.IsDate1904) + 1;
            float catWidth = chart.WallsInternal.Width / duration;
            double chartMaxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double chartMinValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;

            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, duration, 1);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = (shapeWidth * chart.GapWidth / 100f);
            IntArrayList times = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int cs = times.Count;
            for (int j = 0; j < cs; j++)
            {
                int j1 = j;
                if (chart.Rotation > 180)
                {
                    j1 = cs - 1 - j;
                }
                int time = times[j1];
                // The date is normalised to the base unit, and its slot is its unit count from the
                // axis minimum.
                time = AxisHelperChart2007.FormatDateTime(tu, time, chart.IsDate1904);
                int count = AxisHelperChart2007.GetCountOfbaseUnit(tu, time, (int)categoryAxis.MinValue, chart.IsDate1904);
                float time1 = (float)(catWidth * count);
                float valsaVo = chart.WallsInternal.X + gapWidth / 2 + time1;

                ArrayList shapeInformation = new ArrayList();
                IList ss1 = cSeries.GetSeriesByOrder();

                for (int i = 0; i < ss1.Count; i++)
                {
                    SeriesRender2007 s = (SeriesRender2007)ss1[i];
                    int seriesIndex = s.Index;

                    ChartPointCollectionRender2007 cp1 = s.PointsInternal;
                    int idx = j1;
                    if (chart.CategoryAxisInternal.IsPlotOrderReversed)
                        idx = (cs - 1 - j1);
                    ChartPointRender2007 pp = cp1.getInternalChartPoint(idx);

                    if (pp != null && !pp.NotPlotted)
                    {
                        double pointValue = pp.YValue;
                        double shapeTotal;

                        // The stack index is the series' position in display order, which is also
                        // the order segments accumulate.
                        bool value = ChartUtil.GetStackedValTotal(ref pointValue, out shapeTotal, ss1, i, idx, valueAxis.MaxValue, valueAxis.MinValue);
                        if (!value)
                        {
                            continue;
                        }
                        // Only the bottom segment is offset by the base value passed in from
                        // RenderColumn3DStacks.
                        if (pointValueType == 1 && i == 0)
                        {
                            pointValue -= shapeStartVal;
                        }
                        else if (pointValueType == 2 && i == 0)
                        {
                            pointValue -= shapeStartVal;
                        }

                        float shapeHeight = (float)(pointValue / ((chartMaxValue - chartMinValue)) * chart.WallsInternal.Height);
                        float shapeTotalHeight = (float)(((shapeTotal - shapeStartVal) / ((chartMaxValue - chartMinValue))) * chart.WallsInternal.Height);
                        float shapeStartPos;
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            // categoryAxisY here is the stack baseline computed by the caller;
                            // segment placement and clamping follow the index-based method.
                            shapeStartPos = categoryAxisY + (shapeTotalHeight - shapeHeight);
                        }
                        else
                        {
                            shapeStartPos = categoryAxisY - (shapeTotalHeight - shapeHeight);
                            shapeHeight = -shapeHeight;
                        }
                        float shapeEndPos = shapeStartPos + shapeHeight;
                        if (shapeStartPos > chart.WallsInternal.Y)
                            shapeStartPos = chart.WallsInternal.Y;
                        if (shapeStartPos < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            shapeStartPos = chart.WallsInternal.Y - chart.WallsInternal.Height;
                        if (shapeEndPos > chart.WallsInternal.Y)
                            shapeEndPos = chart.WallsInternal.Y;
                        if (shapeEndPos < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            shapeEndPos = chart.WallsInternal.Y - chart.WallsInternal.Height;
                        shapeHeight = shapeEndPos - shapeStartPos;
                        Object[] region = new object[5] { pp, valsaVo, shapeStartPos, shapeHeight, shapeTotal };
                        AddShapeToList(pointValue, region, shapeInformation, valueAxis);

                        PointF topDataLabelloc = GetDataLabelRectCenterForStack(chart, valsaVo, shapeWidth, shapeDepth, shapeStartPos, shapeHeight);
                        float dd = shapeDepth;
                        if (s.IsSmoothShape())
                            dd = 0;
                        // Leader-line anchors are measured from the baseline, with no depth for
                        // smooth shapes.
                        PointF bottomDataLabelloc = GetDataLabelRectLeaderline(chart, valsaVo, dd, categoryAxisY + shapeHeight / 2);
                        PointF topDataLableloc = GetDataLabelRectLeaderline(chart, valsaVo + shapeWidth, dd, categoryAxisY + shapeHeight / 2);
                        object[] detail = new object[5] { seriesIndex, idx, topDataLabelloc, bottomDataLabelloc, topDataLableloc };
                        dataLabels.Add(detail);
                    }

                }
                // Paints the collected segments of this date slot in the order AddShapeToList
                // produced.
                double v1 = 1.0;
                for (int i = 0; i < shapeInformation.Count; i++)
                {
                    Object[] o = (Object[])shapeInformation[i];
                    ChartPointRender2007 var = (ChartPointRender2007)o[0];

                    RenderShape3D(g, var, chart, (float)o[1], shapeWidth, shapeDepth, (float)o[2], (float)o[3], (double)o[4], ref v1);
                }
                shapeInformation.Clear();
            }

            return dataLabels;
        }

    }
}
