/*
 * Turns one extended-chart XML part into a Chart object: chart data blocks, series, axes, titles,
 * legend, print settings and format overrides. Read positions the reader on the root and
 * dispatches each top-level child. Chart data blocks are collected into DataList by id, and a
 * series' dataId is resolved against whatever DataList holds at that point in the stream. Series
 * and axis reading both write into the chart's groups, series and axes. The tx/txPr, number-format
 * and double/auto fields are scratch state shared by helper methods. DoAferReading runs last to
 * derive the chart type and fill in the plot area's default look.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xml;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Reader for a single chart. DataList and the scratch fields carry state from one element to
    /// the next, so each instance belongs to exactly one chart and one pass of Read.
    /// </summary>
    internal class ImpChartEx
    {
        /// <summary>
        /// 用户形状 rid，用于读取最新图表时，添加用户形状
        /// </summary>
        internal string UserShapesRid;

        #region private filed
        /// <summary>
        /// Worksheet-level import context. It is handed to every shape-property reader and to the
        /// page-setup reader.
        /// </summary>
        [CXXRawPointerMember()]
        private DataImpWorksheet _impWorksheetData = null;
        /// <summary>
        /// Whole-workbook import context. Title and series text readers and the chart-data
        /// conversion in SetSeriesData use it, and the constructor reads the workbook's worksheets
        /// from it.
        /// </summary>
        [CXXRawPointerMember()]
        private DataImpWhole _impData = null;
        /// <summary>
        /// Worksheet collection of the importing workbook. Fonts are registered into it, and text
        /// properties use it when applied to titles, labels and tick labels.
        /// </summary>
        [CXXRawPointerMember()]
        private WorksheetCollection _worksheets = null;
        /// <summary>
        /// Chart being populated. Every reader in this class writes into it or into objects it
        /// owns.
        /// </summary>
        [CXXRawPointerMember()]
        private Chart _chart = null;
        private Hashtable _groupAxIdMap = new Hashtable();
        private ArrayList _axisDataList = new ArrayList();
        [CXXRawPointerMember()]
        private Hashtable _chartRelMap = null;
        private ArrayList _seriesReadOrderList = new ArrayList();
        private ArrayList LinkedData = new ArrayList();
        /// <summary>
        /// Scratch text values shared by ReadTitle, ReadDisplayUnitLabel and ReadLegend. Each of
        /// those methods clears them at the start so that values from an earlier element never leak
        /// into the next one.
        /// </summary>
        private DataTx tx;  //Data Serie Title
        private DataTx txPr;   //Data Serie Format
        /// <summary>
        /// Chart data blocks in document order. SetSeriesData looks a block up here by the id that
        /// a series names in its dataId element.
        /// </summary>
        private ChartDataDimsList DataList = new ChartDataDimsList();
        /// <summary>
        /// Both values are written by ReadNumberFormat, and the caller reads them right after that
        /// call. When the attribute is absent the value is null.
        /// </summary>
        private string formatCode = null;
        private string sourceNumberLinked = null;
        /// <summary>
        /// Output pair of ParseDoubleOrAutomatic. doubleValue is meaningful only when IsAuto is
        /// false, because an "auto" input leaves the previous number in place.
        /// </summary>
        private bool IsAuto = false;
        private double doubleValue = 0;

        #endregion

        #region internal method
        /// <summary>
        /// Only stores references and parses nothing. impData must carry a workbook, because its
        /// worksheet collection is fetched here.
        /// </summary>
        internal ImpChartEx(DataImpWhole impData, DataImpWorksheet impWorksheetData, Chart chart, Hashtable chartRelMap)
        {
            _impData = impData;
            _impWorksheetData = impWorksheetData;
            _chart = chart;
            _worksheets = _impData.Workbook.Worksheets;
            _chartRelMap = chartRelMap;
        }

        /// <summary>
        /// Parses the root element and its subtree, then returns UserShapesRid. An empty root
        /// returns null without running DoAferReading, so the chart keeps the state it had before
        /// the call.
        /// </summary>
        internal string Read(XmlTextReader rdr)
        {
            DataTx tTx;
            string latin;
            Font txFont;
            // MoveToContent skips the XML declaration, comments and whitespace. Without it, the
            // IsEmptyElement check below could test a node other than the root element.
            DoPrepare(rdr);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }


            // Steps into the first child. The loop runs until MoveToNextElement reports that the
            // parent's end has been reached.
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "chartData":
                        // Only fills DataList. Series resolve their data from it later, when they
                        // meet a dataId.
                        this.ReadChartDatas(rdr);
                        break;
                    case "chart":
                        ReadChart(rdr);
                        break;
                    case "printSettings":
                        ReadPrintSettings(rdr);
                        break;
                    case "spPr":
                        // A root-level spPr describes the whole chart, so it goes to the chart
                        // area.
                        this.ReadSpPr(rdr, _chart.ChartArea.ShapeProperties);
                        break;
                    case "txPr":
                        // A chart-wide txPr sets the chart area's default font. A fresh font is
                        // given the theme's latin font for the workbook region and a size of 10.
                        // The parsed font info is then copied over it, the font is added to the
                        // workbook's font list, and its index is stored on the chart area. The
                        // parsed info is also kept for later use.
                        tTx = ImpChart.ReadTxPr(rdr, _chart);
                        if (tTx.FontInfo != null)
                        {
                            latin = this._chart.ThemeData._themeFont.GetFontNameByCountryCode(this._chart.Sheets.Workbook.Settings.Region, false);
                            // TextOptions is created when the parsed font carries typefaces;
                            // otherwise a plain Font is created. The rest of the branch treats
                            // both alike.
                            txFont = tTx.FontInfo._typefaces != null ? (Font)(new TextOptions(_chart.Sheets, null)) : (new Aspose.Cells.Font(_chart.Sheets, (Object)null, false));
                            if (null != latin)
                            {
                                txFont.fontName = latin;
                            }

                            // The size of 10 is applied before the parsed font info is copied onto
                            // the font, so that copy is the last step to touch it.
                            txFont.SetInnerDoubleSize(10);
                            tTx.FontInfo.SetDataToCellsFont(txFont);
                            _chart.ChartArea.FontIndex = OpenXMLUtil.AddFont(txFont, this._chart.Sheets);
                            _chart.OpenXMLKeepData.ChartFontInfo = tTx.FontInfo;
                        }
                        break;
                    case "fmtOvrs":
                        ReadFmtOvrs(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            // Runs only after the whole tree has been read, because it depends on the series and
            // plot area being complete.
            DoAferReading();
            return UserShapesRid;
        }

        /// <summary>
        /// Two follow-up steps. The chart's internal type becomes the type of the first series, or
        /// stays unchanged when there are no series. When the plot area has no area object or no
        /// fill format of its own, it copies the chart area's shape properties. Only the plot
        /// area's border colour is kept, because it is captured before the copy and written back
        /// after it.
        /// </summary>
        private void DoAferReading()
        {
            if (_chart.NSeries.Count > 0)
            {
                _chart.SetInternalType(_chart.NSeries[0].Type);
            }
            if (_chart.PlotArea.GetInternalArea() == null || _chart.PlotArea.GetInternalArea().GetInternalFillFormat() == null)
            {
                Color temp = _chart.PlotArea.Border.Color;
                _chart.PlotArea.CopySpPr(_chart.ChartArea, null);
                _chart.PlotArea.Border.Color = temp;
            }
        }

        /// <summary>
        /// Delegates headerFooter, pageMargins and pageSetup to the chart-sheet readers, which
        /// write into the chart's PageSetup. Other children are skipped.
        /// </summary>
        private void ReadPrintSettings(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "headerFooter":
                        ImpChartSheet.ReadHeaderFooter(rdr, _chart.PageSetup);
                        break;
                    case "pageMargins":
                        ImpChartSheet.ReadPageMargins(rdr, _chart.PageSetup);
                        break;
                    case "pageSetup":
                        ImpChartSheet.ReadPageSetup(rdr, _chart.PageSetup, _impWorksheetData);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Each data child adds one ChartDataDims to DataList. Other children are skipped.
        /// </summary>
        private void ReadChartDatas(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "data":			// OK.
                        this.ReadChartData(rdr);
                        break;

                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// The block is added to DataList before the empty check. An empty data element therefore
        /// still registers its id, even though this method returns null for it. A missing id
        /// attribute defaults to 0. The dimensions keep document order, and that position decides
        /// their role in SetSeriesData.
        /// </summary>
        private ChartDataDims ReadChartData(XmlTextReader rdr)
        {
            ChartDataDims chartDataDims = new ChartDataDims();
            chartDataDims.Id = rdr.GetAttributeIntValue("id", null, 0);
            DataList.Add(chartDataDims);
            ChartDataDim chartDataDim;

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName) // all asserted
                {
                    case "strDim":			
                    case "numDim":

                        // strDim and numDim are stored the same way. Only the type attribute kept
                        // by ReadChartDataDim tells them apart.
                        chartDataDim = new ChartDataDim();
                        this.ReadChartDataDim(rdr, chartDataDim);
                        chartDataDims.Add(chartDataDim);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            return chartDataDims;
        }

        /// <summary>
        /// Keeps the type attribute, the formula text with its dir attribute, and the point values.
        /// Each lvl child replaces Level with a new list, so only the last lvl read remains.
        /// </summary>
        private void ReadChartDataDim(XmlTextReader rdr, ChartDataDim dim)
        {
            dim.Type = rdr.GetAttribute("type", null);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName) // all asserted
                {
                    case "f":
                        dim.FDir = rdr.GetAttribute("dir", null);
                        dim.F = rdr.ReadStringElement();
                        break;
                    case "lvl":
                        dim.Level = new ArrayList();
                        this.ReadChartDataDimLvl(rdr, dim.Level);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Appends the pt values of one level to lvl, each at the position given by its idx.
        /// </summary>
        private void ReadChartDataDimLvl(XmlTextReader rdr, ArrayList lvl)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName) // all asserted
                {
                    case "pt":		// OK.
                        // A pt without idx counts as idx 0.
                        int index = rdr.GetAttributeIntValue("idx", null, 0);
                        String value = rdr.ReadStringElement();
                        // pt elements are expected in idx order 0, 1, 2 and so on. Gaps in idx
                        // are padded with null entries. A repeated idx pushes the earlier value
                        // one place to the right.
                        while (lvl.Count < index)
                        {
                            lvl.Add(null);
                        }
                        // Example: pt idx 0 "a", then pt idx 2 "c". After the first pt the list is
                        // ["a"]. For the second, the loop pads the list to count 2, giving ["a",
                        // null], and the insert at position 2 gives ["a", null, "c"].
                        lvl.Insert(index, value);
                        break;

                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the title, plot area and legend. The legend is turned off only when no legend
        /// element is present. A present legend leaves ShowLegend as the chart already had it.
        /// </summary>
        private void ReadChart(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            bool noLegend = true;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "title":
                        ReadTitle(rdr, _chart.Title, true);
                        break;
                    case "plotArea":
                        ReadPlotArea(rdr);
                        break;
                    case "legend":
                        noLegend = false;
                        ReadLegend(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            if (noLegend)
            {
                _chart.ShowLegend = false;
            }
        }

        /// <summary>
        /// Fills a chart or axis title. isChartTitle is passed on to the text appliers. Reading the
        /// element at all marks the title as non-null.
        /// </summary>
        private void ReadTitle(XmlTextReader rdr, Title title, bool isChartTitle)
        {
            title.IsTitleNull = false;
            bool hasTx = false;

            // Cleared because tx and txPr are shared fields. A tx from an earlier title must not
            // be applied to this one.
            this.tx = this.txPr = null;

            String pos = null;
            String align = null;

            // read attribute
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "overlay":
                            title.OverLay = rdr.GetBooleanValue(false);
                            break;
                        case "pos":
                            pos = rdr.Value0;
                            break;
                        case "align":
                            align = rdr.Value0;
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            // The alignment is applied before the position because the "r" case below tests the
            // alignment. That keeps the result the same whatever order the attributes appear in.
            if (align != null)
            {
                title.PosAlignType = EnumHelper.ToPosAlignType(align);
            }

            if (pos != null)
            {
                // An unknown pos value falls through to Right.
                LegendPositionType type = LegendPositionType.Right;

                switch (pos)
                {
                    case "l":
                        type = LegendPositionType.Left;
                        break;
                    case "t":
                        type = LegendPositionType.Top;
                        break;
                    case "r":
                        type = LegendPositionType.Right;
                        // Right together with Min alignment is stored as Corner. For example,
                        // pos="r" with align="min" (assuming EnumHelper maps it to Min) ends as
                        // Corner, while pos="r" with no align stays Right.
                        if (title.PosAlignType == PosAlignType.Min)
                        {
                            type = LegendPositionType.Corner;
                        }
                        break;
                    case "b":
                        type = LegendPositionType.Bottom;
                        break;
                    default:
                        break;
                }

                title.Position = type;
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                // A title element with no children is treated as automatic text.
                title.SetInnnerAutoText(true);
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)	// all asserted
                {
                    // Child order does not matter here: tx and txPr are only gathered in this loop
                    // and applied once the loop ends.
                    case "tx":
                        tx = ImpChart.ReadTx(rdr, this._chart, _impData);
                        hasTx = true;
                        break;
                    case "txPr":
                        txPr = ImpChart.ReadTxPr(rdr, this._chart);
                        break;
                    case "spPr":
                        this.ReadSpPr(rdr, title.ShapeProperties);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            // txPr is applied first; tx is then applied with the txPr font.
            if (txPr != null)
            {
                // The text properties go on first. The text is then applied with the font taken
                // from txPr, or with no font when txPr is absent.
                txPr.SetTxPrToTitle(title, _worksheets, isChartTitle);
            }
            if (hasTx)
            {
                if (tx != null)
                {
                    tx.SetTxToTitle(txPr == null ? null : txPr.FontInfo, title, _worksheets, isChartTitle);
                }
                // A tx that yields neither character runs nor plain text still gets an empty
                // string, so the title keeps explicit, empty text rather than becoming automatic.
                if (title.CharsList == null && title.InnerText == null)
                {
                    title.InnerText = "";
                }
            }
            else if (txPr == null)
            {
                // Only a title that has neither tx nor txPr is switched to automatic text. A title
                // with only txPr keeps its existing text mode.
                title.IsAutoText = true;
            }
        }

        /// <summary>
        /// Each spPr is parsed by a new ImpDrawingSpPr, which writes into sp and is given the
        /// collection's parent object as the owner.
        /// </summary>
        private void ReadSpPr(XmlTextReader rdr, ShapePropertyCollection sp)
        {
            ImpDrawingSpPr spPr = new ImpDrawingSpPr(sp, _impWorksheetData, this._chart, _chartRelMap, false);
            spPr.Read(rdr, sp.m_parent);
        }
        #endregion

        #region Reading chart private method
        /// <summary>
        /// The plot area's own spPr and the spPr inside plotSurface both write to
        /// PlotArea.ShapeProperties, in the order they appear in the document.
        /// </summary>
        private void ReadPlotArea(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "plotAreaRegion":
                        ReadPlotAreaRegion(rdr);
                        break;
                    case "axis":
                        ReadAxis(rdr);
                        break;
                    case "spPr":
                        this.ReadSpPr(rdr, _chart.PlotArea.ShapeProperties);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Each non-empty region creates a new ChartGroup with Column as a starting type.
        /// ToChartType never returns Column, so the first series that has a layoutId always changes
        /// the type. ReadSeries decides whether the group joins the chart's groups.
        /// </summary>
        private void ReadPlotAreaRegion(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            ChartGroup group = new ChartGroup(_chart.ChartGroups);
            group.ChartType = ChartType.Column;

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "series":
                        ReadSeries(rdr, group);
                        break;
                    case "plotSurface":
                        ReadPlotSurface(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        private void ReadPlotSurface(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName) // all asserted
                {
                    case "spPr":
                        this.ReadSpPr(rdr, _chart.PlotArea.ShapeProperties);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a layoutId to a chart type. clusteredColumn maps to Histogram, regionMap to Map,
        /// and any unknown value, including null, to Waterfall.
        /// </summary>
        private static ChartType ToChartType(string type)
        {
            switch (type)
            {
                case "boxWhisker":
                    return ChartType.BoxWhisker;
                case "clusteredColumn":
                    return ChartType.Histogram;
                case "funnel":
                    return ChartType.Funnel;
                case "paretoLine":
                    return ChartType.ParetoLine;
                case "sunburst":
                    return ChartType.Sunburst;
                case "treemap":
                    return ChartType.Treemap;
                case "waterfall":
                    return ChartType.Waterfall;
                case "regionMap":
                    return ChartType.Map;
                default:
                    return ChartType.Waterfall;
            }
        }

        /// <summary>
        /// Reads one series. Its attributes choose its group and chart type, and its children fill
        /// text, formatting, points, labels, data and layout. A series without ownerIdx is added to
        /// the chart. A pareto-line series whose ownerIdx points to a series already read is not
        /// added; it is folded into that owner series instead.
        /// </summary>
        private void ReadSeries(XmlTextReader rdr, ChartGroup group)
        {
            // The series is built against the chart's series collection but becomes a member of it
            // only through AddReadSeries at the end.
            Series ser = new Series(_chart.NSeries, 0);
            int ownerIdx = -1;
            // read attribute
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "layoutId":
                            ChartType type = ToChartType(rdr.Value0);
                            if (type != group.ChartType)
                            {
                                // Once the group is ParetoLine, later layoutIds no longer change
                                // it. Example: clusteredColumn makes the group Histogram, and a
                                // later paretoLine makes it ParetoLine. After that, any other
                                // layoutId adds the group to the chart again but leaves its type
                                // as ParetoLine.
                                if (group.ChartType != ChartType.ParetoLine)
                                {
                                    group.ChartType = type;
                                    _chart.SetInternalType(type);
                                }
                                // For Histogram and ParetoLine, the group is added only when none
                                // of the chart's groups already has that type. Every other type
                                // adds the group each time it differs from the group's current
                                // type.
                                if (type == ChartType.ParetoLine || type == ChartType.Histogram)
                                {
                                    // check
                                    bool alone = false;
                                    for (int i = 0; i < _chart.chartGroups.Count; i++)
                                    {
                                        if (_chart.chartGroups[i].ChartType == type)
                                        {
                                            alone = true;
                                            break;
                                        }
                                    }
                                    if (!alone)
                                    {
                                        _chart.ChartGroups.Add(group);
                                    }
                                }
                                else
                                {
                                    _chart.ChartGroups.Add(group);
                                }
                            }
                            // The series joins this region's group only when a layoutId is
                            // present. Its Type, which the spPr and final checks rely on, depends
                            // on that link.
                            ser.ChartGroup = group;
                            break;
                        case "hidden":
                            ser.IsHidden = rdr.GetBooleanValue(false);
                            break;
                        case "formatIdx":
                            ser.FormatId = rdr.GetIntValue(0);
                            break;
                        case "ownerIdx":
                            // The index of the series that this one belongs to. -1 means there is
                            // no owner.
                            ownerIdx = rdr.GetIntValue(0);
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)	
                {
                    case "tx":
                        DataTx tx = ImpChart.ReadTx(rdr, _chart, _impData);
                        // The text is read and then applied to the series straight away, using the
                        // local tx variable, not the shared tx field.
                        tx.SetTxToSeries(ser, _impData);
                        break;
                    case "spPr":
                        // The spPr of a pareto line describes the owner series' pareto line, so it
                        // is written there. For example, ownerIdx 0 with one series already read
                        // sends it to series 0's ParetoLineShapeProperties.
                        if (ser.Type == ChartType.ParetoLine && ownerIdx >= 0 && _chart.NSeries.Count > ownerIdx)
                        {
                            Series ownerSeries = _chart.NSeries[ownerIdx];
                            this.ReadSpPr(rdr, ownerSeries.ParetoLineShapeProperties);
                        }
                        else
                        {
                            this.ReadSpPr(rdr, ser.ShapeProperties);
                        }
                        break;
                    case "dataPt":
                        ReadDataPoint(rdr, ser);
                        break;
                    case "dataLabels":		
                        ReadDataLabels(rdr, ser.DataLabels, ser);
                        break;
                    case "dataId":	
                        // The val attribute names a data block by id. The block must have been
                        // read into DataList before this series for the lookup to find it.
                        int id = OpenXMLUtil.ParseInt(ReadAttrValAndSkip(rdr, "val"));
                        SetSeriesData(ser, id);
                        break;
                    case "layoutPr":
                        ReadLayoutPr(rdr, ser);
                        break;
                    case "valueColors":
                        ReadValueColors(rdr, ser);
                        break;
                    case "valueColorPositions":
                        ReadValueColorPositions(rdr, ser);
                        break;
                    case "axisId":
                    case "extLst":
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            // Only a series without an owner becomes a chart series. A series with an owner that
            // is not a pareto line, or whose owner index is not yet in the collection, is dropped.
            if (ownerIdx < 0)
            {
                _chart.NSeries.AddReadSeries(ser);
            }
            else if(ser.Type == ChartType.ParetoLine && ownerIdx >= 0 && _chart.NSeries.Count > ownerIdx)
            {
                // The owner series records that it has a pareto line and takes the line's format
                // id. The line's shape properties were already routed to the owner while the spPr
                // was read.
                Series ownerSeries = _chart.NSeries[ownerIdx];
                ownerSeries.HasParetoLine = true;
                ownerSeries.ParetoLineFormatId = ser.FormatId;
            }
        }

        /// <summary>
        /// Creates a point for the idx attribute and inserts it into the series before its children
        /// are read. A missing idx counts as 0. Only spPr is read from the children.
        /// </summary>
        private void ReadDataPoint(XmlTextReader rdr, Series ser)
        {
            // dPt
            ChartPoint point = new ChartPoint(ser, 0);

            // idx
            int index = rdr.GetAttributeIntValue("idx", null, 0);
            point.Index = index;
            ser.Points.InsertPoint(point);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName) // all asserted
                {
                    case "spPr":
                        this.ReadSpPr(rdr, point.ShapeProperties);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the data block with the given id from DataList. Its dimensions, by position,
        /// become the X values (0), the values (1) and the bubble sizes (2). A position is applied
        /// only when the block yields a non-null dimension for it.
        /// </summary>
        private void SetSeriesData(Series ser, int dataId)
        {
            ChartDataDims chartDataDims = DataList.GetById(dataId);
            if (chartDataDims[0] != null)
            {
                ser.XValuesParseData = chartDataDims[0].ToChartData(_chart, _impData);
            }
            if (chartDataDims[1] != null)
            {
                ser.ValuesParseData = chartDataDims[1].ToChartData(_chart, _impData);
            }
            if (chartDataDims[2] != null)
            {
                ser.BubbleSizesParseData = chartDataDims[2].ToChartData(_chart, _impData);
            }
        }

        /// <summary>
        /// Reads one dataLabels element. It is called for the series and again for each nested
        /// dataLabel. When idx is present, the settings are redirected to the labels of that point.
        /// </summary>
        private void ReadDataLabels(XmlTextReader rdr, DataLabels labels, Series ser)
        {
            // dLbls
            ChartPoint point = null;
            // An idx that is present and non-null switches the target from the series labels to
            // the labels of the point read for that index.
            NodeData idxNode = rdr.GetAttributeNode("idx");
            if (idxNode != null && !idxNode.IsNullValue)// general 
            {
                int ptIndex = idxNode.GetIntValue(0);
                point = ser.Points.GetReadPointDichotomy(ptIndex);
                labels = point.DataLabels;
            }

            // pos
            string pos = rdr.GetAttribute("pos");
            // pos is applied before the emptiness check, so an empty element still sets the label
            // position.
            if (pos != null)
            {
                labels.SetInternalLabelPosition(OpenXMLUtil.LabelPositionTypeFromChartDLblPosString(pos));
            }

            // Check empty first
            if (rdr.IsEmptyElement)
            {
                // Set several reasonable items based on series' chart type.
                if (ser.Type == ChartType.Sunburst)
                {
                    // An empty element still makes labels visible: sunburst shows category names,
                    // while histogram, funnel and waterfall show values. Other chart types get no
                    // defaults here.
                    labels.ShowCategoryName = true;
                }
                else if (ser.Type == ChartType.Histogram || ser.Type == ChartType.Funnel || ser.Type == ChartType.Waterfall)
                {
                    labels.ShowValue = true;
                }
                rdr.Skip();
                return;
            }

            // OpenXML allow one dPt has more than 1 dLbl, but Office 2013 seem to ignore that.
            // OpenXML also allow one dLbl has more than one dLblPoss or txPr, but Office 2013 still take only last dLblPos or txPr.
            // So ignore those 
            ArrayList lazyDataLabel = new ArrayList();

            // sub-nodes
            rdr.Read();
            // Child order matters here, because each setting is applied as soon as it is read.
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)	// all asserted
                {
                    case "visibility":
                        ReadDataLabelVisibilities(rdr, labels);
                        break;
                    case "numFmt":
                        this.ReadNumberFormat(rdr);
                        // NumberFormat is always assigned, even to null when formatCode is absent.
                        // NumberFormatLinked changes only when sourceLinked is present.
                        labels.NumberFormat = this.formatCode;
                        if (this.sourceNumberLinked != null)
                        {
                            labels.NumberFormatLinked = OpenXMLUtil.GetBooleanValue(this.sourceNumberLinked);
                        }
                        break;
                    case "spPr":
                        this.ReadSpPr(rdr, labels.ShapeProperties);
                        break;
                    case "txPr":
                        DataTx tx = ImpChart.ReadTxPr(rdr, _chart);
                        tx.SetDataToDataLabels(labels, _worksheets);
                        break;
                    case "separator":
                        // no 'save spaces' is allow in char.
                        rdr.WhitespaceHandling = WhitespaceHandling.All;
                        String sepa = rdr.ReadStringElement();
                        if (sepa != null)
                        {
                            labels.SeparatorValue = sepa;
                        }
                        // Whitespace handling is reset to None, not to the value it had before, so
                        // the rest of the reading assumes None.
                        rdr.WhitespaceHandling = WhitespaceHandling.None;
                        break;
                    case "dataLabel":
                        // Each dataLabel is captured as its full markup and replayed after the
                        // loop. Per-point labels are therefore handled after all of the parent's
                        // own settings.
                        string element = rdr.ReadOuterXml();
                        lazyDataLabel.Add(element);
                        break;
                    case "dataLabelHidden":
                        // A missing idx hides the labels of point 0.
                        int ptIdx = rdr.GetAttributeIntValue("idx", null, 0);
                        point = ser.Points.GetReadPointDichotomy(ptIdx);
                        DataLabels hiddenLabels = point.DataLabels;

                        hiddenLabels.IsDeleted = true;
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            // Each captured dataLabel is parsed by a new reader that Read has placed on its root.
            // The recursive call is handed the parent's labels and redirects to the point given by
            // the nested idx.
            if (lazyDataLabel.Count > 0)
            {
                for (int i = 0; i < lazyDataLabel.Count; i++)
                {
                    String element = (String)lazyDataLabel[i];

                    XmlTextReader r = new XmlTextReader(element, false);
                    r.Read();
                    ReadDataLabels(r, labels, ser);
                }
            }
        }

        /// <summary>
        /// Reads the three flags from attributes only, then skips the element. An absent attribute
        /// leaves its flag unchanged.
        /// </summary>
        private void ReadDataLabelVisibilities(XmlTextReader rdr, DataLabels labels)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "seriesName":
                            labels.ShowSeriesName = rdr.GetBooleanValue(false);
                            break;
                        case "categoryName":
                            labels.ShowCategoryName = rdr.GetBooleanValue(false);
                            break;
                        case "value":
                            labels.ShowValue = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Reads minColor, midColor and maxColor into the colour of the matching value-colour
        /// position. A colour that is absent keeps its existing value.
        /// </summary>
        private void ReadValueColors(XmlTextReader rdr, Series series)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            SeriesValueColor valueColor = series.ValueColor;
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "minColor":
                        ImpColor color = ImpColor.ReadColor(rdr);
                        valueColor.MinColorPosition.Color = color;
                        break;
                    case "midColor":
                        color = ImpColor.ReadColor(rdr);
                        valueColor.MiddleColorPosition.Color = color;
                        break;
                    case "maxColor":
                        color = ImpColor.ReadColor(rdr);
                        valueColor.MaxColorPosition.Color = color;
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        private void ReadValueColorPositions(XmlTextReader rdr, Series series)
        {
            SeriesValueColor valueColor = series.ValueColor;
            // A missing count is stored as 0. It is set before the empty check, so an empty
            // element still resets it.
            valueColor.Count = rdr.GetAttributeIntValue("count", null, 0);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "minPosition":
                        ReadValueColorPositionValue(rdr, valueColor.MinColorPosition);
                        break;
                    case "midPosition":
                        ReadValueColorPositionValue(rdr, valueColor.MiddleColorPosition);
                        break;
                    case "maxPosition":
                        ReadValueColorPositionValue(rdr, valueColor.MaxColorPosition);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

        }

        /// <summary>
        /// Each number or percent child sets the value type and the value. A missing val keeps the
        /// current Value. When several children are present, the last one read wins.
        /// </summary>
        private void ReadValueColorPositionValue(XmlTextReader rdr, SeriesValueColorPosition position)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "number")
                {
                    position.ValueType = SeriesColorValueType.Number;
                    position.Value = rdr.GetAttributeDoubleValue("val", null, position.Value);
                }
                else if (rdr.LocalName == "percent")
                {
                    position.ValueType = SeriesColorValueType.Percent;
                    position.Value = rdr.GetAttributeDoubleValue("val", null, position.Value);
                }
                // Each child is skipped after its attributes are taken, so the loop moves to the
                // next sibling.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Fills the series' layout properties from a sequence of optional children. Unknown
        /// children and extLst are skipped.
        /// </summary>
        private void ReadLayoutPr(XmlTextReader rdr, Series series)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            SeriesLayoutProperties layout = series.LayoutProperties;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "parentLabelLayout":
                        string val = rdr.GetAttribute("val");
                        // Reset to None first, so a missing or unknown val ends as None.
                        layout.LabelOptions = ParentLabelLayoutType.None;
                        if (val != null)
                        {
                            switch (val)
                            {
                                case "banner":
                                    layout.LabelOptions = ParentLabelLayoutType.Banner;
                                    break;
                                case "overlapping":
                                    layout.LabelOptions = ParentLabelLayoutType.Overlapping;
                                    break;
                                case "none":
                                    layout.LabelOptions = ParentLabelLayoutType.None;
                                    break;
                            }
                        }
                        rdr.Skip();
                        break;
                    case "visibility":
                        ReadSeriesLayoutVisibility(rdr, layout);
                        break;
                    case "aggregation":
                        // aggregation writes to the same LabelOptions property as
                        // parentLabelLayout, so whichever of the two comes last decides the
                        // result.
                        layout.LabelOptions = ParentLabelLayoutType.Aggregation;
                        rdr.Skip();
                        break;
                    case "binning":
                        ReadBinning(rdr, layout, series.NSeries.Chart);
                        break;
                    case "statistics":
                        NodeData quartileNode = rdr.GetAttributeNode("quartileMethod");
                        if (quartileNode != null)
                        {
                            // "inclusive" gives Inclusive and any other value gives Exclusive.
                            // When the attribute is absent, the calculation is left unchanged.
                            layout.QuartileCalculation = quartileNode.VauleEquals("inclusive") ? QuartileCalculationType.Inclusive : QuartileCalculationType.Exclusive;
                        }
                        rdr.Skip();
                        break;
                    case "subtotals":
                        layout.Subtotals = ReadSubtotals(rdr);
                        break;
                    case "regionLabelLayout":
                        layout.MapLabelLayout = ToRegionLabelLayout(rdr.GetAttribute("val"));
                        rdr.Skip();
                        break;
                    case "geography":
                        ReadGeography(layout, rdr);
                        break;
                    case "extLst":
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the map projection, region type and culture strings from the attributes. The
        /// child markup is kept as raw text.
        /// </summary>
        private void ReadGeography(SeriesLayoutProperties layout, XmlTextReader rdr)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "projectionType":
                            layout.MapChartProjectionType = ToProjectionType(rdr.Value0);
                            break;
                        case "viewedRegionType":
                            layout.MapChartRegionType = ToMapRegionType(rdr.Value0);
                            break;
                        case "cultureLanguage":
                            layout._MapCultureLanguage = rdr.GetStringValue();
                            break;
                        case "cultureRegion":
                            layout._MapCultureRegion = rdr.GetStringValue();
                            break;
                        case "attribution":
                            layout._MapAttribution = rdr.GetStringValue();
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            // ReadInnerXml consumes the whole element. The geography children are never parsed;
            // their markup is kept as a string in _geoCache.
            layout._geoCache = rdr.ReadInnerXml();
        }

        /// <summary>
        /// Unknown or null values map to Automatic.
        /// </summary>
        private static MapChartRegionType ToMapRegionType(string val)
        {
            switch (val)
            {
                case "dataOnly":
                    return MapChartRegionType.DataOnly;
                case "countryRegionList":
                    return MapChartRegionType.CountryRegionList;
                case "world":
                    return MapChartRegionType.World;
                default:
                    return MapChartRegionType.Automatic;
            }
        }

        /// <summary>
        /// Unknown or null values map to Automatic.
        /// </summary>
        private static MapChartProjectionType ToProjectionType(string val)
        {
            switch (val)
            {
                case "albers":
                    return MapChartProjectionType.Albers;
                case "miller":
                    return MapChartProjectionType.Miller;
                case "mercator":
                    return MapChartProjectionType.Mercator;
                default:
                    return MapChartProjectionType.Automatic;
            }
        }

        /// <summary>
        /// Null and unknown values both map to None.
        /// </summary>
        private static MapChartLabelLayout ToRegionLabelLayout(string val)
        {
            if (val == null)
            {
                return MapChartLabelLayout.None;
            }

            switch (val)
            {
                case "none":
                    return MapChartLabelLayout.None;
                case "showAll":
                    return MapChartLabelLayout.ShowAll;
                case "bestFitOnly":
                    return MapChartLabelLayout.BestFitOnly;
                default:
                    return MapChartLabelLayout.None;
            }
        }

        /// <summary>
        /// Collects the val of each idx child in document order. For example, idx 0 then idx 3
        /// gives [0, 3]. Duplicates are kept, and an idx without val adds 0.
        /// </summary>
        private int[] ReadSubtotals(XmlTextReader rdr)
        {
            // The result is never null. An empty element, or one without idx children, returns an
            // empty array.
            int[] refs = new int[0];
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return refs;
            }

            ArrayList list = new ArrayList();
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "idx":
                        int idx = rdr.GetAttributeIntValue("val", null, 0);
                        list.Add(idx);
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            if (list.Count > 0)
            {
                refs = new int[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    refs[i] = (int)list[i];
                }
            }
            return refs;
        }

        private void ReadBinning(XmlTextReader rdr, SeriesLayoutProperties layout, Chart chart)
        {
            // A new bins object is created and attached on every call, replacing any bins the
            // layout held before.
            AxisBins axisBins = new AxisBins(chart);
            layout.Bins = axisBins;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "intervalClosed":
                            // The value "l" sets IsIntervalLeftClosed to true. Any other value
                            // sets it to false.
                            layout.IsIntervalLeftClosed = rdr.ValueEquals("l");
                            break;
                        case "underflow":
                            // The presence of underflow enables it. "auto" keeps the bins' default
                            // value, and any other text is parsed as a number with 0 as the
                            // fallback. Overflow follows the same rule.
                            axisBins.IsUnderflowEnabled = true;
                            if (!rdr.ValueEquals("auto"))
                            {
                                axisBins.Underflow = rdr.GetDoubleValue(0);
                            }
                            break;
                        case "overflow":
                            axisBins.IsOverflowEnabled = true;
                            if (!rdr.ValueEquals("auto"))
                            {
                                axisBins.Overflow = rdr.GetDoubleValue(0);
                            }
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "binSize":
                        // binSize and binCount are read independently, so both can be set. A
                        // missing or null val leaves the current setting.
                        NodeData binSizeNode = rdr.GetAttributeNode("val");
                        if (binSizeNode != null && !binSizeNode.IsNullValue)
                            axisBins.Width = binSizeNode.GetDoubleValue(0);
                        rdr.Skip();
                        break;
                    case "binCount":
                        NodeData binCountNode = rdr.GetAttributeNode("val");
                        if (binCountNode != null && !binCountNode.IsNullValue)
                            axisBins.Count = binCountNode.GetIntValue(0);
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the box-and-whisker and waterfall visibility flags from attributes, then skips the
        /// element. An absent attribute leaves its flag unchanged.
        /// </summary>
        private void ReadSeriesLayoutVisibility(XmlTextReader rdr, SeriesLayoutProperties layout)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "connectorLines":
                            layout.ShowConnectorLines = rdr.GetBooleanValue(false);
                            break;
                        case "meanLine":
                            layout.ShowMeanLine = rdr.GetBooleanValue(false);
                            break;
                        case "meanMarker":
                            layout.ShowMeanMarker = rdr.GetBooleanValue(false);
                            break;
                        case "nonoutliers":
                            layout.ShowInnerPoints = rdr.GetBooleanValue(false);
                            break;
                        case "outliers":
                            layout.ShowOutlierPoints = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToNextAttribute();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Reads one axis element. The axis becomes the chart's category, value or secondary value
        /// axis only through a catScaling or valScaling child. An empty axis element returns before
        /// any axis is created.
        /// </summary>
        private void ReadAxis(XmlTextReader rdr)
        {
            bool spPrExist = false;
            int axisId = 0;
            bool axisHidden = false;

            // uint id="0" about axis
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "id":
                            // An unparsable id falls back to 1, while a missing id stays 0.
                            // ReadValScaling treats any id above 1 as the secondary value axis: id
                            // "2" gives the secondary axis, and "0" or "1" gives the primary one.
                            axisId = rdr.GetIntValue(1);
                            break;
                        case "hidden":
                            axisHidden = rdr.GetBooleanValue(false);
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            // Created as a category axis that is visible unless hidden is true. The scaling child
            // can change its type later.
            Axis axis = new Axis(AxisType.Category, !axisHidden, this._chart);
            // Tick marks start as None, so an axis without majorTickMarks or minorTickMarks
            // elements shows none.
            axis.MajorTickMark = TickMarkType.None;
            axis.MinorTickMark = TickMarkType.None;
            bool hasReadTickLabels = false;

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "catScaling":
                        this.ReadCatScaling(rdr, axis, axisId);
                        break;
                    case "valScaling":
                        this.ReadValScaling(rdr, axis, axisId);
                        break;
                    case "title":
                        ReadTitle(rdr, axis.Title, false);
                        break;
                    case "units":
                        ReadAxisUnits(rdr, axis);
                        break;
                    case "majorGridlines":
                        Line axisLine = axis.MajorGridLines;
                        // The presence of the element turns the gridlines on. Without a non-empty
                        // spPr inside, they take the theme's subtle line and are marked as
                        // automatically formatted.
                        bool exist = this.ReadSpPrParent(rdr, axis.MajorGridLinesShapeProperties);
                        if (!exist)
                        {
                            axisLine.CopyProperties(this._chart.ThemeData.SubtleLine);
                            axisLine.SetInternalFormattingType(ChartLineFormattingType.Automatic);
                        }
                        break;
                    case "minorGridlines":
                        axisLine = axis.MinorGridLines;
                        exist = this.ReadSpPrParent(rdr, axis.MinorGridLinesShapeProperties);
                        if (!exist)
                        {
                            axisLine.CopyProperties(this._chart.ThemeData.SubtleLine);
                            axisLine.SetInternalFormattingType(ChartLineFormattingType.Automatic);
                        }
                        break;
                    case "majorTickMarks":
                        String tick = ReadAttrValAndSkip(rdr, "type");
                        if (tick != null)
                        {
                            axis.MajorTickMark = OpenXMLUtil.TickMarkTypeFromString(tick);
                        }
                        break;
                    case "minorTickMarks":
                        tick = ReadAttrValAndSkip(rdr, "type");
                        if (tick != null)
                        {
                            axis.MinorTickMark = OpenXMLUtil.TickMarkTypeFromString(tick);
                        }
                        break;
                    case "numFmt":
                        this.ReadNumberFormat(rdr);
                        axis.TickLabels.NumberFormat = this.formatCode;
                        if (this.sourceNumberLinked != null)
                        {
                            axis.TickLabels.NumberFormatLinked = OpenXMLUtil.GetBooleanValue(this.sourceNumberLinked);
                        }
                        break;
                    case "spPr":
                        this.ReadSpPr(rdr, axis.ShapeProperties);
                        spPrExist = true;
                        break;

                    case "txPr":
                        DataTx txPr = ImpChart.ReadTxPr(rdr, _chart);
                        txPr.SetDataToTickLabels(axis.TickLabels, _chart, _worksheets);
                        break;
                    case "tickLabels":
                        // Tick labels are visible only when a tickLabels element appears. Its
                        // content is skipped.
                        hasReadTickLabels = true; // specially deal axis visibility
                        axis.TickLabels.IsVisible = true;
                        rdr.Skip();
                        break;
                    case "extLst":
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            // An axis without tickLabels hides its labels, even if txPr or numFmt set their
            // format.
            if (!hasReadTickLabels)
            {
                axis.TickLabels.IsVisible = false;
            }
            // Without its own spPr, the axis line takes the theme's subtle line.
            if (!spPrExist)
            {
                axis.AxisLine.CopyProperties(this._chart.ThemeData.SubtleLine);
            }
        }

        /// <summary>
        /// Both fields are overwritten on every call, with null for an absent attribute, so values
        /// from an earlier numFmt never carry over.
        /// </summary>
        private void ReadNumberFormat(XmlTextReader rdr)
        {
            this.formatCode = rdr.GetAttribute("formatCode");
            this.sourceNumberLinked = rdr.GetAttribute("sourceLinked");
            rdr.Skip();
        }

        /// <summary>
        /// Returns the attribute, or null when absent, and moves past the whole element, children
        /// included.
        /// </summary>
        private static string ReadAttrValAndSkip(XmlTextReader rdr, string n)
        {
            string val = rdr.GetAttribute(n);
            rdr.Skip();
            return val;
        }

        /// <summary>
        /// Returns true only when a non-empty spPr child was read. An empty spPr is skipped and
        /// counts as absent, so the caller falls back to the theme line.
        /// </summary>
        private bool ReadSpPrParent(XmlTextReader rdr, ShapePropertyCollection sp)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return false;
            }

            bool read = false;
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "spPr" && !rdr.IsEmptyElement)
                {
                    this.ReadSpPr(rdr, sp);
                    read = true;
                }
                else
                {
                    rdr.Skip();
                }
            }
            return read;
        }
        /// <summary>
        /// Sets the display unit from the unit attribute. The unit label is hidden unless a
        /// unitsLabel child appears. For a pareto-line chart with a percentage unit and no tick
        /// labels yet, the tick-label format becomes "0%". That check runs both before and after
        /// the children are read.
        /// </summary>
        private void ReadAxisUnits(XmlTextReader rdr, Axis axis)
        {
            string unit = rdr.GetAttribute("unit");
            axis.DisplayUnit = OpenXMLUtil.DisplayUnitTypeFromString(unit);
            axis.SetInternalIsDisplayUnitLabelShown(false);
            if (axis.Chart.Type == ChartType.ParetoLine && axis.DisplayUnit == DisplayUnitType.Percentage && axis.GetInternalTickLabels() == null)
            {
                axis.TickLabels.NumberFormat = "0%";
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            // child node
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "unitsLabel":
                        // The label is switched on before its text is read, and only because the
                        // child is present.
                        axis.SetInternalIsDisplayUnitLabelShown(true);
                        this.ReadDisplayUnitLabel(rdr, axis.DisplayUnitLabel);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
            // The same check runs again after the children have been read.
            if (axis.Chart.Type == ChartType.ParetoLine && axis.DisplayUnit == DisplayUnitType.Percentage && axis.GetInternalTickLabels() == null)
            {
                axis.TickLabels.NumberFormat = "0%";
            }
        }

        /// <summary>
        /// Applies the label's text, shape and font. When tx is present, its text is applied and
        /// txPr is ignored. Without tx, the txPr font is applied.
        /// </summary>
        private void ReadDisplayUnitLabel(XmlTextReader rdr, DisplayUnitLabel displayUnitLabel)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            // Shares the tx fields with ReadTitle and ReadLegend, so they are cleared first.
            this.tx = this.txPr = null;

            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "tx":
                        tx = ImpChart.ReadTx(rdr, this._chart, _impData);
                        break;
                    case "spPr":
                        this.ReadSpPr(rdr, displayUnitLabel.ShapeProperties);
                        break;
                    case "txPr":
                        txPr = ImpChart.ReadTxPr(rdr, _chart);
                        break;
                    case "extLst":
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            if (tx != null)
            {
                tx.SetDataToDisplayUnitLabel(displayUnitLabel, _worksheets);
            }
            else if (txPr != null)
            {
                if (txPr.FontInfo != null)
                {
                    if (displayUnitLabel.GetDisplayFont() != null)
                    {
                        // The theme placeholders "+mj-lt" and "+mn-lt" are replaced by the chart
                        // area's font name before the font is copied to the label's font.
                        if (txPr.FontInfo.Name != null && (txPr.FontInfo.Name == "+mj-lt" || txPr.FontInfo.Name == "+mn-lt"))
                        {
                            txPr.FontInfo.Name = _chart.ChartArea.Font.Name;
                        }
                        txPr.FontInfo.SetTxFont(displayUnitLabel.Font);
                    }
                    else
                    {
                        // A label without a display font gets the chart's inherited font info,
                        // registered as a new font, and stores its index.
                        txPr.InheritChartFontInfo(this._chart, false);
                        displayUnitLabel.FontIndex = OpenXMLUtil.AddFont(txPr.FontInfo, _worksheets);
                    }
                    Font font = displayUnitLabel.Font;
                }
            }
        }

        /// <summary>
        /// Makes the axis the chart's category axis and sets the gap width of the first series'
        /// group. The gap-width default depends on the chart type, and the element's children are
        /// skipped.
        /// </summary>
        private void ReadCatScaling(XmlTextReader rdr, Axis axis, int id)
        {
            this._chart.m_categoryAxis = axis;
            axis.Type = AxisType.Category;

            // default value
            double gapWidth = 1;
            // Default gap width as a fraction: 0.33 for funnel, 0.5 for histogram, pareto and
            // waterfall, and 1 otherwise.
            switch (_chart.Type)
            {
                case ChartType.Funnel:
                    gapWidth = 0.33;
                    break;
                case ChartType.Histogram:
                case ChartType.ParetoLine:
                case ChartType.Waterfall:
                    gapWidth = 0.5;
                    break;
            }
            gapWidth = rdr.GetAttributeDoubleValue("gapWidth", null, gapWidth);
            // Converts the fraction to a rounded percentage. For example, 0.33 gives 33.5, which
            // becomes 33, and 0.5 gives 50.5, which becomes 50.
            int gapWidthInt = (short)(gapWidth * 100 + 0.5);
            // Capped at 500. For example, a gapWidth of 6 gives 600, which is stored as 500.
            if (gapWidthInt > 500)
            {
                _chart.NSeries[0].ChartGroup.m_GapWidth = 500;
            }
            else
            {
                _chart.NSeries[0].ChartGroup.m_GapWidth = (short)gapWidthInt;
            }
            rdr.Skip();
        }

        private void ReadValScaling(XmlTextReader rdr, Axis axis, int id)
        {
            // An id above 1 makes this the secondary value axis, which is also made visible. Ids 0
            // and 1 make it the primary value axis.
            if (id > 1)
            {
                this._chart.m_SecondValueAxis = axis;
                this._chart.m_SecondValueAxis.IsVisible = true;

            }
            else
            {
                this._chart.m_valueAxis = axis;
            }
            axis.Type = AxisType.Value;

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "max":
                            // An "auto" value leaves the axis property unchanged, which keeps
                            // automatic scaling. A number replaces it.
                            ParseDoubleOrAutomatic(rdr.NodeValue);
                            if (!this.IsAuto)
                            {
                                axis.MaxValue = this.doubleValue;
                            }
                            break;
                        case "min":
                            ParseDoubleOrAutomatic(rdr.NodeValue);
                            if (!this.IsAuto)
                            {
                                axis.MinValue = this.doubleValue;
                            }
                            break;
                        case "majorUnit":
                            ParseDoubleOrAutomatic(rdr.NodeValue);
                            if (!this.IsAuto)
                            {
                                axis.MajorUnit = this.doubleValue;
                            }
                            break;
                        case "minorUnit":
                            ParseDoubleOrAutomatic(rdr.NodeValue);
                            if (!this.IsAuto)
                            {
                                axis.MinorUnit = this.doubleValue;
                            }
                            break;
                        
                        default:
                            break;
                    }
                }
            }
            rdr.Skip();
        }

        /// <summary>
        /// Sets IsAuto for "auto". Otherwise it parses the value into doubleValue with 0 as the
        /// fallback. doubleValue keeps its previous number in the "auto" case, so callers check
        /// IsAuto first.
        /// </summary>
        private void ParseDoubleOrAutomatic(NodeData nodeData)
        {
            this.IsAuto = false;
            if (nodeData.VauleEquals("auto"))
            {
                this.IsAuto = true;
            }
            else
            {
                this.doubleValue = nodeData.GetDoubleValue(0);
            }
        }

        /// <summary>
        /// Reads the legend's position, overlay, text properties and shape. The pos and align rules
        /// are the same as for titles. Only txPr and spPr children are used.
        /// </summary>
        private void ReadLegend(XmlTextReader rdr)
        {
            Legend legend = _chart.Legend;

            this.tx = this.txPr = null;

            String pos = null;
            String align = null;

            // read attribute
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)						// all asserted
                    {
                        case "overlay":
                            legend.IsOverLay = rdr.GetBooleanValue(false);
                            break;
                        case "pos":
                            pos = rdr.Value0;
                            break;
                        case "align":
                            align = rdr.Value0;
                            break;
                        default:
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            if (align != null)
            {
                legend.PosAlignType = EnumHelper.ToPosAlignType(align);
            }

            if (pos != null)
            {
                LegendPositionType type = LegendPositionType.Right;

                switch (pos)
                {
                    case "l":
                        type = LegendPositionType.Left;
                        break;
                    case "t":
                        type = LegendPositionType.Top;
                        break;
                    case "r":
                        type = LegendPositionType.Right;
                        // The alignment is applied before this check, so "r" with Min alignment
                        // becomes Corner whatever order the attributes appear in.
                        if (legend.PosAlignType == PosAlignType.Min)
                        {
                            type = LegendPositionType.Corner;
                        }
                        break;
                    case "b":
                        type = LegendPositionType.Bottom;
                        break;
                    default:
                        break;
                }

                legend.Position = type;
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)	// all asserted
                {
                    case "txPr":
                        txPr = ImpChart.ReadTxPr(rdr, this._chart);
                        // A txPr without font info leaves the legend font unchanged.
                        if (txPr.FontInfo != null)
                        {
                            txPr.InheritChartFontInfo(this._chart, false);
                            // The font info is first completed from the chart's font info. A fixed
                            // default name is used only when it still has no name. The result is
                            // registered and its index stored on the legend.
                            if (txPr.FontInfo.Name == null) txPr.FontInfo.Name = "Calibri";
                            legend.FontIndex = OpenXMLUtil.AddFont(txPr.FontInfo, this._worksheets);
                        }
                        break;
                    case "spPr":
                        this.ReadSpPr(rdr, legend.ShapeProperties);
                        break;
                    case "extLst":

                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// A non-empty element replaces the chart's format-override list with a new one filled from
        /// its fmtOvr children. An empty element keeps the existing list.
        /// </summary>
        private void ReadFmtOvrs(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            // The new list must exist before the children are read, because ReadFmtOvr adds to it.
            _chart.FmtOvrs = new FmtOvrList();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)						// all asserted
                {
                    case "fmtOvr":
                        ReadFmtOvr(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one override with its idx, or the default id when idx is absent, before reading its
        /// children. Only a solid fill colour inside spPr is kept.
        /// </summary>
        private void ReadFmtOvr(XmlTextReader rdr)
        {
            ChartFmtOvr fmtOvr = new ChartFmtOvr();
            fmtOvr.Id = rdr.GetAttributeIntValue("idx", null, fmtOvr.Id);

            _chart.FmtOvrs.Add(fmtOvr);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "spPr":

                        // Steps into the children of spPr and reads them directly, without calling
                        // ReadSpPr.
                        rdr.Read();
                        while (PalXmlUtil.MoveToNextElement(rdr))
                        {
                            switch (rdr.LocalName)
                            {
                                case "solidFill":
                                    fmtOvr.Color = ImpColor.ReadColor(rdr);
                                    break;
                                default:
                                    rdr.Skip();
                                    break;
                            }
                        }
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Positions the reader on the first content node, so Read can test the root element.
        /// </summary>
        private void DoPrepare(XmlTextReader tr)
        {
            tr.MoveToContent();
        }
    }
}
