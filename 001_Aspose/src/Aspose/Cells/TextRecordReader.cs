/*
 * Takes the settings read from one chart text record and applies them to the chart object that the
 * record is linked to: a title, an axis title, a display-unit label, a legend, a legend entry, a
 * data table or data labels. Most To… methods first call ToChartFrame, which copies the font index
 * and colour, position ratios, fill, border and raw property streams. Each method then adds its
 * own text, rotation and the flags packed into TextOption. ObjLink picks the data-label target:
 * LinkVar1 selects a series record, and LinkVar2 selects a point, with ushort.MaxValue meaning the
 * whole series. Series-level label formatting is then copied down to point labels that have no
 * link of their own.
 */
using Aspose.Cells.Charts;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells
{
    /// <summary>
    /// Inherits the text, font, layout and formatting state from ChartTextFrame and only adds what
    /// is needed to move that state onto other chart objects.
    /// </summary>
    internal class TextRecordReader : ChartTextFrame
    {
        /// <summary>
        /// The Position getter creates this lazily, but ToChartFrame and ToTitle copy the raw
        /// field, so the target may receive null.
        /// </summary>
        TextPosition textPosition;
        LabelPositionType labelPosition;
        /// <summary>
        /// Stays true until the LabelPosition setter runs. While it is true, no label position is
        /// copied to data labels.
        /// </summary>
        internal bool IsAutoLabelPos = true;
        internal bool IsLegendKeyShown = false;
        internal bool NumberFormatLinked = true;
        /// <summary>
        /// When true, RotationAngle is never copied to titles, display-unit labels or data labels.
        /// </summary>
        internal bool IsAutoRotation = false;
        /// <summary>
        /// In the non-title branch of ToChartFrame, true clears the auto X and Y position of
        /// non-legend frames even when both ratios are zero.
        /// </summary>
        internal bool IsMoved = false;
        /// <summary>
        /// When false, ToTitle hides the title border and removes its fill as its last step,
        /// overriding everything copied before.
        /// </summary>
        internal bool HasChartFrame = false;
        string numberFormat;
        /// <summary>
        /// Used only when NumberFormatLinked is false and numberFormat is null or empty; it is then
        /// passed to SetInnerNumber.
        /// </summary>
        int number;
        ObjLink m_objLink;
        /// <summary>
        /// Applied to a target's font only when IsSameColor reports that it differs from the colour
        /// of the indexed font.
        /// </summary>
        System.Drawing.Color fontColor;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        WorksheetCollection sheets;

        /// <summary>
        /// Bit flags as they are read below: 16 sets auto text, 64 marks the text deleted or
        /// hidden, and 4, 4096, 8192 and 16384 switch on value, percentage, bubble size and
        /// category name.
        /// </summary>
        internal ushort TextOption;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal AutoScaleFont AutoScale;

        bool isDefaultText;

        internal TextRecordReader(WorksheetCollection sheets, Chart chart)
            : base(chart)
        {
            this.sheets = sheets;
        }
        internal bool IsDefaultText
        {
            get { return isDefaultText; }
            set { isDefaultText = value; }
        }
        internal TextPosition Position
        {
            get
            {
                if (textPosition == null)
                {
                    textPosition = new TextPosition();
                }
                return textPosition;
            }
        }
        internal System.Drawing.Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        internal ObjLink ObjLink
        {
            get
            {
                // Created on first use, so ToAxisTilte and ToChartDataLabels can read and write
                // link fields without a null check.
                if (m_objLink == null)
                {
                    m_objLink = new ObjLink();
                }
                return m_objLink;
            }
        }
        internal ObjLink GetInternalObjLink()
        {
            // Unlike the ObjLink property, this returns null when no link has been created.
            return m_objLink;
        }

        internal int Number
        {
            get { return number; }
            set { number = value; }
        }
        internal string NumberFormat
        {
            get { return numberFormat; }
            set { numberFormat = value; }
        }
        internal LabelPositionType LabelPosition
        {
            get
            {
                return labelPosition;
            }
            set
            {
                // Setting a position turns off automatic placement, which is what lets
                // ToDataLabels apply it.
                IsAutoLabelPos = false;
                labelPosition = value;
            }
        }
        internal bool IsSameColor()
        {
            // Looks the font up in the workbook font collection by this frame's FontIndex.
            Font font = sheets.Fonts.GetByFontIndex(FontIndex);
            if (font == null)
            {
                // With no font, false makes callers assign fontColor explicitly.
                return false;
            }
            return Aspose.Cells.Xls.ChartsReader.IsSameColor(font, fontColor);
        }
        internal void ToLegendEntry(LegendEntry lEntry)
        {
            // -1 means the record carried no font index, so the target font is left as it was.
            if (FontIndex != -1)
            {
                lEntry.FontIndex = FontIndex;
                lEntry.SetInternalAutoScaleFont(this.AutoScale != null);
                if (!this.IsSameColor())
                {
                    lEntry.Font.Color = fontColor;
                }
            }
            lEntry.BackgroundMode = BackgroundMode;
        }
        internal void ToChartFrame(ChartFrame chartFrame, bool noPos, bool isLegend)
        {
            // Copied even when null, because the raw field is used and not the lazy Position
            // getter.
            chartFrame.TextPosition = textPosition;
            if (FontIndex != -1)
            {
                // Clears m_font so that the target does not keep a font object it held before the
                // new index is assigned.
                chartFrame.m_font = null;
                chartFrame.FontIndex = FontIndex;
                chartFrame.SetAutoScale(this.AutoScale != null, (this.AutoScale));
                if (!this.IsSameColor())
                {
                    chartFrame.Font.Color = fontColor;
                }
            }
            // When noPos is true all layout copying is skipped; only font, background, formatting
            // and streams are applied.
            if (noPos == false)
            {
                // Axis titles, data labels and display units always enter this branch. Chart
                // titles enter only when both ratios are above -0.5. For example, a title with X
                // ratio -1 fails here, and the else-if below excludes titles, so it keeps its own
                // layout.
                if (((chartFrame.ChartFrameType == ChartFrameType.ChartTitle && GetInternalXRatioToChart() > -0.5 && GetInternalYRatioToChart() > -0.5)
                    || (chartFrame.ChartFrameType == ChartFrameType.AxisTitle || chartFrame.ChartFrameType == ChartFrameType.DataLabel)
                    || chartFrame.ChartFrameType == ChartFrameType.DisplayUnit))
                {
                    chartFrame.SetInternalXRatioToChart(GetInternalXRatioToChart());
                    chartFrame.SetInternalYRatioToChart(GetInternalYRatioToChart());
                    chartFrame.SetInternalwidthRatioToChart(GetInternalwidthRatioToChart());
                    chartFrame.SetInternalHeightRatioToChart(GetInternalHeightRatioToChart());

                    chartFrame.IsAutoXPos = this.IsAutoXPos;
                    chartFrame.IsAutoYPos = this.IsAutoYPos;
                    chartFrame.IsAutoSize = this.IsAutoSize;
                    // Any nonzero ratio switches the frame to offset positioning (OffsetPosType
                    // 2003), with offsets equal to the ratios and pixel sizes from the 4000-scale
                    // getters. For example, X 0.1 and Y 0 take this path.
                    if (GetInternalXRatioToChart() != 0 || GetInternalYRatioToChart() != 0)
                    {
                        chartFrame.OffsetPosType = 2003;
                        chartFrame.OffsetXRatioToChart = GetInternalXRatioToChart();
                        chartFrame.OffsetYRatioToChart = GetInternalYRatioToChart();
                        chartFrame.WidthPixelInternal = GetInternalWidth4000();
                        chartFrame.HeightPixelInternal = GetInternalHeight4000();
                        chartFrame.IsAutoXPos = IsAutoXPos;
                        chartFrame.IsAutoYPos = IsAutoYPos;
                        chartFrame.IsAutoSize = IsAutoSize;
                        // Legends keep the auto position flags read from the record; other frames
                        // get fixed X and Y positions.
                        if (isLegend == false)
                        {
                            if (IsMoved || GetInternalXRatioToChart() != 0 || GetInternalYRatioToChart() != 0)
                            {
                                chartFrame.IsAutoXPos = false;
                                chartFrame.IsAutoYPos = false;
                            }
                        }
                    }
                    else
                    {
                        // Both ratios are zero, so only the size is copied and the record's auto
                        // flags stay in force.
                        chartFrame.WidthPixelInternal = GetInternalWidth4000();
                        chartFrame.HeightPixelInternal = GetInternalHeight4000();
                    }
                }
                else if (chartFrame.ChartFrameType != ChartFrameType.ChartTitle)
                {
                    // Legends and any other frame type not matched above are handled here. Chart
                    // titles that failed the -0.5 test receive nothing.
                    chartFrame.SetInternalXRatioToChart(GetInternalXRatioToChart());
                    chartFrame.SetInternalYRatioToChart(GetInternalYRatioToChart());
                    chartFrame.SetInternalwidthRatioToChart(GetInternalwidthRatioToChart());
                    chartFrame.SetInternalHeightRatioToChart(GetInternalHeightRatioToChart());

                    chartFrame.IsAutoXPos = this.IsAutoXPos;
                    chartFrame.IsAutoYPos = this.IsAutoYPos;
                    chartFrame.IsAutoSize = this.IsAutoSize;
                    if (isLegend == false)
                    {
                        if (IsMoved || GetInternalXRatioToChart() != 0 || GetInternalYRatioToChart() != 0)
                        {
                            chartFrame.IsAutoXPos = false;
                            chartFrame.IsAutoYPos = false;
                            // Only data labels and trendline labels also switch to offset
                            // positioning; other frames just lose their auto position flags.
                            if (chartFrame.ChartFrameType == ChartFrameType.TrendlineDataLabel || chartFrame.ChartFrameType == ChartFrameType.DataLabel)
                            {
                                chartFrame.OffsetPosType = 2003;
                                chartFrame.OffsetXRatioToChart = GetInternalXRatioToChart();
                                chartFrame.OffsetYRatioToChart = GetInternalYRatioToChart();
                                chartFrame.WidthPixelInternal = GetInternalWidth4000();
                                chartFrame.HeightPixelInternal = GetInternalHeight4000();
                            }
                        }
                    }
                }
            }
            chartFrame.BackgroundMode = BackgroundMode;
            // Explicit formatting replaces the target's area, border and shadow only when the
            // record is not automatic; otherwise the target's own formatting remains.
            if (IsAuto == false)
            {
                chartFrame.Area.Copy(Area, null);
                chartFrame.Border.Copy(Border, null);
                chartFrame.InternalShadow = InternalShadow;
                chartFrame.SetInternalAuto(IsAuto);
            }
            // Each stream is assigned only when present, so a target keeps any stream it already
            // holds.
            if (ShapePropsStream != null)
            {
                chartFrame.ShapePropsStream = ShapePropsStream;
            }
            if (TextPropsStream != null)
            {
                chartFrame.TextPropsStream = TextPropsStream;
            }
            if (CrtLayout12 != null)
            {
                chartFrame.CrtLayout12 = CrtLayout12;
            }
            if (this.RichTextStream != null)
            {
                chartFrame.RichTextStream = RichTextStream;
            }
            if (this.CrtMlFrt != null)
            {
                chartFrame.CrtMlFrt = CrtMlFrt;
            }
        }
        internal void ToLegend(Legend legend, bool noPos)
        {
            // Passes isLegend as true so that the legend keeps its auto position flags.
            ToChartFrame(legend, noPos, true);
        }
        internal void ToDataTable(ChartDataTable dataTable)
        {
            if (FontIndex != -1)
            {
                dataTable.FontIndex = FontIndex;
                dataTable.SetInternalAutoScaleFont(this.AutoScale != null);
                if (!this.IsSameColor())
                {
                    dataTable.Font.Color = fontColor;
                }
            }
            // Border and background are copied only for non-automatic records, whereas
            // ToChartFrame always copies BackgroundMode.
            if (!IsAuto)
            {
                dataTable.Border.Copy(Border, null);
                dataTable.BackgroundMode = BackgroundMode;
            }
        }
        internal void ToTitle(Title title)
        {
            // Linked chart data replaces literal text, so auto text is turned off.
            if (ChartData != null)
            {
                title.ChartData = ChartData;
                title.SetInnnerAutoText(false);
            }
            // These defaults are set before ToChartFrame so that explicit formatting copied there,
            // when IsAuto is false, overrides them.
            title.Border.IsVisible = true;
            title.Border.SetInternalIsAuto(true);
            title.Area.Formatting = FormattingType.Automatic;
            ToChartFrame(title, false, false);
            title.TextPosition = textPosition;
            // ToChartFrame may have copied a false IsAutoSize, so it is forced back to true
            // afterwards.
            title.IsAutoSize = true;
            // Bit 64 clears the read text and leaves IsDeleted untouched. Otherwise the text is
            // set, the title is marked as not deleted, and bit 16 decides auto text.
            if ((TextOption & 64) != 0)
            {
                title.SetReadText(null);
            }
            else
            {
                title.SetReadText(m_text);
                title.IsDeleted = false;
                title.IsAutoText = ((TextOption & 16) != 0);
            }
            title.IsStackedText = IsStackedText;
            title.TextDirection = TextDirection;
            title.TextHorizontalAlignment = TextHorizontalAlignment;
            title.TextVerticalAlignment = TextVerticalAlignment;
            if (!IsAutoRotation)
            {
                title.RotationAngle = RotationAngle;
            }
            // Trims font runs to the final text length. For example, with length 5 and runs (0,3),
            // (3,4) and (6,2), the last run is dropped, (3,4) becomes (3,2), and the loop stops at
            // (0,3).
            if (CharsList != null)
            {
                string str = title.GetInternalText();
                if (!string.IsNullOrEmpty(str))
                {
                    int strLen = str.Length;
                    // Walks backwards and stops at the first run that fits, so only trailing runs
                    // are checked; this relies on runs being ordered by StartIndex.
                    for (int i = CharsList.Count - 1; i >= 0; i--)
                    {
                        FontSetting fs = (FontSetting)CharsList[i];
                        if (fs.StartIndex >= strLen)
                        {
                            CharsList.RemoveAt(i);
                        }
                        else if (fs.StartIndex + fs.m_Length > strLen)
                        {
                            fs.m_Length = strLen - fs.StartIndex;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                title.CharsList = CharsList;
            }
            if (HasChartFrame == false)
            {
                title.Border.IsVisible = false;
                title.Area.Formatting = FormattingType.None;
            }
        }
        internal void ToDisplayUnitLabel(Axis axis, DisplayUnitLabel displayUnitLabel, ArrayList fbiList)
        {
            ToChartFrame(displayUnitLabel, false, false);
            if (ChartData != null)
            {
                displayUnitLabel.ChartData = ChartData;
                displayUnitLabel.SetInnnerAutoText(false);
            }
            displayUnitLabel.InnerText = this.InnerText;
            // Bit 64 hides the display-unit label through the axis flag, not by clearing the
            // label's text.
            if ((TextOption & 64) != 0)
            {
                axis.SetInternalIsDisplayUnitLabelShown(false);
            }

            displayUnitLabel.IsStackedText = IsStackedText;
            displayUnitLabel.ReadingOrder = ReadingOrder;
            displayUnitLabel.TextHorizontalAlignment = TextHorizontalAlignment;
            displayUnitLabel.TextVerticalAlignment = TextVerticalAlignment;
            if (!IsAutoRotation)
            {
                displayUnitLabel.RotationAngle = RotationAngle;
            }
        }
        /// <summary>
        /// LinkObj 2 selects the value axis title, 3 the category axis title and, on the primary
        /// axes only, 7 the series axis title. Any other value changes nothing.
        /// </summary>
        internal void ToAxisTilte(Chart chart, bool isSecondAxis)
        {
            if (isSecondAxis)
            {
                switch (ObjLink.LinkObj)
                {
                    case 2:
                        ToTitle(chart.SecondValueAxis.Title);
                        break;
                    case 3:
                        ToTitle(chart.SecondCategoryAxis.Title);
                        break;
                        
                }
            }
            else
            {
                switch (ObjLink.LinkObj)
                {
                    case 2:
                        ToTitle(chart.ValueAxis.Title);
                        break;
                    case 3:
                        ToTitle(chart.CategoryAxis.Title);
                        break;
                    case 7:
                        ToTitle(chart.SeriesAxis.Title);
                        break;
                }
            }
        }
        internal void ToChartDataLabels(Chart chart)
        {
            for (int i = 0; i < chart.NSeries.Count; i++)
            {
                Series series = chart.NSeries[i];
                // Series that already have data labels are skipped, so settings applied from their
                // own records are not overwritten.
                if (series.dataLabels != null)
                {
                    continue;
                }
                // This writes into the shared ObjLink. After the loop it holds the index of the
                // last series processed.
                ObjLink.LinkVar1 = (ushort)i;
                ObjLink.LinkVar2 = ushort.MaxValue;
                // Passing seriesIndex -1 means series settings are not copied down to point
                // labels.
                ToDataLabels(series.DataLabels, -1, null);
            }
        }
        internal void ToDataLabels(Chart chart, ArrayList seriesRecordList, ArrayList objlinkList)
        {
            ChartType type = chart.Type;
            bool isSeries = false;
            DataLabels dataLabels = null;
            int seriesIndex = -1;
            // A link beyond the series record list is ignored.
            if (ObjLink.LinkVar1 >= seriesRecordList.Count)
            {
                return;
            }
            CellsSeries ccs = (CellsSeries)seriesRecordList[ObjLink.LinkVar1];
            // A null record leaves dataLabels null, so the method returns at the null check below.
            if (ccs != null)
            {
                if (ccs.Type == 0)
                {
                    Series series = (Series)ccs.Series;
                    type = series.Type;
                    isSeries = true;
                    // ushort.MaxValue in LinkVar2 targets the whole series rather than one point.
                    if (ObjLink.LinkVar2 == ushort.MaxValue)
                    {
                        // For a single-value scatter or area series, the record goes to the series
                        // labels when point 0 already has labels, and otherwise to point 0's
                        // labels.
                        if ((ChartObjUtil.IsScatter(type) || ChartObjUtil.IsArea(type))
                            && series.CountOfDataValues == 1)
                        {
                            ChartPoint point = series.Points.GetReadPointDichotomy(0);
                            if (point.GetInternalDataLabels() != null)
                            {
                                seriesIndex = ObjLink.LinkVar1;
                                dataLabels = series.DataLabels;
                            }
                            else
                            {
                                dataLabels = point.DataLabels;
                            }
                        }
                        else
                        {
                            seriesIndex = ObjLink.LinkVar1;
                            dataLabels = series.DataLabels;
                        }
                    }
                    else
                    {
                        // LinkVar2 is the point index, and the point's own labels are the target.
                        ChartPoint point = series.Points.GetReadPointDichotomy(ObjLink.LinkVar2);
                        dataLabels = point.DataLabels;
                    }
                }
                else if (ccs.Type == 1)
                {
                    // Trendline labels leave isSeries false and seriesIndex -1, so the position is
                    // passed through unchanged and nothing is copied to points.
                    Trendline trendLine = (Trendline)ccs.Series;
                    dataLabels = trendLine.DataLabels;
                }
                else
                {
                    return;
                }
            }

            if (dataLabels == null)
            {
                return;
            }
            this.ToChartFrame(dataLabels, false, false);
            if (ChartData != null)
            {
                dataLabels.ChartData = ChartData;
            }
            dataLabels.SetInternalText(m_text);
            dataLabels.SetInnnerAutoText(((TextOption & 16) != 0));
            dataLabels.IsDeleted = (TextOption & 64) != 0;
            dataLabels.CharsList = CharsList;
            dataLabels.IsStackedText = IsStackedText;
            dataLabels.ReadingOrder = ReadingOrder;
            dataLabels.TextHorizontalAlignment = TextHorizontalAlignment;
            dataLabels.TextVerticalAlignment = TextVerticalAlignment;
            if (!IsAutoRotation)
            {
                dataLabels.RotationAngle = RotationAngle;
            }
            if (!IsAutoLabelPos)
            {
                bool isNeedComplexity = false;
                // OutsideEnd on stacked or 100% stacked column and bar series is stored as Center.
                // For example, a ColumnStacked series with OutsideEnd ends up Center; every other
                // combination keeps the read position.
                if (labelPosition != LabelPositionType.Moved && isSeries)
                {
                    switch (labelPosition)
                    {
                        case LabelPositionType.OutsideEnd:
                            switch (type)
                            {
                                case ChartType.ColumnStacked:
                                case ChartType.Column100PercentStacked:
                                case ChartType.BarStacked:
                                case ChartType.Bar100PercentStacked:
                                    dataLabels.SetInternalLabelPosition(LabelPositionType.Center);
                                    isNeedComplexity = true;
                                    break;
                            }
                            break;
                    }
                }
                if (!isNeedComplexity)
                {
                    dataLabels.SetInternalLabelPosition(labelPosition);
                }
            }
            dataLabels.NumberFormatLinked = NumberFormatLinked;
            if (NumberFormatLinked == false)
            {
                if (!string.IsNullOrEmpty(numberFormat))
                {
                    dataLabels.SetInternalFormat(numberFormat);
                }
                else
                {
                    dataLabels.SetInnerNumber(number);
                }
            }
            dataLabels.SetInternalLegendKeyShown(IsLegendKeyShown);
            if (ObjLink.has086B)
            {
                byte option = ObjLink.dataLabelsOption;
                // An option byte of 0 falls back to the TextOption bits instead of the option
                // bits.
                if (option == 0)
                {
                    dataLabels.SetInternalShown(LabelSetType.Value, (TextOption & 4) != 0);
                    dataLabels.SetInternalShown(LabelSetType.Percentage, (TextOption & 4096) != 0);
                    dataLabels.SetInternalShown(LabelSetType.BubbleSize, (TextOption & 8192) != 0);
                    dataLabels.SetInternalShown(LabelSetType.CategoryName, (TextOption & 16384) != 0);
                }
                else
                {
                    // Option bits: 1 series name, 2 category name, 4 value, 8 percentage, 16
                    // bubble size. For example, 5 shows series name and value and hides the rest.
                    dataLabels.SetInternalShown(LabelSetType.SeriesName, (option & 1) != 0);
                    dataLabels.SetInternalShown(LabelSetType.CategoryName, (option & 2) != 0);
                    dataLabels.SetInternalShown(LabelSetType.Value, (option & 4) != 0);
                    dataLabels.SetInternalShown(LabelSetType.Percentage, (option & 8) != 0);
                    dataLabels.SetInternalShown(LabelSetType.BubbleSize, (option & 16) != 0);
                }
                dataLabels.SeparatorValue = ObjLink.Separator;
            }
            else if (dataLabels.IsShowSet)
            {
                // On area charts, bit 16384 controls the series name and the category name is
                // switched off.
                dataLabels.SetInternalShown(LabelSetType.Value, (TextOption & 4) != 0);
                dataLabels.SetInternalShown(LabelSetType.Percentage, (TextOption & 4096) != 0);
                dataLabels.SetInternalShown(LabelSetType.BubbleSize, (TextOption & 8192) != 0);
                if (ChartObjUtil.IsArea(type))
                {
                    dataLabels.SetInternalShown(LabelSetType.SeriesName, (TextOption & 16384) != 0);
                    dataLabels.SetInternalShown(LabelSetType.CategoryName, false);
                }
                else
                {
                    dataLabels.SetInternalShown(LabelSetType.CategoryName, (TextOption & 16384) != 0);
                }
            }
            else
            {
                // With no link option and no show flags set, the TextOption bits apply directly.
                dataLabels.SetInternalShown(LabelSetType.Value, (TextOption & 4) != 0);
                dataLabels.SetInternalShown(LabelSetType.Percentage, (TextOption & 4096) != 0);
                dataLabels.SetInternalShown(LabelSetType.BubbleSize, (TextOption & 8192) != 0);
                dataLabels.SetInternalShown(LabelSetType.CategoryName, (TextOption & 16384) != 0);
            }
            // Only series-level labels push their settings down to points.
            if (seriesIndex != -1)
            {
                this.ApplySeriesDataLabelsSetting(dataLabels, seriesIndex, objlinkList);
            }
        }
        /// <summary>
        /// Applies a record to a known labels object. It uses InnerText and the public Show…
        /// setters, and ToChartDataLabels calls it with seriesIndex -1.
        /// </summary>
        internal void ToDataLabels(DataLabels dataLabels, int seriesIndex, ArrayList objlinkList)
        {
            this.ToChartFrame(dataLabels, false, false);
            dataLabels.SetInternalText(InnerText);
            dataLabels.SetInnnerAutoText(((TextOption & 16) != 0));
            dataLabels.IsStackedText = IsStackedText;
            dataLabels.ReadingOrder = ReadingOrder;
            dataLabels.TextHorizontalAlignment = TextHorizontalAlignment;
            dataLabels.TextVerticalAlignment = TextVerticalAlignment;
            if (!IsAutoRotation)
            {
                dataLabels.RotationAngle = RotationAngle;
            }
            if (!IsAutoLabelPos)
            {
                dataLabels.SetInternalLabelPosition(labelPosition);
            }
            dataLabels.NumberFormatLinked = NumberFormatLinked;
            if (NumberFormatLinked == false)
            {
                if (!string.IsNullOrEmpty(numberFormat))
                {
                    dataLabels.NumberFormat = numberFormat;
                }
                else
                {
                    dataLabels.SetInnerNumber(number);
                }
            }
            dataLabels.ShowLegendKey = IsLegendKeyShown;
            if (ObjLink.has086B)
            {
                byte option = ObjLink.dataLabelsOption;
                dataLabels.ShowSeriesName = (option & 1) != 0;
                dataLabels.ShowCategoryName = (option & 2) != 0;
                dataLabels.ShowValue = (option & 4) != 0;
                dataLabels.ShowPercentage = (option & 8) != 0;
                dataLabels.ShowBubbleSize = (option & 16) != 0;
                // Maps only the separator's first character. Any other character leaves
                // SeparatorType unchanged.
                if (ObjLink.Separator != null)
                {
                    switch (ObjLink.Separator[0])
                    {
                        case ',':
                            dataLabels.SeparatorType = DataLabelsSeparatorType.Comma;
                            break;
                        case '.':
                            dataLabels.SeparatorType = DataLabelsSeparatorType.Period;
                            break;
                        case ';':
                            dataLabels.SeparatorType = DataLabelsSeparatorType.Semicolon;
                            break;
                        case ' ':
                            dataLabels.SeparatorType = DataLabelsSeparatorType.Space;
                            break;
                        case '\n':
                            dataLabels.SeparatorType = DataLabelsSeparatorType.NewLine;
                            break;
                    }
                }
            }
            else if (dataLabels.IsShowSet)
            {
                // When neither a link option nor show flags exist, the show flags are left
                // untouched.
                dataLabels.ShowValue = (TextOption & 4) != 0;
                dataLabels.ShowPercentage = (TextOption & 4096) != 0;
                dataLabels.ShowBubbleSize = (TextOption & 8192) != 0;
                dataLabels.ShowCategoryName = (TextOption & 16384) != 0;
            }
            if (seriesIndex != -1)
            {
                this.ApplySeriesDataLabelsSetting(dataLabels, seriesIndex, objlinkList);
            }
        }
        /// <summary>
        /// Copies series-level label formatting to each point that already has its own labels,
        /// except points that have their own link.
        /// </summary>
        internal void ApplySeriesDataLabelsSetting(DataLabels dataLabels, int seriesIndex, ArrayList objlinkList)
        {
            // Assumes dataLabels belongs to a Series; without a point collection there are no
            // point labels to update.
            Series series = (Series)dataLabels.Parent;
            if (series.GetInternalPoints() == null)
            {
                return;
            }
            ArrayList cplList = new ArrayList();
            ObjLink objlink = null;
            if (objlinkList != null)
            {
                // Collects the points of this series that have their own link. For example, links
                // (1,3), (1,MaxValue) and (2,0) with seriesIndex 1 yield {3}, so point 3 is
                // skipped.
                for (int i = objlinkList.Count - 1; i >= 0; i--)
                {
                    objlink = (ObjLink)objlinkList[i];
                    if (objlink.LinkVar1 == seriesIndex && objlink.LinkVar2 != ushort.MaxValue)
                    {
                        cplList.Add(objlink.LinkVar2);
                    }
                }
            }
            // With no point-level links, every point that has labels receives the series settings.
            if (cplList.Count == 0)
            {
                for (int i = 0; i < series.Points.CountOfPointObjects; i++)
                {
                    DataLabels tmpDL = series.Points.GetPointByIndex(i).GetInternalDataLabels();
                    if (tmpDL == null)
                    {
                        continue;
                    }
                    SetChartPointDataLabels(dataLabels, tmpDL);
                }
            }
            else
            {
                bool isApply = true;
                for (int i = 0; i < series.Points.CountOfPointObjects; i++)
                {
                    ChartPoint cp = series.Points.GetPointByIndex(i);
                    DataLabels tmpDL = cp.GetInternalDataLabels();
                    if (tmpDL == null)
                    {
                        continue;
                    }
                    isApply = true;
                    foreach (ushort p in cplList)
                    {
                        // A point that has its own link keeps its record's settings.
                        if (p == (int)cp.Index)
                        {
                            isApply = false;
                            break;
                        }
                    }
                    if (isApply == true)
                    {
                        SetChartPointDataLabels(dataLabels, tmpDL);
                    }
                }
            }
        }

        internal void SetChartPointDataLabels(DataLabels parent, DataLabels child)
        {
            CopyOptions co = null;
            child.SetAutoScale(parent.AutoScaleFont, null);
            child.SetInternalBackgrondMode(parent.BackgroundMode);
            child.SetInternalAuto(parent.IsAuto);
            child.Border.Copy(parent.Border, co);
            child.Area.Copy(parent.Area, co);
            child.FontIndex = parent.FontIndex;
            // The display font is copied only when one resolves; otherwise only the index is set.
            Font font = parent.GetDisplayFont();
            if (font != null)
            {
                child.Font.Copy(font, null);
            }
            child.SetInternalNumberFormatLinked(parent.NumberFormatLinked);
            if (!parent.NumberFormatLinked)
            {
                if (!string.IsNullOrEmpty(parent.NumberFormat))
                {
                    child.SetInternalFormat(parent.NumberFormat);
                }
                else
                {
                    child.SetInnerNumber(parent.Number);
                }
            }
            child.RotationAngle = parent.RotationAngle;
            child.TextHorizontalAlignment = parent.TextHorizontalAlignment;
            child.TextVerticalAlignment = parent.TextVerticalAlignment;
            child.ReadingOrder = parent.ReadingOrder;
            // Show flags are only turned on, never off, so a point keeps any label part it already
            // shows.
            if (parent.IsShowSet)
            {
                if (parent.ShowValue)
                {
                    child.ShowValue = true;
                }
                if (parent.ShowPercentage)
                {
                    child.ShowPercentage = true;
                }
                if (parent.ShowCategoryName)
                {
                    child.ShowCategoryName = true;
                }
            }
        }
    }
}
