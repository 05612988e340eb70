/*
 * Renders the frame of one 2007-style chart element, such as a title, legend, data label or plot
 * area, and manages its font, font colour and pixel rectangle. The constructor pairs an area
 * renderer and a border renderer that share the element's chart and parent. Font and FontColor
 * fall back to values derived from the chart font and theme until they are set explicitly.
 * SetActualRect or SetActualRectFraction turns DefaultRect plus any manual size and offset into
 * ActualRect, kept inside the chart. GetBoundFraction re-expresses that rectangle as fractions of
 * the chart size, and Paint draws the area and then the border into it. A companion point
 * collection links each added point back to itself and offers sorted copies and Y-value summaries.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
    class ChartFrameRender2007 : ChartFrameRender
    {
        /// <summary>
        /// Starts true and becomes false only through the FontColor setter; while true, the getter
        /// works out a colour and ignores the stored fontColor.
        /// </summary>
        bool isAutoFontColor;
        /// <summary>
        /// When false, data labels of plain Bar charts subtract their horizontal offset from the
        /// default X instead of adding it.
        /// </summary>
        bool isBarAtCategoryAxisUp = true;
        /// <summary>
        /// Cache for the reduced subscript/superscript font; m_scaledFontSource records the m_font
        /// instance it was built from, so any new m_font forces a rebuild.
        /// </summary>
        System.Drawing.Font m_scaledFont;
        System.Drawing.Font m_scaledFontSource;
        /// <summary>
        /// fontColor is written to the field here rather than through the property, so auto colour
        /// stays on and the theme "dk1" value is only a fallback kept in the field.
        /// </summary>
        internal ChartFrameRender2007(ChartRender2007 chart, object parent, AreaParentTypeChart areaParentType, LineParentTypeChart lineParentType)
            : base(chart, parent)
        {
            this.area = new AreaRender2007(chart, parent, areaParentType);
            this.border = new LineRender2007(chart, lineParentType);
            this.isAutoFontColor = true;
            this.fontColor = chart.Themes.ThemeColors.GetSchemeColor("dk1");
            this.areaParentType = areaParentType;
        }

        /// <summary>
        /// Hides the base property and casts the base chart field; the constructor only accepts
        /// ChartRender2007, so the cast matches the object passed in.
        /// </summary>
        internal new ChartRender2007 Chart
        {
            get
            {
                return (ChartRender2007)chart;
            }
        }
        internal new AreaRender2007 AreaInternal
        {
            get
            {
                return (AreaRender2007)area;
            }
        }
        internal new LineRender2007 BorderInternal
        {
            get
            {
                return (LineRender2007)border;
            }
        }

        /// <summary>
        /// Builds m_font lazily on first read. The chart area gets a fixed 10pt regular font, and
        /// every other element copies Chart.Font. For example, with a 10pt regular chart font, a
        /// chart title becomes 12pt bold, an axis title 10pt bold, and anything else 10pt regular.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                if (m_font == null)
                {
                    if (areaParentType == AreaParentTypeChart.ChartArea)
                    {
                        m_font = UtilDrawing.CreateFont("Calibri", 10f, System.Drawing.FontStyle.Regular);
                    }
                    else
                    {
                        System.Drawing.Font tmpFont = Chart.Font;
                        switch (areaParentType)
                        {                                 //Excel charts titles are 1.2 times as tall as normal chart fonts.  
                            case AreaParentTypeChart.ChartTitle:
                                {
                                    System.Drawing.FontStyle style = tmpFont.Style;
                                    style |= System.Drawing.FontStyle.Bold;
                                    m_font = UtilDrawing.CreateFont(tmpFont.Name, tmpFont.Size * 1.2f, style);
                                    break;
                                }
                            case AreaParentTypeChart.AxisTitle:
                                {
                                    System.Drawing.FontStyle style2 = tmpFont.Style;
                                    style2 |= System.Drawing.FontStyle.Bold;
                                    m_font = UtilDrawing.CreateFont(tmpFont.Name, tmpFont.Size, style2);
                                    break;
                                }
                            default:
                                m_font = UtilDrawing.CreateFont(tmpFont.Name, tmpFont.Size, tmpFont.Style);
                                break;
                        }
                        // Reading the font for the first time on a non-2016 chart also copies the
                        // chart area's colour through the setter, which turns off auto colour for
                        // this frame.
                        if (!Chart.Is2016Chart)
                        {
                            this.FontColor = Chart.ChartArea.FontColor;
                        }
                    }
                }
                // Subscript and superscript return a font at 70% size, kept until m_font changes,
                // and m_font keeps the full size. For example, a cached 10pt font comes back as
                // 7pt, while OriginalFont still gives 10pt.
                if (FontEffect.IsSubscript || FontEffect.IsSuperscript)
                {
                    if (m_scaledFont == null || m_scaledFontSource != m_font)
                    {
                        m_scaledFont = new System.Drawing.Font(m_font.FontFamily, 0.7f * m_font.Size, m_font.Style);
                        m_scaledFontSource = m_font;
                    }
                    return m_scaledFont;
                }
                return m_font;
            }
            // Leaves m_scaledFont in place; the reference check in the getter rebuilds it on the
            // next subscript read.
            set
            {
                m_font = value;
            }
        }

        /// <summary>
        /// Shares m_font and the same lazy creation with Font but never applies the 70% scaling.
        /// Whichever of the two properties is read first creates the font and triggers the colour
        /// copy.
        /// </summary>
        internal override System.Drawing.Font OriginalFont
        {
            get
            {
                if (m_font == null)
                {
                    if (areaParentType == AreaParentTypeChart.ChartArea)
                    {
                        m_font = UtilDrawing.CreateFont("Calibri", 10f, System.Drawing.FontStyle.Regular);
                    }
                    else
                    {
                        System.Drawing.Font tmpFont = Chart.Font;
                        switch (areaParentType)
                        {                                 //Excel charts titles are 1.2 times as tall as normal chart fonts.  
                            case AreaParentTypeChart.ChartTitle:
                                {
                                    System.Drawing.FontStyle style = tmpFont.Style;
                                    style |= System.Drawing.FontStyle.Bold;
                                    m_font = UtilDrawing.CreateFont(tmpFont.Name, tmpFont.Size * 1.2f, style);
                                    break;
                                }
                            case AreaParentTypeChart.AxisTitle:
                                {
                                    System.Drawing.FontStyle style2 = tmpFont.Style;
                                    style2 |= System.Drawing.FontStyle.Bold;
                                    m_font = UtilDrawing.CreateFont(tmpFont.Name, tmpFont.Size, style2);
                                    break;
                                }
                            default:
                                m_font = UtilDrawing.CreateFont(tmpFont.Name, tmpFont.Size, tmpFont.Style);
                                break;
                        }
                        if (!Chart.Is2016Chart)
                        {
                            this.FontColor = Chart.ChartArea.FontColor;
                        }
                    }
                }
                return m_font;
            }
        }

        /// <summary>
        /// In auto mode, a 2016 chart first asks the chart style for a colour, and an empty Color
        /// means there is none. Otherwise a StyleIndex above 40 gives the theme's "lt1" colour and
        /// any lower index gives "dk1". Once set, the stored colour is returned, and nothing in
        /// this class switches auto mode back on.
        /// </summary>
        public override System.Drawing.Color FontColor
        {
            get
            {
                if (isAutoFontColor)
                {
                    if (Chart.Is2016Chart)
                    {
                        System.Drawing.Color styleClr = UtilChart2007.GetChartStyleFontColor(this.Chart, this);
                        if (!styleClr.IsEmpty)
                        {
                            return styleClr;
                        }
                    }
                    if (this.Chart.StyleIndex > 40)
                    {
                        return Chart.Themes.ThemeColors.GetSchemeColor("lt1");
                    }
                    return Chart.Themes.ThemeColors.GetSchemeColor("dk1");
                }
                else
                {
                    return fontColor;
                }
            }
            set
            {
                isAutoFontColor = false;
                fontColor = value;
            }
        }

        /// <summary>
        /// Starts again from DefaultRect on every call, so repeated calls do not stack offsets. It
        /// then applies a manual size, then X, then Y.
        /// </summary>
        internal override void SetActualRect()
        {
            ActualRect.X = DefaultRect.X;
            ActualRect.Y = DefaultRect.Y;
            ActualRect.Width = DefaultRect.Width;
            ActualRect.Height = DefaultRect.Height;

            ChartTypeChart thisType = ResembleType;
            if (!isSizeAuto)
            {
                // Only legends and data labels take their size from GetPixelSize; other elements
                // keep the default size here.
                if (areaParentType == AreaParentTypeChart.Legend)
                {
                    System.Drawing.Size imageSize = GetPixelSize();
                    ActualRect.Width = imageSize.Width;
                    ActualRect.Height = imageSize.Height;
                }
                else if (areaParentType == AreaParentTypeChart.DataLabel)
                {
                    System.Drawing.Size imageSize = this.GetPixelSize();
                    ActualRect.Width = imageSize.Width;
                    ActualRect.Height = imageSize.Height;
                    // A data label frame expects its parent to be a ChartPointRender2007, and the
                    // cast throws otherwise. Ellipse labels shrink to 72%: a 100x40 label becomes
                    // 72x28 (28.8 truncated). The result is stored as the label's unrotated size.
                    DataLabelsRender2007 dataLable = ((ChartPointRender2007)this.Parent).DataLabelsInternal;
                    if (dataLable.ShapeType == DataLabelShapeType.Ellipse)
                    {
                        ActualRect.Width = (int)(ActualRect.Width * 0.72);
                        ActualRect.Height = (int)(ActualRect.Height * 0.72);
                    }
                    dataLable.SizeOfNoRotation.Width = ActualRect.Width;
                    dataLable.SizeOfNoRotation.Height = ActualRect.Height;
                }
            }
            if (!isXAuto)
            {
                // For data labels, trendline labels, chart titles and axis titles that are not
                // IsEdge, GetPixelX is an offset from the default X. For other elements except the
                // plot area, it is an absolute X. The plot area's X is left unchanged.
                if ((areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.ChartTitle && !this.IsEdge) || (areaParentType == AreaParentTypeChart.AxisTitle && !this.IsEdge))
                {
                    bool isMove = true;
                    Aspose.Cells.Charts.DataLabels dl = null;
                    if (areaParentType == AreaParentTypeChart.DataLabel)
                    {
                        DataLabelsRender2007 dataLable = ((ChartPointRender2007)this.Parent).DataLabelsInternal;
                        dl = dataLable.SourceDataLabels;
                        if (thisType == ChartTypeChart.Bar || thisType == ChartTypeChart.BarStacked || thisType == ChartTypeChart.Bar3DClustered)
                        {
                            // Labels on Bar, BarStacked and Bar3DClustered charts move only when
                            // source labels exist and OffsetPosType is not 2007; otherwise they
                            // keep the default X.
                            isMove = dl != null && dl.OffsetPosType != 2007;
                        }
                    }
                    if (isMove)
                    {
                        int tempPixel = ActualRect.X;
                        // An X-edge label treats GetPixelX as an absolute position, so no default
                        // X or ellipse shift is added.
                        if (dl != null && dl.IsXEdge)
                        {
                            tempPixel = GetPixelX();
                        }
                        else
                        {
                            // With a default X of 200 and an offset of 30, a bar label whose
                            // category axis is not up lands at 170 instead of 230.
                            if (thisType == ChartTypeChart.Bar && areaParentType == AreaParentTypeChart.DataLabel && !IsBarAtCategoryAxisUp)
                            {
                                tempPixel -= GetPixelX();
                            }
                            else
                            {
                                tempPixel += GetPixelX();
                            }
                            // A fixed-size ellipse is pushed right by 16% of its width: a width of
                            // 72 adds 11.
                            if (dl != null && !dl.IsResizeShapeToFitText && dl.ShapeType == DataLabelShapeType.Ellipse)
                            {
                                tempPixel += (int)(ActualRect.Width * 0.16);
                            }
                        }
                        // Negative X is clamped to 0, and a right edge past the chart is pulled
                        // back. For example, with a chart width of 400, X 380 and width 50 become
                        // X 350. A frame wider than the chart ends up with a negative X.
                        ActualRect.X = (tempPixel >= 0 ? tempPixel : 0);
                        if (ActualRect.Right > chart.Width)
                        {
                            ActualRect.X = chart.Width - ActualRect.Width;
                        }
                        // Set only on this X path: later calls skip the manual-size step and keep
                        // the default width and height.
                        isSizeAuto = true;
                    }
                }
                else if (areaParentType != AreaParentTypeChart.PlotArea)
                {
                    int tempPixel = GetPixelX();
                    ActualRect.X = (tempPixel >= 0 ? tempPixel : 0);
                    if (ActualRect.Right > chart.Width)
                    {
                        ActualRect.X = chart.Width - ActualRect.Width;
                    }
                }
            }

            // Mirrors the X logic with three differences: there is no bar-direction flip, a fixed
            // ellipse moves up by 38% of its height, and isSizeAuto is left alone.
            if (!isYAuto)
            {
                if ((areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.ChartTitle && !this.IsEdge) || (areaParentType == AreaParentTypeChart.AxisTitle && !this.IsEdge))
                {
                    bool isMove = true;
                    Aspose.Cells.Charts.DataLabels dl = null;
                    if (areaParentType == AreaParentTypeChart.DataLabel)
                    {
                        DataLabelsRender2007 dataLable = ((ChartPointRender2007)this.Parent).DataLabelsInternal;
                        dl = dataLable.SourceDataLabels;
                        if (thisType == ChartTypeChart.Bar || thisType == ChartTypeChart.BarStacked || thisType == ChartTypeChart.Bar3DClustered)
                        {
                            isMove = dl != null && dl.OffsetPosType != 2007;
                        }
                    }
                    if (isMove)
                    {
                        int tempPixel = ActualRect.Y;
                        if (dl != null && dl.IsYEdge)
                        {
                            tempPixel = GetPixelY();
                        }
                        else
                        {
                            tempPixel += GetPixelY();
                            if (dl != null && !dl.IsResizeShapeToFitText && dl.ShapeType == DataLabelShapeType.Ellipse)
                            {
                                // A height of 28 moves the label up by 10 (10.64 truncated).
                                tempPixel -= (int)(ActualRect.Height * 0.38);
                            }
                        }
                        ActualRect.Y = (tempPixel >= 0 ? tempPixel : 0);

                        // For LineWithDataMarkers charts, a frame wider than 300 pixels drops
                        // below the chart title's unrotated height plus 4 pixels. This requires
                        // chart.Title to be a TitleRender2007.
                        if (chart.Type == ChartTypeChart.LineWithDataMarkers && ActualRect.Width > 300)
                        {
                            ActualRect.Y += ((TitleRender2007)chart.Title).SizeOfNoRotation.Height + 4;
                        }

                        // Clamped against the bottom edge after the title shift, so the shift
                        // cannot push the frame out of the chart.
                        if (ActualRect.Bottom > chart.Height)
                        {
                            ActualRect.Y = chart.Height - ActualRect.Height;
                        }
                    }
                }
                else if (areaParentType != AreaParentTypeChart.PlotArea)
                {
                    int tempPixel = GetPixelY();
                    ActualRect.Y = (tempPixel >= 0 ? tempPixel : 0);
                    if (ActualRect.Bottom > chart.Height)
                    {
                        ActualRect.Y = chart.Height - ActualRect.Height;
                    }
                }
            }
        }

        /// <summary>
        /// The listed element types use the fixed 4000-unit scale; the rest convert their own
        /// scaleFraction with FractionToUnit4000.
        /// </summary>
        protected override int getScale()
        {
            switch (areaParentType)
            {
                case AreaParentTypeChart.PlotArea:
                case AreaParentTypeChart.ChartTitle:
                case AreaParentTypeChart.AxisTitle:
                case AreaParentTypeChart.Legend:
                case AreaParentTypeChart.DataLabel:
                case AreaParentTypeChart.DisplayUnit:
                case AreaParentTypeChart.TrendlineDataLabel:
                    return 4000;
            }
            return FractionToUnit4000(scaleFraction);
        }

        /// <summary>
        /// Its body matches SetActualRect step for step, including the isSizeAuto change, so a
        /// placement rule changed in one must also be changed in the other to keep both layouts in
        /// agreement.
        /// </summary>
        internal override void SetActualRectFraction()
        {
            ActualRect.X = DefaultRect.X;
            ActualRect.Y = DefaultRect.Y;
            ActualRect.Width = DefaultRect.Width;
            ActualRect.Height = DefaultRect.Height;

            ChartTypeChart thisType = ResembleType;
            if (!isSizeAuto)
            {
                if (areaParentType == AreaParentTypeChart.Legend)
                {
                    System.Drawing.Size imageSize = GetPixelSize();
                    ActualRect.Width = imageSize.Width;
                    ActualRect.Height = imageSize.Height;
                }
                else if (areaParentType == AreaParentTypeChart.DataLabel)
                {
                    System.Drawing.Size imageSize = this.GetPixelSize();
                    ActualRect.Width = imageSize.Width;
                    ActualRect.Height = imageSize.Height;
                    DataLabelsRender2007 dataLable = ((ChartPointRender2007)this.Parent).DataLabelsInternal;
                    if (dataLable.ShapeType == DataLabelShapeType.Ellipse)
                    {
                        ActualRect.Width = (int)(ActualRect.Width * 0.72);
                        ActualRect.Height = (int)(ActualRect.Height * 0.72);
                    }
                    dataLable.SizeOfNoRotation.Width = ActualRect.Width;
                    dataLable.SizeOfNoRotation.Height = ActualRect.Height;
                }
            }
            if (!isXAuto)
            {
                if ((areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.ChartTitle && !this.IsEdge) || (areaParentType == AreaParentTypeChart.AxisTitle && !this.IsEdge))
                {
                    bool isMove = true;
                    Aspose.Cells.Charts.DataLabels dl = null;
                    if (areaParentType == AreaParentTypeChart.DataLabel)
                    {
                        DataLabelsRender2007 dataLable = ((ChartPointRender2007)this.Parent).DataLabelsInternal;
                        dl = dataLable.SourceDataLabels;
                        if (thisType == ChartTypeChart.Bar || thisType == ChartTypeChart.BarStacked || thisType == ChartTypeChart.Bar3DClustered)
                        {
                            isMove = dl != null && dl.OffsetPosType != 2007;
                        }
                    }
                    if (isMove)
                    {
                        int tempPixel = ActualRect.X;
                        if (dl != null && dl.IsXEdge)
                        {
                            tempPixel = GetPixelX();
                        }
                        else
                        {
                            if (thisType == ChartTypeChart.Bar && areaParentType == AreaParentTypeChart.DataLabel && !IsBarAtCategoryAxisUp)
                            {
                                tempPixel -= GetPixelX();
                            }
                            else
                            {
                                tempPixel += GetPixelX();
                            }
                            if (dl != null && !dl.IsResizeShapeToFitText && dl.ShapeType == DataLabelShapeType.Ellipse)
                            {
                                tempPixel += (int)(ActualRect.Width * 0.16);
                            }
                        }
                        ActualRect.X = (tempPixel >= 0 ? tempPixel : 0);
                        if (ActualRect.Right > chart.Width)
                        {
                            ActualRect.X = chart.Width - ActualRect.Width;
                        }
                        isSizeAuto = true;
                    }
                }
                else if (areaParentType != AreaParentTypeChart.PlotArea)
                {
                    int tempPixel = GetPixelX();
                    ActualRect.X = (tempPixel >= 0 ? tempPixel : 0);
                    if (ActualRect.Right > chart.Width)
                    {
                        ActualRect.X = chart.Width - ActualRect.Width;
                    }
                }
            }

            if (!isYAuto)
            {
                if ((areaParentType == AreaParentTypeChart.DataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.TrendlineDataLabel && !this.IsEdge) || (areaParentType == AreaParentTypeChart.ChartTitle && !this.IsEdge) || (areaParentType == AreaParentTypeChart.AxisTitle && !this.IsEdge))
                {
                    bool isMove = true;
                    Aspose.Cells.Charts.DataLabels dl = null;
                    if (areaParentType == AreaParentTypeChart.DataLabel)
                    {
                        DataLabelsRender2007 dataLable = ((ChartPointRender2007)this.Parent).DataLabelsInternal;
                        dl = dataLable.SourceDataLabels;
                        if (thisType == ChartTypeChart.Bar || thisType == ChartTypeChart.BarStacked || thisType == ChartTypeChart.Bar3DClustered)
                        {
                            isMove = dl != null && dl.OffsetPosType != 2007;
                        }
                    }
                    if (isMove)
                    {
                        int tempPixel = ActualRect.Y;
                        if (dl != null && dl.IsYEdge)
                        {
                            tempPixel = GetPixelY();
                        }
                        else
                        {
                            tempPixel += GetPixelY();
                            if (dl != null && !dl.IsResizeShapeToFitText && dl.ShapeType == DataLabelShapeType.Ellipse)
                            {
                                tempPixel -= (int)(ActualRect.Height * 0.38);
                            }
                        }
                        ActualRect.Y = (tempPixel >= 0 ? tempPixel : 0);

                        if (chart.Type == ChartTypeChart.LineWithDataMarkers && ActualRect.Width > 300)
                        {
                            ActualRect.Y += ((TitleRender2007)chart.Title).SizeOfNoRotation.Height + 4;
                        }

                        if (ActualRect.Bottom > chart.Height)
                        {
                            ActualRect.Y = chart.Height - ActualRect.Height;
                        }
                    }
                }
                else if (areaParentType != AreaParentTypeChart.PlotArea)
                {
                    int tempPixel = GetPixelY();
                    ActualRect.Y = (tempPixel >= 0 ? tempPixel : 0);
                    if (ActualRect.Bottom > chart.Height)
                    {
                        ActualRect.Y = chart.Height - ActualRect.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 1 for the same element types that getXScaleLength and getYScaleLength measure
        /// against the whole chart, so their fractions are plain shares of the chart size.
        /// </summary>
        protected override double getScaleFraction()
        {
            switch (areaParentType)
            {
                case AreaParentTypeChart.PlotArea:
                case AreaParentTypeChart.ChartTitle:
                case AreaParentTypeChart.AxisTitle:
                case AreaParentTypeChart.Legend:
                case AreaParentTypeChart.DataLabel:
                case AreaParentTypeChart.DisplayUnit:
                case AreaParentTypeChart.TrendlineDataLabel:
                    return 1;
            }
            return scaleFraction;
        }

        /// <summary>
        /// For an auto bound or the plot area, recomputes ActualRect and converts it to fractions
        /// as value * scaleFraction / scale length. For example, X 100 on a chart 500 wide gives
        /// 0.2. Otherwise it returns the stored RectangleFraction unchanged.
        /// </summary>
        internal RectangleF GetBoundFraction()
        {
            if (this.IsBoundAuto || areaParentType == AreaParentTypeChart.PlotArea)
            {
                SetActualRect();
                RectangleF bound = new RectangleF(ActualRect.X, ActualRect.Y, ActualRect.Width, ActualRect.Height);
                float origX = bound.X;
                // Column is only a placeholder that is never Bar, so non-label elements always
                // take the unswapped branches below.
                ChartTypeChart type = ChartTypeChart.Column;
                if (areaParentType == AreaParentTypeChart.DataLabel)
                {
                    // A data label's parent is either a series or a point; a point reaches its
                    // series through its collection.
                    if (parent is SeriesRender2007)
                    {
                        type = ((SeriesRender2007)parent).ResembleType;
                    }
                    else
                    {
                        type = ((ChartPointRender2007)parent).ChartPoints.ASeries.ResembleType;
                    }
                }
                if (areaParentType == AreaParentTypeChart.DataLabel)
                {
                    // Bar labels swap axes: X takes the Y pixel over the Y length, and Y takes the
                    // saved original X over the X length. For example, (100, 50) on a 500x250
                    // chart gives X 50/250 = 0.2 and Y 100/500 = 0.2. Width and height are not
                    // swapped.
                    if (type == ChartTypeChart.Bar)
                    {
                        bound.X = ((float)getScaleFraction()) * bound.Y / getYScaleLength();
                    }
                    else
                    {
                        bound.X = ((float)getScaleFraction()) * bound.X / getXScaleLength();
                    }
                }
                else
                {
                    bound.X = ((float)getScaleFraction()) * bound.X / getXScaleLength();
                }
                if (areaParentType == AreaParentTypeChart.DataLabel)
                {
                    if (type == ChartTypeChart.Bar)
                    {
                        bound.Y = ((float)getScaleFraction()) * origX / getXScaleLength();
                    }
                    else
                    {
                        bound.Y = ((float)getScaleFraction()) * bound.Y / getYScaleLength();
                    }
                }
                else
                {
                    bound.Y = ((float)getScaleFraction()) * bound.Y / getYScaleLength();
                }

                bound.Width = ((float)getScaleFraction()) * bound.Width / getXScaleLength();
                bound.Height = ((float)getScaleFraction()) * bound.Height / getYScaleLength();
                return bound;
            }
            else
            {
                return RectangleFraction;
            }
        }

        /// <summary>
        /// Applies the same fraction conversion to DefaultRect without recomputing ActualRect and
        /// without the bar axis swap.
        /// </summary>
        internal RectangleF GetDefaultBoundFraction()
        {
            RectangleF bound = new RectangleF(DefaultRect.X, DefaultRect.Y, DefaultRect.Width, DefaultRect.Height);
            bound.X = ((float)getScaleFraction()) * bound.X / getXScaleLength();
            bound.Y = ((float)getScaleFraction()) * bound.Y / getYScaleLength();
            bound.Width = ((float)getScaleFraction()) * bound.Width / getXScaleLength();
            bound.Height = ((float)getScaleFraction()) * bound.Height / getYScaleLength();
            return bound;
        }

        /// <summary>
        /// Places a label frame around the anchor _pos using its current size, with _span as the
        /// gap. FrameBlank is always added above and below, and left or right only when a legend
        /// key is shown. For example, Center at (200,100) with a 60x20 frame gives (170,90).
        /// </summary>
        internal void AdjustActualRectPos(PointF _pos, LabelPositionTypeChart _type, float _span, bool _IsLegendKeyShown)
        {
            float x;
            float y;
            float chartWidth = ActualRect.Width;
            float chartHeight = ActualRect.Height;
            switch (_type)
            {
                case LabelPositionTypeChart.Center:
                    x = _pos.X - chartWidth / 2;
                    y = _pos.Y - chartHeight / 2;
                    break;
                case LabelPositionTypeChart.Above:
                    x = _pos.X - chartWidth / 2;
                    y = _pos.Y - chartHeight - _span;
                    y -= DataLabelsHelperChart2007.FrameBlank;
                    break;
                case LabelPositionTypeChart.Below:
                    x = _pos.X - chartWidth / 2;
                    y = _pos.Y + _span;
                    y += DataLabelsHelperChart2007.FrameBlank;
                    break;
                case LabelPositionTypeChart.Left:
                    x = _pos.X - chartWidth - _span;
                    y = _pos.Y - chartHeight / 2;
                    if (_IsLegendKeyShown)
                    {
                        x -= DataLabelsHelperChart2007.FrameBlank;
                    }
                    break;
                // Right and any other position value place the frame to the right of the anchor,
                // vertically centred.
                default://Right or other
                    x = _pos.X + _span;
                    y = _pos.Y - chartHeight / 2;
                    if (_IsLegendKeyShown)
                    {
                        x += DataLabelsHelperChart2007.FrameBlank;
                    }
                    break;
            }
            // Only axes still marked auto are written, so a manual X or Y from SetActualRect
            // survives.
            if (isXAuto)
            {
                ActualRect.X = UtilDrawing.ToGeneralInt(x);
            }
            if (isYAuto)
            {
                ActualRect.Y = UtilDrawing.ToGeneralInt(y);
            }
        }

        /// <summary>
        /// The listed element types are measured against the chart Position width; other types use
        /// their own xScaleLength.
        /// </summary>
        protected override int getXScaleLength()
        {
            switch (areaParentType)
            {
                case AreaParentTypeChart.PlotArea:
                case AreaParentTypeChart.ChartTitle:
                case AreaParentTypeChart.AxisTitle:
                case AreaParentTypeChart.Legend:
                case AreaParentTypeChart.DataLabel:
                case AreaParentTypeChart.DisplayUnit:
                case AreaParentTypeChart.TrendlineDataLabel:
                    return ((ChartRender2007)chart).Position.Width;
            }
            return xScaleLength;
        }

        /// <summary>
        /// The same element types as getXScaleLength are measured against the chart Position
        /// height; others use yScaleLength.
        /// </summary>
        protected override int getYScaleLength()
        {
            switch (areaParentType)
            {
                case AreaParentTypeChart.PlotArea:
                case AreaParentTypeChart.ChartTitle:
                case AreaParentTypeChart.AxisTitle:
                case AreaParentTypeChart.Legend:
                case AreaParentTypeChart.DataLabel:
                case AreaParentTypeChart.DisplayUnit:
                case AreaParentTypeChart.TrendlineDataLabel:
                    return ((ChartRender2007)chart).Position.Height;
            }
            return yScaleLength;
        }

        /// <summary>
        /// ActualRect is computed before the area and border switch themselves to auto.
        /// </summary>
        internal  void SetAuto()
        {
            SetActualRect();
            ((AreaRender2007)area).SetAuto();
            border.SetAuto();
        }

        internal AreaParentTypeChart AreaParentType
        {
            get
            {
                return this.areaParentType;
            }
        }
        internal bool IsBarAtCategoryAxisUp
        {
            get
            {
                return isBarAtCategoryAxisUp;
            }
            set
            {
                this.isBarAtCategoryAxisUp = value;
            }
        }
        /// <summary>
        /// Skips drawing when IsEmptySize reports an empty size. The area is painted before the
        /// border, so the border lies on top of the fill.
        /// </summary>
        internal void Paint()
        {
            if (IsEmptySize())
                return;
            AreaInternal.Paint(ActualRect);
            BorderInternal.Paint(ActualRect);
        }
    }
    /// <summary>
    /// Point collection whose members are ChartPointRender2007 objects belonging to one series.
    /// </summary>
    class ChartPointCollectionRender2007 : ChartPointCollectionRender
    {
        internal ChartPointCollectionRender2007(ChartRender chart, SeriesRender aSeries)
            : base(chart, aSeries)
        {
        }

        internal SeriesRender2007 ASeries
        {
            get
            {
                return (SeriesRender2007)aSeries;
            }
        }

        /// <summary>
        /// Returns null for any index outside 0..Count-1 instead of throwing; `new` hides the base
        /// member.
        /// </summary>
        public new ChartPointRender2007 getInternalChartPoint(int index)
        {
            if (index < 0 || index > Count - 1)
            {
                return null;
            }
            else
                return (ChartPointRender2007)this.InnerList[index];
        }
        internal ChartRender2007 Chart
        {
            get
            {
                return (ChartRender2007)chart;
            }
        }
        /// <summary>
        /// Sets the point's ChartPoints back-reference before InitByType runs, then returns the new
        /// index, which is Count - 1.
        /// </summary>
        internal int Add(ChartPointRender2007 point)
        {
            this.InnerList.Add(point);
            point.ChartPoints = this;
            point.InitByType();
            return this.InnerList.Count - 1;
        }
        /// <summary>
        /// Casts the base chart field to ChartRender2007, although the constructor accepts any
        /// ChartRender.
        /// </summary>
        public override ChartPointRender Add(double yValues)
        {
            ChartPointRender2007 point = new ChartPointRender2007((ChartRender2007)chart, yValues);
            Add(point);
            return point;
        }

        /// <summary>
        /// Builds a new list by insertion sort in ascending XValue order and leaves InnerList
        /// untouched. Each point goes before the first strictly greater one, so ties keep their
        /// original order: X values 3, 1, 3 give 1, 3 (first), 3 (second). An empty collection
        /// gives an empty list.
        /// </summary>
        internal System.Collections.ArrayList GetPointsOrderByXValue()
        {
            System.Collections.ArrayList da = new System.Collections.ArrayList();
            for (int i = 0; i < this.InnerList.Count; i++)
            {
                ChartPointRender2007 point = getInternalChartPoint(i);
                if (i == 0)
                {
                    da.Add(point);
                }
                else
                {
                    bool isFind = false;
                    for (int j = 0; j < da.Count; j++)
                    {
                        ChartPointRender2007 pointj = (ChartPointRender2007)da[j];
                        if (pointj.XValue > point.XValue)
                        {
                            da.Insert(j, point);
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {
                        da.Add(point);
                    }
                }
            }
            return da;
        }
        /// <summary>
        /// Plain sum of YValue, which is 0 for an empty collection; negative values reduce the
        /// total.
        /// </summary>
        internal double GetTotalYValue()
        {
            double total = 0;
            foreach (ChartPointRender2007 point in InnerList)
            {
                total += point.YValue;
            }
            return total;
        }
        /// <summary>
        /// Like GetPointsOrderByXValue but descending by YValue, still stable for ties: Y values 2,
        /// 5, 2 give 5, 2 (first), 2 (second).
        /// </summary>
        internal System.Collections.ArrayList GetPointsOrderByYValue()
        {
            System.Collections.ArrayList da = new System.Collections.ArrayList();
            for (int i = 0; i < this.InnerList.Count; i++)
            {
                ChartPointRender2007 point = getInternalChartPoint(i);
                if (i == 0)
                {
                    da.Add(point);
                }
                else
                {
                    bool isFind = false;
                    for (int j = 0; j < da.Count; j++)
                    {
                        ChartPointRender2007 pointj = (ChartPointRender2007)da[j];
                        if (pointj.YValue < point.YValue)
                        {
                            da.Insert(j, point);
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                    {
                        da.Add(point);
                    }
                }
            }
            return da;
        }
        /// <summary>
        /// Returns the smallest non-zero absolute YValue, skipping null points and zeros. For
        /// example, -3, 0, 2 gives 2. If no value is non-zero, it returns 0.
        /// </summary>
        internal double GetAbsMinYValue()
        {
            double min = 0;
            bool isFirst = true;
            foreach (ChartPointRender2007 point in InnerList)
            {
                if (point != null)
                {
                    double v = Math.Abs(point.YValue);
                    // The first non-zero value seeds min, because the initial 0 would otherwise
                    // never be replaced by the v < min test.
                    if (isFirst && v > 0)
                    {
                        min = v;
                        isFirst = false;
                    }
                    if (v > 0 && v < min)
                    {
                        min = v;
                    }
                }
            }
            return min;
        }
    }
}
