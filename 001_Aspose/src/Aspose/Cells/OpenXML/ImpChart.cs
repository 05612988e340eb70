/*
 * Reads one chart part (the DrawingML XML rooted at chartSpace) into an existing Chart object. It
 * moves a forward-only XmlTextReader through the XML and hands each element, by its local name, to
 * a matching reader method. Read is the entry point for the whole part: it checks the root, reads
 * chart, style, pivot source and extension lists, and finishes with DoAfterRead.
 * ReadChartSpPrAndTxPr is a separate pass over the same root that takes only the chart-area shape
 * and text properties and the language. Inside the plot area, each chart-type element creates a
 * ChartGroup, records its axis ids in _groupAxIdMap and adds one DataImpAxis per axis element to
 * _axisDataList; CollectAxises then pairs the crossing axes and ties each group to a primary or
 * secondary pair. Most reader methods enter on their start element and leave the reader past its
 * end element, usually through Skip or ReadAttrValAndSkip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Each instance is tied at construction to one chart and its import context. The collections
    /// declared after the constructor-set fields fill up while reading, and nothing in this class
    /// ever clears them, so their contents reflect every read call made on the instance.
    /// </summary>
    internal class ImpChart
    {
        /// <summary>
        /// Worksheet-level import data; this class only passes it on to ImpDrawingSpPr whenever
        /// ReadSpPr parses an spPr element.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly Aspose.Cells.OpenXML.DataImpWorksheet _impWorksheetData;
        /// <summary>
        /// Workbook-level import data; it supplies the Workbook used in the constructor and the
        /// shared formula parser that ParseChartData starts on first use and ReadChart resets for
        /// this chart.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly Aspose.Cells.OpenXML.DataImpWhole _impData;
        /// <summary>
        /// The workbook's worksheet collection, taken once in the constructor. Fonts read from txPr
        /// are registered here through OpenXMLUtil.AddFont, and the DataTx helpers receive it when
        /// they apply text settings to titles, labels and tick labels.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly Aspose.Cells.WorksheetCollection _worksheets;
        /// <summary>
        /// The chart being filled. Every reader method writes straight into it or into objects it
        /// owns, such as series, groups, axes, legend and titles.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly Aspose.Cells.Charts.Chart _chart;
        /// <summary>
        /// The relationship map of the chart part, passed unchanged to ImpDrawingSpPr for every
        /// spPr read so that part can use it.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly System.Collections.Hashtable _chartRelMap;
        /// <summary>
        /// Relationship id from the r:id attribute of the userShapes element. Read resets it to
        /// null at the start and returns it at the end, so a chart without userShapes yields null.
        /// </summary>
        internal string userShapesRid;

        /// <summary>
        /// Maps each ChartGroup created by a chart-type reader to its axis ids joined by single
        /// spaces, for example "500 501". CollectAxises splits the string and uses the first two
        /// ids to decide whether the group plots on the secondary axes. Of-pie and pie groups are
        /// never added, so CollectAxises leaves them alone.
        /// </summary>
        readonly System.Collections.Hashtable _groupAxIdMap = new System.Collections.Hashtable();
        /// <summary>
        /// One DataImpAxis per catAx, valAx, dateAx or serAx element, in document order. It is
        /// filled by ReadAx and searched by id through GetAxDataById and GetCrossAxisData;
        /// CollectAxises pairs only the first four entries.
        /// </summary>
        readonly System.Collections.ArrayList _axisDataList = new System.Collections.ArrayList();
        /// <summary>
        /// Non-filtered series in the order ReadSer finished them. DoAfterRead uses a legend
        /// entry's file index as a position in this list and swaps it for that series' Index.
        /// </summary>
        readonly System.Collections.ArrayList _seriesReadOrderList = new System.Collections.ArrayList();
        /// <summary>
        /// Set when view3D carries a rotY value. ReadChart checks it after the whole chart element
        /// is read, because the chart type that decides whether it matters is only known once the
        /// plot area has been parsed.
        /// </summary>
        private bool _isView3dRotYSet = false;

        readonly System.Collections.ArrayList LinkedData = new System.Collections.ArrayList();

        /// <summary>
        /// Stores the import context; the worksheet collection is taken from the workbook at this
        /// point rather than looked up per call.
        /// </summary>
        internal ImpChart(Aspose.Cells.OpenXML.DataImpWhole impData, Aspose.Cells.OpenXML.DataImpWorksheet impWorksheetData, Aspose.Cells.Charts.Chart chart, System.Collections.Hashtable chartRelMap)
        {
            this._impData = impData;
            this._impWorksheetData = impWorksheetData;

            this._chart = chart;
            this._worksheets = this._impData.Workbook.Worksheets;
            this._chartRelMap = chartRelMap;
        }


        /// <summary>
        /// Runs once after the whole chartSpace has been read, because it needs every series and
        /// legend entry in place. First it turns legend entry indexes, which point into the order
        /// series were read, into series Index values. For example, an entry with index 1 whose
        /// second-read series has Index 3 becomes 3. Then it numbers every trendline across all
        /// series in sequence. Series 0 with two trendlines and series 1 with one give file indexes
        /// 0, 1, 2, and CountOfTrendLines becomes 3.
        /// </summary>
        private void DoAfterRead()
        {
            //read trendline index
            int seriesTrendlinesCount = 0;
            int serLength = _chart.NSeries.Count;

            // GetInternalLegendEntries is used so a chart with no internal legend entry collection
            // (null here) simply gets no remapping.
            Aspose.Cells.Charts.LegendEntryCollection lgEntries = _chart.Legend.GetInternalLegendEntries();
            if (lgEntries!=null)
            {
                foreach (Aspose.Cells.Charts.LegendEntry lgEntry in lgEntries)
			    {
			        // Indexes outside 0 to NSeries.Count minus 1 are left unchanged, so an entry
			        // that refers to no read series keeps its file value.
			        if (lgEntry.Index >= 0 && lgEntry.Index < serLength)
			        {
			            Series ser = (Series) _seriesReadOrderList[lgEntry.Index];
			            lgEntry.Index = ser.Index;
			        }
			    }   
            }
            

            for (int i = 0; i < serLength; i++)
            {
                Aspose.Cells.Charts.Series ser = _chart.NSeries[i];
                // A series whose internal trendline collection is null adds nothing to the running
                // count.
                if (ser.GetInternalTrendlines() != null) {
                    for (int j = 0; j < ser.TrendLines.Count; j++)
                    {
                        // The counter carries on across series, so the numbering is global for the
                        // chart rather than per series.
                        ser.TrendLines[j].FileRelativeIndex = seriesTrendlinesCount++;
                    }
                }
            }
            // The total count is recorded so the chart knows how many file-indexed trendlines were
            // assigned.
            _chart.CountOfTrendLines = seriesTrendlinesCount;
        }

        /// <exception cref="System.Exception"/>
        internal void ReadChartSpPrAndTxPr(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // A lighter pass over the same chartSpace root: only the top-level spPr, txPr and lang
            // children are read, and everything else, including chart, is skipped whole. DoPrepare
            // throws a CellsException when the root is not chartSpace. The Lang value set here is
            // what ReadChart later checks for the ShowDLblsOverMax rule, because Read itself skips
            // lang.
            this.DoPrepare(rdr);
            // An empty chartSpace has no children to read; returning here keeps Read from moving
            // past the end of the document.
            if (rdr.IsEmptyElement)
            {
                return;
            }
            // Moves from the root start tag to its first child; MoveToNextElement then steps
            // through the siblings until the root's end.
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "spPr":
                        {
                            // The chart-area fill and line come from this spPr; continue and break
                            // behave the same in this switch.
                            this.ReadSpPr(rdr, this._chart.ChartArea.ShapeProperties);
                            continue;
                        }

                    case "txPr":
                        {
                            // txPr here sets the chart's default text font. Nothing happens when
                            // the text properties carry no defRPr font (FontInfo is null).
                            Aspose.Cells.OpenXML.DataTx txdata = ReadTxPr(rdr, this._chart);
                            if (txdata.FontInfo != null)
                            {
                                // The theme's font name for the workbook's region setting is used
                                // as the starting face name; if the theme gives none, the new font
                                // keeps its own default name.
                                String themeName = this._chart.ThemeData._themeFont.GetFontNameByCountryCode(this._chart.Sheets.Workbook.Settings.Region, false);
                                // When the file gave explicit typefaces (latin, ea, cs or sym), a
                                // TextOptions object is built so those typefaces can be kept;
                                // otherwise a plain Font is enough.
                                Font fEarly = (txdata.FontInfo._typefaces == null)
                                                  ? new Font(this._chart.Sheets, (object)null, false)
                                                  : new Aspose.Cells.Drawing.Texts.TextOptions(this._chart.Sheets, null);

                                if (themeName != null)
                                    fEarly.fontName = themeName;
                                // A 10-point size is set before the file data is applied, so
                                // SetDataToCellsFont overrides it only when the file gave sz.
                                fEarly.SetInnerDoubleSize(10);
                                txdata.FontInfo.SetDataToCellsFont(fEarly);
                                // The font is registered in the workbook's font list, and the
                                // chart area keeps only its index.
                                this._chart.ChartArea.FontIndex = Aspose.Cells.OpenXML.OpenXMLUtil.AddFont(fEarly, this._chart.Sheets);
                                // The parsed font info is also kept as read, alongside the
                                // registered font.
                                this._chart.OpenXMLKeepData.ChartFontInfo = txdata.FontInfo;
                            }
                            continue;
                        }

                    case "lang":
                        {
                            // The lang val is stored as given; ReadChart later tests it for null
                            // only.
                            this._chart.Lang =  Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            continue;
                        }

                    default:
                        {
                            rdr.Skip();
                            continue;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        internal string Read(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Resets per-read state: no userShapes id yet, the chart is marked as coming from the
            // 2007-format XML, and the pivot options start as non-x14. ReadPivotOptions sets IsX14
            // back to true only if a pivotOptions extension is found.
            this.userShapesRid = null;
            this._chart.OriginalFileType = Aspose.Cells.Charts.FileType.File2007;
            this._chart.PivotOptions.IsX14 = false;

            // Validates that the root is chartSpace, then walks its children. Unknown children are
            // skipped whole, so the reader always ends after the root.
            this.DoPrepare(rdr);
            if (rdr.IsEmptyElement)
            {
                return null;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "chart":
                        {
                            // The chart element holds the title, plot area, 3D view, walls, legend
                            // and display options; see ReadChart.
                            this.ReadChart(rdr);
                            break;
                        }

                    case "roundedCorners":
                        {
                            // Only the value "1" changes anything, and it sets
                            // IsRectangularCornered to false. A missing val or any other value
                            // leaves the chart's current setting.
                            String tmp = ReadAttrValAndSkip(rdr);
                            if (tmp != null)
                            {
                                if (tmp == "1")
                                {
                                    this._chart.IsRectangularCornered = false;
                                }
                            }
                            break;
                        }

                    case "userShapes":
                        {
                            // The id attribute is looked up in the relationships namespace, so an
                            // unprefixed id attribute does not match.
                            this.userShapesRid = rdr.GetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                            rdr.Skip();
                            break;
                        }

                        case "style":
                            {
                                // Only style numbers 1 to 48 are applied. For example "2" calls
                                // SetStyeIdx(2), while "0" or "60" are ignored and leave
                                // InnerStyleIdx unchanged.
                                String tmp = ReadAttrValAndSkip(rdr);
                                if (tmp != null)
                                {
                                    int style = OpenXMLUtil.ParseInt(tmp);
                                    if (style >= 1 && style <= 48) { this.SetStyeIdx(style); }
                                }
                            }
                            break;
                        

                    case "pivotSource":
                        {
                            this.ReadPivotSource(rdr);
                            break;
                        }

                    case "AlternateContent":
                        {
                            // mc:AlternateContent at this level is kept as raw XML and checked for
                            // a fallback style; see ReadChartAlternateContent.
                            this.ReadChartAlternateContent(rdr);
                        }
                        break;

                    case "extLst":
                        {
                            // The chartSpace extLst handles pivot options and filtered series;
                            // other extensions are kept as raw XML.
                            this.ReadChartExtLst(rdr);
                            break;
                        }
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }

            // DoAfterRead must come after the loop because the legend remapping needs every series
            // already in _seriesReadOrderList.
            this.DoAfterRead();
            return this.userShapesRid;
        }
        private void ReadChartAlternateContent(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // The whole AlternateContent block is first stored as raw XML. ReadOuterXml also moves
            // the main reader past the block, so the rest of this method works on a second reader
            // over the stored string.
            _chart.OpenXMLKeepData.MC_AlternateContent = rdr.ReadOuterXml();

            // A separate reader is created over the stored copy so it can be inspected without
            // disturbing the main reader's position.
            var xmlRdr = PalXmlStreamUtil.CreateXmlReader(_chart.OpenXMLKeepData.MC_AlternateContent, false);

            xmlRdr.Read();
            xmlRdr.MoveToContent();

            // The steps below expect exactly AlternateContent, then Choice holding one style
            // element, then Fallback holding a style element. Only local names are compared, so
            // namespace prefixes do not matter. Any other layout fails one of the tests, and the
            // raw XML stays stored.
            if (xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.LocalName == "AlternateContent")
            {
                xmlRdr.Read();
                xmlRdr.MoveToContent();

                if (xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.LocalName == "Choice")
                {
                    xmlRdr.Read();
                    xmlRdr.MoveToContent();

                    if (xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.LocalName == "style")
                    {
                        // The style inside Choice is skipped without being applied; only the
                        // Fallback style is used. Skip on the empty style lands on Choice's end
                        // tag, and the next Read steps to the Fallback start tag.
                        xmlRdr.Skip();
                        xmlRdr.Read();
                        xmlRdr.MoveToContent();
                        if (xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.LocalName == "Fallback")
                        {
                            xmlRdr.Read();
                            xmlRdr.MoveToContent();

                            if (xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.LocalName == "style")
                            {
                                String tmp = ReadAttrValAndSkip(xmlRdr);
                                if (tmp != null)
                                {
                                    int style = OpenXMLUtil.ParseInt(tmp);
                                    // A fallback style from 1 to 48 is applied, and the stored raw
                                    // block is dropped because its content has now been taken into
                                    // InnerStyleIdx. Out-of-range values leave the raw block in
                                    // place.
                                    if (style >= 1 && style <= 48) 
                                    { 
                                        this.SetStyeIdx(style); 
                                        _chart.OpenXMLKeepData.MC_AlternateContent = null;
                                    }
                                }

                            }

                        }

                    }
                }
            }
            // Closes only the helper reader; the main reader is already past the AlternateContent
            // element.
            xmlRdr.Close();

        }

        /// <summary>
        /// Stores the style number and, for the dark styles 41 to 48, sets the defaults those
        /// styles imply. The chart-area font becomes white unless its color was already modified.
        /// An automatic chart-area fill becomes a custom black fill. Other style numbers only set
        /// InnerStyleIdx.
        /// </summary>
        private void SetStyeIdx(int innerStyleIdx)
        {
            this._chart.InnerStyleIdx = (innerStyleIdx);
            switch (innerStyleIdx)
            {
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 48:
                    {
                        if (!this._chart.ChartArea.Font.IsModified(StyleModifyFlag.FontColor))
                        {
                            this._chart.ChartArea.Font.Color = System.Drawing.Color.White;
                        }
                        // The backing field area is tested before the Area property is used, so a
                        // chart area with no area object is left alone.
                        if ((this._chart.ChartArea.area != null) && (this._chart.ChartArea.area.Formatting == Aspose.Cells.Charts.FormattingType.Automatic))
                        {
                            this._chart.ChartArea.Area.Formatting = Aspose.Cells.Charts.FormattingType.Custom;
                            this._chart.ChartArea.Area.ForegroundColor = System.Drawing.Color.Black;
                        }
                    }
                    break;
            }

        }

        /// <exception cref="System.Exception"/>
        private void ReadPivotSource(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads the pivot table name behind a pivot chart. An empty element is skipped, and
            // PivotSource keeps its previous value.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "name":
                        {
                            // The name may carry a leading bracketed book reference, which is
                            // removed. For example "[Book1.xlsx]Sheet1!PivotTable1" becomes
                            // "Sheet1!PivotTable1". A name that is only "[x]" becomes null and is
                            // not stored, and a name that starts with '[' but has no ']' is kept
                            // whole.
                            String name = rdr.ReadStringElement();
                            if (name != null && name.Length > 0)
                            {
                                // Trim runs before the bracket test, so leading spaces do not hide
                                // a '['.
                                name = name.Trim();
                                if (name[0] == '[')
                                {
                                    int pivotSheetIdx = name.IndexOf(']');
                                    if (pivotSheetIdx != -1)
                                    {
                                        if (name.Length > pivotSheetIdx + 1)
                                            name = name.Substring(pivotSheetIdx + 1);
                                        else
                                            name = null;
                                    }
                                }
                                if (name != null && name.Length > 0)
                                {
                                    this._chart.PivotSource = name;
                                }
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadChartExtLst(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Walks the chartSpace or chart-type extLst and passes each ext child to ReadChartExt;
            // non-ext children are skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "ext")
                {
                    ReadChartExt(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadChartExt(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // An ext is parsed here only for two uri values, and the second of them only when
            // GetAttribute0 returns the 2012 drawing chart namespace for the xmlns:c15 attribute.
            // Any other ext is stored as raw XML in the chart's ExtLst and consumed by
            // ReadOuterXml, which is why those branches return at once.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            var uri=rdr.GetAttribute("uri", null);
            var xmlns_c15 = rdr.GetAttribute0("xmlns:c15");
            switch (uri)
            {                
                case "{781A3756-C4B2-4CAC-9D66-4F8BD8637D16}":
                    break;
                case "{02D57815-91ED-43cb-92C2-25804820EDAC}":
                    if (xmlns_c15 == "http://schemas.microsoft.com/office/drawing/2012/chart")
                        break;
                    else
                    {
                        this._chart.OpenXMLKeepData.ExtLst.Add(rdr.ReadOuterXml());
                        return;
                    }
                default:
                    this._chart.OpenXMLKeepData.ExtLst.Add(rdr.ReadOuterXml());
                    return;


            }
          
            // For the accepted extensions the children are read: pivotOptions, and the filtered
            // series containers for each chart family.
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "pivotOptions")
                {
                    ReadPivotOptions(rdr);
                }
                else
                {
                    var ln = rdr.LocalName;
                    if (ln == "filteredBarSeries" || ln == "filteredLineSeries" || ln == "filteredPieSeries"  || ln == "filteredAreaSeries" || ln == "filteredScatterSeries" || ln == "filteredRadarSeries"
                        || ln == "filteredBubbleSeries" || ln == "filteredSurfaceSeries")
                    {
                        // Filtered series go to the last chart group read so far: the loop keeps
                        // overwriting chartGroup_1, so it ends on the final group. With no groups
                        // yet, null is passed as the group.
                        Aspose.Cells.Charts.ChartGroup chartGroup_1 = null;
                        foreach (Aspose.Cells.Charts.ChartGroup grp in this._chart.chartGroups)
                        {
                            chartGroup_1 = grp;
                        }
                        ReadFilterSer(rdr, chartGroup_1);
                    }
                    else
                        rdr.Skip();
                }

            }

        }

        /// <exception cref="System.Exception"/>
        private void ReadPivotOptions(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads pivot chart field button settings. Reaching this marks the options as x14 and
            // calls DoBeforeReading before any value is set.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            this._chart.PivotOptions.IsX14 = true;
            this._chart.PivotOptions.DoBeforeReading();

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "dropZoneFilter":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Every drop-zone flag is true unless val is exactly "0"; a missing
                            // val (null) also gives true. For example val="0" hides the filter
                            // button, and val="1" or no val shows it.
                            this._chart.PivotOptions.DropZoneFilter = ((val == "0") ? false : true);
                            break;
                        }

                    case "dropZoneCategories":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            this._chart.PivotOptions.DropZoneCategories = !(val == "0");
                            break;
                        }

                    case "dropZoneData":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            this._chart.PivotOptions.DropZoneData = !(val == "0");
                            break;
                        }

                    case "dropZoneSeries":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            this._chart.PivotOptions.DropZoneSeries = !(val == "0");
                            break;
                        }

                    case "dropZonesVisible":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            this._chart.PivotOptions.DropZonesVisible = !(val == "0");
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        internal void ReadChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads the chart element, the main content of the part. An empty chart element is
            // rejected with an InvalidData CellsException. PlotVisibleCellsOnly and
            // _DisplayNAasBlank are cleared first, so they stay false unless their elements set
            // them.
            if (rdr.IsEmptyElement)
            {
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Invalid chart element");
            }
            this._chart.PlotVisibleCellsOnly = false;
            _chart._DisplayNAasBlank = false;
            // When the workbook's formula parser already exists, it is pointed at the chart's
            // worksheet and reset for chart formulas, so series references are parsed against this
            // chart. When it does not exist yet, ParseChartData creates and resets it on first
            // use.
            if (this._impData.formulaParser != null)
            {
                this._impData.formulaParser.ResetSheet(this._chart.Worksheet);
                this._impData.formulaParser.ResetForChart();
            }
            // Tracks whether a legend element appeared; without one the legend is hidden after the
            // loop.
            bool legendNotRead = true;
            rdr.Read();

            bool titleRead = false;

            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "title":
                        {
                            // Any title element, even an empty one, counts as present, so the
                            // title is not marked deleted after the loop.
                            titleRead = true;
                            if (!rdr.IsEmptyElement)
                            {
                                this.ReadTitle(rdr, this._chart.Title, true);
                            }
                            else
                            {
                                rdr.Skip();
                            }
                            break;
                        }
                    case "autoTitleDeleted":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A missing val leaves IsDeleted unchanged; otherwise the boolean is
                            // parsed with false as its fallback.
                            if (val != null) this._chart.Title.IsDeleted = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val, false);
                            break;
                        }
                    case "plotArea":
                        {
                            // Chart groups, axes, the plot-area layout and the data table are read
                            // here, so by the end of this call _groupAxIdMap and _axisDataList are
                            // complete and already resolved.
                            this.ReadPlotArea(rdr);
                            break;
                        }
                    case "view3D":
                        {
                            // view3D comes before plotArea in the chart schema, so rotation and
                            // elevation are set before the pie readers copy RotationAngle into
                            // series.
                            this.ReadView3D(rdr);
                            break;
                        }
                    case "floor":
                        {
                            // Floor and walls only take their spPr; other children of these
                            // elements are skipped.
                            ReadSpPrParent(rdr, _chart.InnerFloor.ShapeProperties);
                            break;
                        }
                    case "backWall":
                        {
                            ReadSpPrParent(rdr, _chart.InnerBackWall.ShapeProperties);
                            break;
                        }
                    case "sideWall":
                        {
                            ReadSpPrParent(rdr, _chart.InnerSideWall.ShapeProperties);
                            break;
                        }
                    case "legend":
                        {
                            legendNotRead = false;
                            this.ReadLegend(rdr);
                            break;
                        }
                    case "plotVisOnly":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // When plotVisOnly has no val, GetBooleanValue falls back to true,
                            // which is the opposite of the reset done at the top of this method.
                            this._chart.PlotVisibleCellsOnly = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val, true);
                            break;
                        }
                    case "dispBlanksAs":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // The text of dispBlanksAs is mapped to a plot-empty-cells type; a
                            // missing val keeps the current setting.
                            if (val != null) this._chart.PlotEmptyCellsType = Aspose.Cells.OpenXML.OpenXMLUtil.PlotEmptyCellsTypeFromString(val);
                            break;
                        }
                    case "showDLblsOverMax":
                        {
                            String tmp = ReadAttrValAndSkip(rdr);
                            if ((tmp != null)) { this._chart.ShowDLblsOverMax = OpenXMLUtil.GetBooleanValue(tmp); }
                            break;
                        }
                    case "pivotFmts":
                        // pivotFmts is kept as raw XML in the keep data and not parsed.
                        _chart.OpenXMLKeepData.PivotFmts = rdr.ReadOuterXml();
                        break;
                    case "extLst":
                        // The chart-level extLst is read only for the display-N/A-as-blank option.
                        this.ReadChartInnerExtLst(rdr);
                        break;
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }

            }
            // A chart element with no legend child means no legend is shown.
            if (legendNotRead)
            {
                this._chart.ShowLegend = false;
            }
     
            // 3D pie charts without a rotY in view3D get a rotation of 0 instead of whatever value
            // the chart had. The test waits until here because the chart type is only known after
            // plotArea.
            if (!_isView3dRotYSet && (_chart.Type == Aspose.Cells.Charts.ChartType.Pie3D || _chart.Type == Aspose.Cells.Charts.ChartType.Pie3DExploded))
            {
                _chart.RotationAngle = 0;
            }

            // No title element at all means the automatic title is treated as deleted.
            if (!titleRead)
                this._chart.Title.IsDeleted = true;

            // Lang is only set in this class by ReadChartSpPrAndTxPr, because Read skips lang. So
            // this rule takes effect only when that pass already ran on this chart and
            // IsShowDlblsOverMarAuto holds.
            if (_chart.IsShowDlblsOverMarAuto && _chart.Lang != null)
            {
                _chart.ShowDLblsOverMax = true;
            }

        }
        /// <summary>
        /// Reads the extLst of the chart element. Every ext child is passed on whatever its uri,
        /// and non-ext children are skipped.
        /// </summary>
        private void ReadChartInnerExtLst(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "ext")
                {
                    ReadChartInnerExt(rdr);
                }
                else
                {                    
                    rdr.Skip();
                }
            }
        }
        /// <summary>
        /// Searches any ext for dataDisplayOptions16; all other children are skipped without being
        /// kept.
        /// </summary>
        private void ReadChartInnerExt(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "dataDisplayOptions16")
                {
                    ReadDataDisplayOptions16(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }
        /// <summary>
        /// Reads the display-options extension; only dispNaAsBlank is used.
        /// </summary>
        private void ReadDataDisplayOptions16(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "dispNaAsBlank") {
                    // A missing val gives false, matching the reset in ReadChart.
                    _chart._DisplayNAasBlank = rdr.GetAttributeBooleanValue("val", null, false);
                    rdr.Skip();
                } else
                {
                    rdr.Skip();
                }
            }
        }
        /// <exception cref="System.Exception"/>
        private void ReadView3D(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads 3D view settings into the chart. Flags record whether rAngAx, perspective and
            // hPercent appeared, because their absence changes defaults after the loop. An empty
            // view3D is skipped and nothing changes.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            bool autoHeigt = true;
            rdr.Read();
            bool isRiAngAxSet = false;
            bool isPersSet = false;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "rotX":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // rotX maps to Elevation as a plain integer.
                            if (val != null) this._chart.Elevation = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "hPercent":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                // A height percent in the file means the height is manual, so auto
                                // scaling is switched off after the loop.
                                this._chart.HeightPercent = Aspose.Cells.OpenXML.OpenXMLUtil.ParseShort(val);
                                autoHeigt = false;
                            }
                            break;
                        }

                    case "rotY":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                // Recording that rotY was present lets ReadChart tell a real 0
                                // apart from a missing rotation on 3D pies.
                                this._chart.RotationAngle = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                                _isView3dRotYSet = true;
                            }
                            break;
                        }

                    case "depthPercent":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) this._chart.DepthPercent = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "rAngAx":
                        {
                            isRiAngAxSet = true;
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // rAngAx is applied even without a val, using GetBooleanValue's own
                            // handling of null.
                            this._chart.RightAngleAxes = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "perspective":
                        {
                            isPersSet = true;
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // The file's perspective is halved before it is stored; for example a
                            // file value of 30 is stored as 15.
                            if (val != null) this._chart.Perspective = (short)(Aspose.Cells.OpenXML.OpenXMLUtil.ParseShort(val) / 2);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }

            // When perspective is given but rAngAx is not, right-angle axes are turned off, since
            // a perspective value only applies without right-angle axes.
            if ((!isRiAngAxSet) && isPersSet)
            {
                this._chart.RightAngleAxes = false;
            }

            // Any hPercent value read above turns AutoScaling off.
            if (!autoHeigt)
            {
                _chart.AutoScaling = false;
            }

        }

        /// <exception cref="System.Exception"/>
        private void ReadLegend(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads legend layout, position, entries, fill and text. An empty legend element is
            // skipped, which keeps the legend shown (ReadChart already marked it as read) with no
            // other changes.
            Aspose.Cells.Charts.Legend legend = (this._chart.Legend);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            bool isOverlayset = false;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "layout":
                        {
                            Aspose.Cells.OpenXML.DataLayout layoutInfo = this.ReadLayout(rdr);
                            // ReadLayout returns null when there is no manualLayout, in which case
                            // the legend keeps its automatic placement.
                            if (layoutInfo != null)
                            {
                                layoutInfo.SetDataToLegend(this._chart, legend);
                            }
                            break;
                        }

                    case "legendPos":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A missing legendPos val leaves the position unchanged.
                            if (val != null) legend.SetInternalPosition(Aspose.Cells.OpenXML.OpenXMLUtil.LegendPositionTypeFromString(val));
                            break;
                        }

                    case "legendEntry":
                        {
                            // Each legendEntry looks up an existing entry by idx; see
                            // ReadLegendEntry.
                            this.ReadLegendEntry(rdr, legend);
                            break;
                        }

                    case "spPr":
                        {
                            this.ReadSpPr(rdr, legend.ShapeProperties);
                            break;
                        }

                    case "txPr":
                        {
                            Aspose.Cells.OpenXML.DataTx txInfo = ReadTxPr(rdr, this._chart);
                            // Legend text properties are applied through the same helper used for
                            // titles, with the chart-title flag false.
                            txInfo.SetTxPrToTitle(legend, _worksheets, false);
                            break;
                        }

                    case "overlay":
                        {
                            isOverlayset = true;
                            String overlay = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            (legend).IsOverLay = (overlay != null) && Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(overlay);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // No overlay element means the legend does not overlap the plot area.
            if (!isOverlayset)
            {
                (legend).IsOverLay = false;
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadPlotArea(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads the plot area. Each chart-type element adds a ChartGroup to the chart, and
            // each axis element adds a record to _axisDataList. After the loop, pie and doughnut
            // groups are placed on axes, and then the axis records are paired.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            // The series axis starts hidden and only a serAx element makes it visible again.
            this._chart.SeriesAxis.IsVisible = false;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "layout":
                        {
                            Aspose.Cells.OpenXML.DataLayout layoutInfo = this.ReadLayout(rdr);
                            if (layoutInfo != null)
                            {
                                // A manual plot-area layout is applied only when
                                // DataLayout.IsValid accepts it; otherwise the plot area keeps
                                // automatic placement.
                                if (layoutInfo.IsValid())
                                    layoutInfo.SetDataToPlotArea(this._chart);
                            }
                            break;
                        }

                    case "barChart":
                        {
                            // The bool argument marks the 3D form of the same chart family; the
                            // same pattern is used for line, pie, area and surface below.
                            this.ReadBarChart(rdr, false);
                            break;
                        }

                    case "bar3DChart":
                        {
                            this.ReadBarChart(rdr, true);
                            break;
                        }

                    case "lineChart":
                        {
                            this.ReadLineChart(rdr, false);
                            break;
                        }

                    case "line3DChart":
                        {
                            this.ReadLineChart(rdr, true);
                            break;
                        }

                    case "pieChart":
                        {
                            this.ReadPieChart(rdr, false);
                            break;
                        }

                    case "pie3DChart":
                        {
                            this.ReadPieChart(rdr, true);
                            break;
                        }

                    case "ofPieChart":
                        {
                            // Pie-of-pie and bar-of-pie groups are read separately because of
                            // their split settings; see ReadOfPieChart.
                            this.ReadOfPieChart(rdr);
                            break;
                        }

                    case "areaChart":
                        {
                            this.ReadAreaChart(rdr, false);
                            break;
                        }

                    case "area3DChart":
                        {
                            this.ReadAreaChart(rdr, true);
                            break;
                        }

                    case "scatterChart":
                        {
                            this.ReadScatterChart(rdr);
                            break;
                        }

                    case "doughnutChart":
                        {
                            this.ReadDoughnutChart(rdr);
                            break;
                        }

                    case "radarChart":
                        {
                            this.ReadRadarChart(rdr);
                            break;
                        }

                    case "bubbleChart":
                        {
                            this.ReadBubbleChart(rdr);
                            break;
                        }

                    case "stockChart":
                        {
                            this.ReadStockChart(rdr);
                            break;
                        }

                    case "surfaceChart":
                        {
                            this.ReadSurfaceChart(rdr, false);
                            break;
                        }

                    case "surface3DChart":
                        {
                            this.ReadSurfaceChart(rdr, true);
                            break;
                        }

                    case "dateAx":
                        {
                            // The element name is passed on so CreateAxis can choose the axis type
                            // and category scale; the chart groups read above are already
                            // available when ReadAx tests axPos.
                            this.ReadAx(rdr, "dateAx");
                            break;
                        }

                    case "catAx":
                        {
                            this.ReadAx(rdr, "catAx");
                            break;
                        }

                    case "valAx":
                        {
                            this.ReadAx(rdr, "valAx");
                            break;
                        }

                    case "serAx":
                        {
                            // Only a serAx element makes the series axis visible again after the
                            // reset above.
                            this._chart.SeriesAxis.IsVisible = true;
                            this.ReadAx(rdr, "serAx");
                            break;
                        }

                    case "spPr":
                        {
                            this.ReadSpPr(rdr, this._chart.PlotArea.ShapeProperties);
                            break;
                        }

                    case "dTable":
                        {
                            // A dTable element turns on the data table even when it is empty; see
                            // ReadDTable.
                            this.ReadDTable(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // Secondary-axis flags for pie and doughnut groups are set before CollectAxises, which
            // may still overwrite the flag of any group that has axis ids.
            this.SetPieOrDoughnutGroup();
            // Charts made only of pie, of-pie and doughnut groups usually have no axis elements,
            // and pairing is skipped.
            if (_axisDataList.Count > 0)
            {
                this.CollectAxises();
            }
        }
        /// <summary>
        /// Decides which groups go on the secondary axes when pie or doughnut groups are mixed with
        /// others. If the first group is a pie or doughnut, every other non-pie, non-doughnut group
        /// goes secondary. Otherwise the pie and doughnut groups go secondary. For example [Column,
        /// Pie] puts Pie secondary, and [Pie, Line] puts Line secondary. With only pie and doughnut
        /// groups, whichever kind is not first goes secondary.
        /// </summary>
        private void SetPieOrDoughnutGroup()
        {
            // pieDoughnutIsSecond is set when any group is neither a pie nor a doughnut.
            bool pieDoughnutIsSecond = false;
            Aspose.Cells.Charts.ChartGroup pieGroup = null;
            Aspose.Cells.Charts.ChartGroup doughnutGroup = null;
            for (int i = 0; i < _chart.chartGroups.Count; i++)
            {
                Aspose.Cells.Charts.ChartGroup group = _chart.chartGroups[i];
                if (IsPie(group.ChartType))
                {
                    // If several pie groups exist, only the last one found is remembered; the same
                    // holds for doughnuts.
                    pieGroup = group;
                }
                else if (Aspose.Cells.Charts.ChartObjUtil.IsDoughnut(group.ChartType))
                {
                    doughnutGroup = group;
                }
                else
                {
                    pieDoughnutIsSecond = true;
                }
            }
            if (pieGroup != null || doughnutGroup != null)
            {
                Aspose.Cells.Charts.ChartGroup first = _chart.chartGroups[0];
                if (pieDoughnutIsSecond)
                {
                    if (IsPie(first.ChartType) || Aspose.Cells.Charts.ChartObjUtil.IsDoughnut(first.ChartType))
                    {
                        // Index 0 is the pie or doughnut itself, so the scan starts at 1.
                        for (int i = 1; i < _chart.chartGroups.Count; i++)
                        {
                            Aspose.Cells.Charts.ChartGroup group = _chart.chartGroups[i];
                            if (!IsPie(group.ChartType) && !Aspose.Cells.Charts.ChartObjUtil.IsDoughnut(group.ChartType))
                            {
                                if (!group.PlotOnSecondAxis)
                                {
                                    group.PlotOnSecondAxis = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (pieGroup != null && !pieGroup.PlotOnSecondAxis)
                        {
                            pieGroup.PlotOnSecondAxis = true;
                        }
                        if (doughnutGroup != null && !doughnutGroup.PlotOnSecondAxis)
                        {
                            doughnutGroup.PlotOnSecondAxis = true;
                        }
                    }
                }
                else
                {
                    if (pieGroup != null && doughnutGroup != null)
                    {
                        if ((IsPie(first.ChartType)))
                        {
                            if (!doughnutGroup.PlotOnSecondAxis)
                            {
                                doughnutGroup.PlotOnSecondAxis = true;
                            }
                        }
                        else
                        {
                            if (!pieGroup.PlotOnSecondAxis)
                            {
                                pieGroup.PlotOnSecondAxis = true;
                            }
                        }
                    }
                    else if (_chart.chartGroups.Count == 2)
                    {
                        _chart.chartGroups[1].PlotOnSecondAxis = true;
                    }
                }
            }
        }
        /// <summary>
        /// Reports only the 2D pie types, including pie-of-pie and bar-of-pie. Pie3D and
        /// Pie3DExploded return false here, so 3D pies do not count as pies in
        /// SetPieOrDoughnutGroup.
        /// </summary>
        private bool IsPie(Aspose.Cells.Charts.ChartType type)
        {
            switch (type)
            {
                case Aspose.Cells.Charts.ChartType.Pie:
                case Aspose.Cells.Charts.ChartType.PiePie:
                case Aspose.Cells.Charts.ChartType.PieExploded:
                case Aspose.Cells.Charts.ChartType.PieBar:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadOfPieChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Builds a pie-of-pie or bar-of-pie group. It starts as PiePie with automatic
            // splitting and no leader lines. Any of splitType, custSplit or splitPos turns
            // automatic splitting off. The group is not added to _groupAxIdMap, so CollectAxises
            // never touches it.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
              group.HasLeaderLines = false;
            group.ChartType = Aspose.Cells.Charts.ChartType.PiePie;
            this._chart.ChartGroups.Add(group);
            group._isAutoSplit = true;
            bool isColorVaried = false;
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "ofPieType":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                // Only "pie" and "bar" change the type; any other value keeps
                                // PiePie.
                                if (val.Equals("pie"))
                                {
                                    group.ChartType = Aspose.Cells.Charts.ChartType.PiePie;
                                }
                                else if (val.Equals("bar"))
                                {
                                    group.ChartType = Aspose.Cells.Charts.ChartType.PieBar;
                                }
                            }
                            break;
                        }

                    case "gapWidth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.GapWidth = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "splitType":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                group._isAutoSplit = false;
                                group.SplitType = Aspose.Cells.OpenXML.OpenXMLUtil.ChartSplitTypeFromStrings(val);
                            }
                            break;
                        }

                    case "custSplit":
                        {
                            group._isAutoSplit = false;
                            // custSplit lists the indexes of points moved to the second plot; null
                            // when the list is empty.
                            group.SecondPlotPoints = this.ReadSecondPiePoints(rdr);
                            break;
                        }

                    case "splitPos":
                        {
                            group._isAutoSplit = false;
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // splitPos is read as a double, so a percentage or value threshold
                            // such as 10.5 is kept exactly.
                            if (val != null) group.SplitValue = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(val);
                            break;
                        }

                    case "secondPieSize":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.SecondPlotSize = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "serLines":
                        {
                            this.ReadSpPrParent(rdr, group.SeriesLinesShapeProperties);
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) isColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            // Series read here are tied to this group through ReadSer's group
                            // argument.
                            this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "firstSliceAng":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.FirstSliceAngle = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "dLbls":
                        {
                            // Group-level labels are built with this group as parent.
                            // ReadDataLabels gets a null series, so per-point dLbl children are
                            // skipped, and showLeaderLines sets the group flag.
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            // An extLst inside a chart-type element uses the same handler as the
                            // chartSpace extLst, which is where filtered series of this family are
                            // found.
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // The chart's type follows the last group read, so in a combined chart the final
            // chart-type element sets Chart type.
            this._chart.SetInternalType(group.ChartType);
            // varyColors is applied only after all series are read; when absent the group gets
            // false.
            group.IsColorVaried = isColorVaried;
        }

        /// <exception cref="System.Exception"/>
        private int[] ReadSecondPiePoints(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Collects the secondPiePt values of custSplit into an int array. A secondPiePt with
            // no val converts to 0, because Convert.ToInt32 on a null string returns 0; a
            // non-numeric value throws a FormatException. With no points, null is returned rather
            // than an empty array.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            rdr.Read();
            System.Collections.ArrayList a = new System.Collections.ArrayList();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "secondPiePt")
                {
                    String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                    a.Add(System.Convert.ToInt32(val));
                }
                else
                {
                    rdr.Skip();
                }
            }
            if (a.Count > 0)
            {
                int[] nVals = new int[a.Count];
                for (int i = 0; i < a.Count; i++)
                {
                    nVals[i] = ((int)System.Convert.ToInt32(a[i]));
                }
                return nVals;
            }
            else
            {
                return null;
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadAreaChart(Aspose.Cells.Xml.XmlTextReader rdr, bool is3D)
        {
            // Builds an area group. grouping starts as "standard" and is only turned into a
            // concrete type after the loop, together with the 3D flag. Axis ids are collected for
            // CollectAxises.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = Aspose.Cells.Charts.ChartType.Area;
            this._chart.ChartGroups.Add(group);
            System.String grouping = "standard";
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "grouping":
                        {
                            // A grouping element without val sets grouping to null, and that null
                            // is then passed to the type mapping.
                            grouping = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.IsColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "dropLines":
                        {
                            // A dropLines element turns drop lines on even when it has no spPr.
                            group.HasDropLines = true;
                            this.ReadSpPrParent(rdr, group.DropLinesShapeProperties);
                            break;
                        }

                    case "axId":
                        {
                            // Each axId val is appended to a space-separated list; for example ids
                            // 500 and 501 give "500 501". CollectAxises later splits this string
                            // on spaces.
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "gapDepth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // gapDepth is stored on the chart, not on the group, so the last
                            // chart-type element that carries one wins.
                            if (val != null) this._chart.GapDepth = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }
                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // The final type combines grouping and the 3D flag; for example "stacked" in an
            // area3DChart maps through ChartTypeFromChartAreaGroupingStrings.
            group.ChartType = Aspose.Cells.OpenXML.OpenXMLUtil.ChartTypeFromChartAreaGroupingStrings(grouping, is3D);
            // Hashtable.Add would throw on a duplicate key, but each call passes a freshly created
            // group.
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private void ReadPieChart(Aspose.Cells.Xml.XmlTextReader rdr, bool is3D)
        {
            // Builds a pie group. It is added to the chart before the empty check, so even an
            // empty pieChart leaves a Pie group behind. Leader lines start off, and only a
            // showLeaderLines in the group's dLbls turns them on.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = (Aspose.Cells.Charts.ChartType.Pie);
            group.HasLeaderLines = false;
            this._chart.ChartGroups.Add(group);
            bool isColorVaried = false;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            System.Collections.ArrayList serList = new System.Collections.ArrayList();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Unlike the other readers, a missing val here gives false through
                            // GetBooleanValue's fallback.
                            isColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val, false);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            if (is3D)
                            {
                                // In 3D pies each series takes its first-slice angle from the
                                // chart's RotationAngle, which view3D has already set because it
                                // comes before plotArea.
                                ser.FirstSliceAngle = (short)this._chart.RotationAngle;
                            }
                            serList.Add(ser);
                            break;
                        }

                    case "firstSliceAng":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.FirstSliceAngle = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // The exploded variant is chosen when any series in the whole chart series collection
            // has an Explosion above 0, not only series of this group. For example one series with
            // explosion 10 gives PieExploded, or Pie3DExploded in 3D.
            bool isExplode = false;
            Aspose.Cells.Charts.SeriesCollection sers = this._chart.NSeries;
            for (int i = 0; i < sers.Count; i++)
            {
                Aspose.Cells.Charts.Series ser = sers[i];
                if (ser.Explosion > 0)
                {
                    isExplode = true;
                    break;
                }
            }
            if (isExplode)
            {
                if (is3D)
                {
                    group.SetInternalType(Aspose.Cells.Charts.ChartType.Pie3DExploded);
                }
                else
                {
                    group.SetInternalType(Aspose.Cells.Charts.ChartType.PieExploded);
                }
            }
            else
            {
                if (is3D)
                {
                    group.SetInternalType(Aspose.Cells.Charts.ChartType.Pie3D);
                }
                else
                {
                    group.SetInternalType(Aspose.Cells.Charts.ChartType.Pie);
                }
            }
            // SetInternalType on the group sets the type used below and by the chart.
            this._chart.SetInternalType(group.ChartType);
            group.IsColorVaried = isColorVaried;
        }

        /// <exception cref="System.Exception"/>
        private void ReadScatterChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Builds a scatter group. The final subtype depends on scatterStyle, on whether any
            // series line is visible, and on the series markers. An empty scatterChart keeps the
            // default type and gets no entry in _groupAxIdMap.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker;
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            bool markerShown = false;
            System.String scatterStyle = "marker";
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "scatterStyle":
                        {
                            // A scatterStyle without val leaves scatterStyle null for the mapping
                            // after the loop.
                            scatterStyle = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.IsColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            // markerShown is set from the series Border (its line) being visible,
                            // not from the marker.
                            if (!markerShown && ser.Border.IsVisible)
                            {
                                markerShown = true;
                            }
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // CheckMarkerType must run after all series of this group are read, because it scans
            // them.
            Aspose.Cells.Charts.ChartMarkerType markerType = this.CheckMarkerType(group);
            Aspose.Cells.Charts.ChartType defaultType = OpenXMLUtil.ChartTypeFromChartScatterStyleStrings(scatterStyle);
            switch (defaultType)
            {
                case Aspose.Cells.Charts.ChartType.Scatter:
                case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
                case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                    {
                        break;
                    }

                // For a style that maps to lines with markers: no visible series line gives plain
                // Scatter (markers only), and all-None markers give lines without markers. For
                // example every series with symbol none and a visible line ends as
                // ScatterConnectedByLinesWithoutDataMarker.
                case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker:
                    {
                        if (!markerShown)
                        {
                            defaultType = Aspose.Cells.Charts.ChartType.Scatter;
                        }
                        else if (markerType == Aspose.Cells.Charts.ChartMarkerType.None)
                        {
                            defaultType = Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker;
                        }
                        break;
                    }

                // Lines without markers but no visible line also falls back to plain Scatter.
                case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
                    {
                        if (!markerShown)
                        {
                            defaultType = Aspose.Cells.Charts.ChartType.Scatter;
                        }
                        break;
                    }
            }
            group.SetInternalType(defaultType);
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(defaultType);
        }

        /// <exception cref="System.Exception"/>
        private void ReadBubbleChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Builds a bubble group. It becomes Bubble3D only when every series of this group has
            // Has3DEffect. A group with no series keeps is3D true and so ends as Bubble3D.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = Aspose.Cells.Charts.ChartType.Bubble;
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "bubbleScale":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // bubbleScale is a percentage of the default size, stored as read.
                            if (val != null) group.BubbleScale = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.IsColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "showNegBubbles":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // showNegBubbles is applied even without val, using GetBooleanValue's
                            // handling of null.
                            group.ShowNegativeBubbles = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "sizeRepresents":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Only "w" changes SizeRepresents; "area" or a missing val keep the
                            // group's current setting.
                            if (val == "w")
                            {
                                group.SizeRepresents = Aspose.Cells.Charts.BubbleSizeRepresents.SizeIsWidth;
                            }
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            bool is3D = true;
            Aspose.Cells.Charts.SeriesCollection sers = this._chart.NSeries;
            for (int i = 0; i < sers.Count; i++)
            {
                Aspose.Cells.Charts.Series ser = sers[i];
                // Series of other groups are ignored, so a combined chart's other series do not
                // affect the 3D decision.
                if ((ser.ChartGroup == group))
                {
                    if (!ser.Has3DEffect)
                    {
                        is3D = false;
                        break;
                    }
                }
            }
            if (is3D)
            {
                group.ChartType = Aspose.Cells.Charts.ChartType.Bubble3D;
            }
            else
            {
                group.ChartType = Aspose.Cells.Charts.ChartType.Bubble;
            }
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <summary>
        /// Builds a doughnut group. It is created with type Pie and only set to Doughnut or
        /// DoughnutExploded after the loop, so an empty doughnutChart element leaves a Pie-typed
        /// group and does not change the chart type. There is no extLst case here, so such
        /// extensions are skipped.
        /// </summary>
        private void ReadDoughnutChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = (Aspose.Cells.Charts.ChartType.Pie);
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            group.HasLeaderLines = false;
            bool isColorVaried = false;
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) isColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "firstSliceAng":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.FirstSliceAngle = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "holeSize":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // holeSize is the hole diameter as a percentage, stored as an integer.
                            if (val != null) group.DoughnutHoleSize = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            bool isExpode = false;
            Aspose.Cells.Charts.SeriesCollection sers = this._chart.NSeries;
            // As with pies, any series in the whole chart with Explosion above 0 makes the group
            // exploded; the loop stops at the first such series.
            for (int i = 0; (i < sers.Count) && (!isExpode); i++)
            {
                Aspose.Cells.Charts.Series ser = sers[i];
                if (ser.Explosion > 0)
                {
                    isExpode = true;
                }
            }
            if (isExpode)
            {
                group.SetInternalType(Aspose.Cells.Charts.ChartType.DoughnutExploded);
            }
            else
            {
                group.SetInternalType(Aspose.Cells.Charts.ChartType.Doughnut);
            }
            group.IsColorVaried = isColorVaried;
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private void ReadRadarChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Builds a radar group. The style is first mapped with an automatic marker type so the
            // group has a sensible type during the loop, and it is mapped again after the loop
            // with the marker type found in the series.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = (Aspose.Cells.Charts.ChartType.Radar);
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            System.String radarStyle = "standard";
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "radarStyle":
                        {
                            radarStyle = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (radarStyle != null)
                            {
                                // A radarStyle without val leaves radarStyle null, which is still
                                // passed to the final mapping below.
                                group.ChartType = OpenXMLUtil.ChartTypeFromChartRadarStyleStrings(Aspose.Cells.Charts.ChartMarkerType.Automatic, radarStyle);
                            }
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.IsColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }
                    
                        default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // The final radar subtype, for example filled or with markers, is decided from
            // radarStyle plus the group's markers as reported by CheckMarkerType.
            Aspose.Cells.Charts.ChartMarkerType markerType = this.CheckMarkerType(group);
            group.ChartType = OpenXMLUtil.ChartTypeFromChartRadarStyleStrings(markerType, radarStyle);
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.Charts.ChartMarkerType CheckMarkerType(Aspose.Cells.Charts.ChartGroup group)
        {
            // Summarizes the markers of the series in a group, in series order. It returns
            // Automatic when every marker is missing or automatic, and None when every explicit
            // marker is None with no automatic one before it. It returns Dot as soon as a real
            // marker style appears, or when a None follows an automatic one. The order matters:
            // [Auto, None] gives Dot, while [None, Auto] gives None.
            Aspose.Cells.Charts.ChartMarkerType markerType = Aspose.Cells.Charts.ChartMarkerType.Automatic;
            bool defaultMarkers = false;
            foreach (Aspose.Cells.Charts.Series ser in this._chart.NSeries)
            {
                if (ser.ChartGroup == group)
                {
                    // GetDisplayMarker may be null, and that counts the same as an automatic
                    // marker.
                    Aspose.Cells.Charts.Marker marker = ser.GetDisplayMarker();
                    if (marker == null || marker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.Automatic)
                    {
                        defaultMarkers = true;
                    }
                    else if (marker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.None)
                    {
                        if (defaultMarkers)
                        {
                            markerType = Aspose.Cells.Charts.ChartMarkerType.Dot;
                            break;
                        }
                        else
                        {
                            markerType = Aspose.Cells.Charts.ChartMarkerType.None;
                        }
                    }
                    else
                    {
                        markerType = Aspose.Cells.Charts.ChartMarkerType.Dot;
                        break;
                    }
                }
            }
            return markerType;
        }

        /// <exception cref="System.Exception"/>
        private void ReadStockChart(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Builds a stock group, typed as a plain line group, with high-low lines and up-down
            // bars. There is no varyColors or extLst case, so those are skipped.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = (Aspose.Cells.Charts.ChartType.Line);
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "hiLowLines":
                        {
                            // hiLowLines turns the lines on even when the element has no spPr.
                            group.HasHiLoLines = true;
                            this.ReadSpPrParent(rdr, group.HiLoLinesShapeProperties);
                            break;
                        }

                    case "upDownBars":
                        {
                            group.HasUpDownBars = true;
                            this.ReadUpDownBars(rdr, group);
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private void ReadSurfaceChart(Aspose.Cells.Xml.XmlTextReader rdr, bool is3D)
        {
            // Builds a surface group. The type is chosen after the loop from the wireframe flag
            // and the 3D flag: wireframe with 3D gives SurfaceWireframe3D, wireframe without 3D
            // gives SurfaceContourWireframe, and otherwise Surface3D or SurfaceContour.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = (Aspose.Cells.Charts.ChartType.Surface3D);
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            bool wireframe = false;
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "wireframe":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) wireframe = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "bandFmts":
                        {
                            //rdr.ReadOuterXml   它会读取bandFmts起始节点和结尾节点里面的所有的节点
                            this._chart.BandFmtXml = rdr.ReadOuterXml();
                            break;
                        }
                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            if (wireframe)
            {
                if (is3D)
                {
                    group.ChartType = (Aspose.Cells.Charts.ChartType.SurfaceWireframe3D);
                }
                else
                {
                    group.ChartType = (Aspose.Cells.Charts.ChartType.SurfaceContourWireframe);
                }
            }
            else
            {
                if (is3D)
                {
                    group.ChartType = (Aspose.Cells.Charts.ChartType.Surface3D);
                }
                else
                {
                    group.ChartType = (Aspose.Cells.Charts.ChartType.SurfaceContour);
                }
            }
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private void ReadLineChart(Aspose.Cells.Xml.XmlTextReader rdr, bool is3D)
        {
            // Builds a line group. 3D always ends as Line3D whatever grouping says; 2D types come
            // from grouping plus whether markers are shown. marked records the group-level marker
            // element: -1 when absent, otherwise 1 or 0.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(this._chart.ChartGroups);
            group.ChartType = Aspose.Cells.Charts.ChartType.LineWithDataMarkers;
            this._chart.ChartGroups.Add(group);
            if (is3D)
            {
                group.ChartType = Aspose.Cells.Charts.ChartType.Line3D;
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }


            System.String grouping = "standard";
            int marked = -1;
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "grouping":
                        {
                            grouping = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.IsColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "dropLines":
                        {
                            group.HasDropLines = true;
                            this.ReadSpPrParent(rdr, group.DropLinesShapeProperties);
                            break;
                        }

                    case "hiLowLines":
                        {
                            group.HasHiLoLines = true;
                            this.ReadSpPrParent(rdr, group.HiLoLinesShapeProperties);
                            break;
                        }

                    case "upDownBars":
                        {
                            group.HasUpDownBars = true;
                            this.ReadUpDownBars(rdr, group);
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "gapDepth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) this._chart.GapDepth = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "marker":
                        {
                            Aspose.Cells.Xml.NodeData n = rdr.GetAttributeNode("val", null);
                            if (n != null)
                            {
                                // A marker element without val counts as true.
                                marked = n.GetBooleanValue(true) ? 1 : 0;
                            }
                            rdr.Skip();
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            bool markerShown = false;
            Aspose.Cells.Charts.SeriesCollection sers = this._chart.NSeries;
            // When the chart has no series at all, the group-level marker decides: absent or true
            // shows markers, and only marker val="0" hides them.
            if (sers.Count == 0)
            {
                markerShown = marked != 0;
            }
            // Otherwise a single series of this group with no display marker or a non-None marker
            // is enough to show markers; the group-level marker element is then ignored. If the
            // chart has series but none in this group, markerShown stays false.
            for (int i = 0; ((i < sers.Count) && !markerShown); i++)
            {
                Aspose.Cells.Charts.Series ser = sers[i];
                if (ser.ChartGroup == group)
                {
                    if (ser.GetDisplayMarker() == null)
                    {
                        markerShown = true;
                    }
                    else
                    {
                        if (!(ser.GetDisplayMarker().MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.None))
                        {
                            markerShown = true;
                        }
                    }
                }
            }
            if (is3D)
            {
                group.ChartType = Aspose.Cells.Charts.ChartType.Line3D;
            }
            else
            {
                // For example grouping "stacked" with markers shown maps through
                // ChartTypeFromChartLineGroupingStrings to the stacked-with-markers line type.
                group.ChartType = Aspose.Cells.OpenXML.OpenXMLUtil.ChartTypeFromChartLineGroupingStrings(markerShown, grouping);
            }
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private void ReadUpDownBars(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.ChartGroup group)
        {
            // Reads up-down bars for line and stock groups. gapWidth here is written to the
            // group's GapWidth, the same property bar charts use.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "gapWidth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.GapWidth = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "upBars":
                        {
                            this.ReadSpPrParent(rdr, group.UpBars.ShapeProperties);
                            break;
                        }

                    case "downBars":
                        {
                            this.ReadSpPrParent(rdr, group.DownBars.ShapeProperties);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private bool ReadSpPrParent(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Drawing.ShapePropertyCollection sp)
        {
            // Reads the spPr child of a wrapper element such as gridlines, floor or drop lines,
            // and ignores all other children. It returns true only when an spPr was found, which
            // ReadAx uses to fall back to theme lines.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return false;
            }
            bool readSp = false;

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "spPr")
                {
                    this.ReadSpPr(rdr, sp);
                    readSp = true;
                }
                else
                {
                    rdr.Skip();
                }
            }
            return readSp;
        }

        /// <exception cref="System.Exception"/>
        private void ReadBarChart(Aspose.Cells.Xml.XmlTextReader rdr, bool is3D)
        {
            // Builds a bar or column group. Defaults follow the schema: direction "col", grouping
            // "clustered", shape "box". Direction, grouping, 3D and shape together decide the
            // final type after the loop.
            Aspose.Cells.Charts.ChartGroup group = new Aspose.Cells.Charts.ChartGroup(_chart.ChartGroups);
            group.ChartType = Aspose.Cells.Charts.ChartType.Bar;
            this._chart.ChartGroups.Add(group);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            System.String barDir = "col";
            System.String grouping = "clustered";
            System.String shapeType = "box";
            System.Text.StringBuilder axids = new System.Text.StringBuilder(20);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "barDir":
                        {
                            // A barDir or grouping element without val sets the variable to null;
                            // the mapping after the loop then receives null.
                            barDir = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "grouping":
                        {
                            grouping = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "varyColors":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.IsColorVaried = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "ser":
                        {
                            Aspose.Cells.Charts.Series ser = this.ReadSer(rdr, group, false);
                            break;
                        }

                    case "overlap":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // overlap is a signed percentage, for example -25 for gaps between
                            // bars or 100 for full overlap.
                            if (val != null) group.Overlap = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "gapWidth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) group.GapWidth = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "gapDepth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) this._chart.GapDepth = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "axId":
                        {
                            System.String axid = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (axid != null)
                            {
                                if (axids.Length > 0)
                                {
                                    axids.Append(" ");
                                }
                                axids.Append(axid);
                            }
                            break;
                        }

                    case "shape":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A shape without val keeps the "box" default.
                            if (val != null) shapeType = val;
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.Charts.DataLabels lbs = new Aspose.Cells.Charts.DataLabels(group, _chart);
                                this.ReadDataLabels(rdr, lbs, null, false);
                                this._chart.NSeries.SetDataLabels(group, lbs);
                            }
                            break;
                        }

                    case "serLines":
                        {
                            this.ReadSpPrParent(rdr, group.SeriesLinesShapeProperties);
                            // serLines is marked as present even when its spPr is missing.
                            group.SetInternalHasSeriesLines(true);
                            break;
                        }

                    case "extLst":
                        {
                            this.ReadChartExtLst(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // The group type comes from all four settings; for example barDir "bar", grouping
            // "percentStacked" and 3D give a 3D 100-percent-stacked bar type.
            group.SetInternalType(Aspose.Cells.OpenXML.OpenXMLUtil.ChartTypeFromChartBarGroupingStrings(barDir, grouping, is3D, shapeType));
            // For 3D bars the shape is also stored on the group's DataFormat, which is created
            // only when the group has none yet.
            if (is3D && (shapeType != null))
            {
                if (group.DataFormat == null) {
                    group.DataFormat = new Aspose.Cells.Charts.DataFormat(group);
                }
                group.DataFormat.SetInternalBarShape(Aspose.Cells.OpenXML.OpenXMLUtil.Bar3DShapeTypeFromString(shapeType));
            }
            this._groupAxIdMap.Add(group, axids.ToString());
            this._chart.SetInternalType(group.ChartType);
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.Charts.Series ReadSer(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.ChartGroup group, bool bFilteredSerFlag)
        {
            // Reads one series into a new Series bound to group. With bFilteredSerFlag it belongs
            // to the chart's filtered-series collection, otherwise to NSeries; 0 is a starting
            // index. An empty ser element returns the unregistered series without adding it to
            // either collection.
            Aspose.Cells.Charts.Series ser = null;
            if (bFilteredSerFlag)
            {
                ser=new Aspose.Cells.Charts.Series(this._chart.FilteredNSeries, 0);
            }
            else
            {
                ser=new Aspose.Cells.Charts.Series(this._chart.NSeries, 0);
            }

            ser.ChartGroup=(group);
            System.String idx = null;
            System.String order = null;

            Aspose.Cells.Drawing.PicFormatOption picFormatOption = null;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return ser;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "idx":
                        {
                            // idx and order are kept as strings and applied only after the loop.
                            idx = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "order":
                        {
                            order = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "tx":
                        {
                            // The series name, either a literal or a reference with a cache; see
                            // ReadSerTx.
                            this.ReadSerTx(rdr, ser);
                            break;
                        }

                    case "explosion":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) ser.Explosion = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, ser.ShapeProperties);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            // Series extLst handles invert-fill colors, data-label ranges,
                            // filtered category titles and name formula references.
                            this.ReadExtLst(rdr, ser);
                            break;
                        }

                    case "invertIfNegative":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) ser.Area.InvertIfNegative = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "marker":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // ReadMarker returns the shadow flag of the marker's shape
                                // properties, and that flag becomes the series Shadow.
                                ser.Shadow = this.ReadMarker(rdr, ser.Marker);
                            }
                            break;
                        }

                    case "dPt":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // dPt is read after explosion in the schema order, so ReadDPt can
                                // fall back to the series explosion already stored.
                                this.ReadDPt(rdr, ser);
                            }
                            break;
                        }

                    case "dLbls":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // Series-level labels get the series, so per-point dLbl children
                                // are read and then take on the series settings.
                                this.ReadDataLabels(rdr, ser.DataLabels, ser, false);
                            }
                            break;
                        }

                    case "trendline":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadTrendLine(rdr, ser);
                            }
                            break;
                        }

                    case "errBars":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadErrBars(rdr, ser);
                            }
                            break;
                        }

                    case "cat":
                    case "xVal":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // Categories and scatter X values share XValuesParseData, and
                                // values and Y values share ValuesParseData; the bubble chart's
                                // size data has its own slot below.
                                ser.XValuesParseData = ReadRef(rdr);
                            }
                            break;
                        }

                    case "val":
                    case "yVal":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                ser.ValuesParseData = this.ReadRef(rdr);
                            }
                            break;
                        }

                    case "bubbleSize":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                ser.BubbleSizesParseData = this.ReadRef(rdr);
                            }
                            break;
                        }

                    case "smooth":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) ser.Smooth = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "bubble3D":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) ser.Has3DEffect = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "shape":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A per-series bar shape overrides the group shape set in
                            // ReadBarChart.
                            if (val != null) ser.SetInternalBar3dShapeType(Aspose.Cells.OpenXML.OpenXMLUtil.Bar3DShapeTypeFromString(val));
                            break;
                        }

                    case "pictureOptions":
                        {
                            picFormatOption = this.ReadPictureOptions(rdr);
                            if (picFormatOption != null)
                            {
                                // The picture fill options go on the series area's texture fill,
                                // and are applied again after the loop.
                                ser.Area.FillFormat.TextureFill.PicFormatOption = picFormatOption;
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            if (idx != null)
            {
                // idx becomes SeriesIndex; without idx the series keeps the index it was created
                // with.
                ser.SeriesIndex = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(idx);
            }
            if(picFormatOption!=null)
            {
                ser.Area.FillFormat.TextureFill.PicFormatOption=picFormatOption;
            }

            if (order != null)
            {
                int orderVal = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(order);
                // order becomes Order, separate from SeriesIndex.
                ser.Order=orderVal;
            }
            // Filtered series are flagged and added to the filtered collection only. Normal series
            // are also added to _seriesReadOrderList, which DoAfterRead uses for legend entries.
            if (bFilteredSerFlag)
            {
                ser._isFiltered = true;
                this._chart.FilteredNSeries.AddReadSeries(ser);
            }
            else
            {
                this._chart.NSeries.AddReadSeries(ser);          
                _seriesReadOrderList.Add(ser);
            }
            return ser;
        }

        /// <exception cref="System.Exception"/>
        private void ReadFilterSer(Xml.XmlTextReader rdr, Charts.ChartGroup group)
        {
            // Reads a filtered-series container from the chart extLst; each ser inside becomes a
            // filtered series of the given group, which may be null.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "ser":
                        {
                            this.ReadSer(rdr, group,true);
                            
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadExtLst(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Walks a series extLst and passes each ext child to ReadSerExt; non-ext children are
            // skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "ext")
                {
                    ReadSerExt(rdr,ser);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadSerExt(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Only two ext uris are parsed; any other ext is kept as raw XML on the series and
            // consumed by ReadOuterXml. For the parsed ones, invertSolidFillFmt, datalabelsRange,
            // filteredCategoryTitle and formulaRef are read and other children are skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            var uri = rdr.GetAttribute("uri", null);
            switch (uri)
            {
                case "{6F2FDCE9-48DA-4B69-8628-5D25D57E5C99}":
                    break;
                case "{02D57815-91ED-43cb-92C2-25804820EDAC}":
                    break;
                default:
                    ser.OpenXmlKeepData.ExtLst.Add(rdr.ReadOuterXml());
                    return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "invertSolidFillFmt":
                        {
                            this.ReadInvertSolidFillFmt(rdr, ser);
                            break;
                        }
                    case "datalabelsRange":
                        ReadDatalabelsRange(rdr, ser);
                        break;
                    case "filteredCategoryTitle":
                        ReadFilteredCategoryTitle(rdr, ser);
                        break;
                    case "formulaRef":
                        ReadformulaRef(rdr, ser);
                        break;
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Reads the cell range shown as data label text. The formula goes into a new ChartData,
        /// and the cached strings go into its number list.
        /// </summary>
        private void ReadDatalabelsRange(Aspose.Cells.Xml.XmlTextReader rdr, Series ser)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            var chartData = new ChartData(_chart);
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "f":
                        {
                            var formula =  rdr.ReadStringElement();
                            // Empty or missing formulas are not parsed, because ParseChartData
                            // reads the first character unguarded.
                            if (!String.IsNullOrEmpty(formula)) ParseChartData(formula, chartData, _impData);
                        }
                        
                        break;
                    case "dlblRangeCache":
                        // The range cache is read as strings, not numbers.
                        ReadNumLit(rdr, chartData, true, false);
                        break;
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
               }
            }
            
            // The ChartData is attached even when neither f nor a cache appeared, and the labels
            // stop using automatic text.
            if (chartData != null)
            {
                ser.DataLabels.ChartData = chartData;
                ser.dataLabels.SetInnnerAutoText(false);

            }
        }
        /// <exception cref="System.Exception"/>
        private void ReadInvertSolidFillFmt(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Reads the fill used for inverted negative values; only an spPr child is used.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "spPr")
                {
                    this.ReadInvertSpPr(rdr, ser);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadFilteredCategoryTitle(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Reads the filtered category reference. The new ChartData is replaced by ReadRef's
            // result when a cat child exists; without one the series ends up with an empty
            // ChartData for its X values.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            ChartData chData = new ChartData(this._chart);
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "cat")
                {
                    chData = this.ReadRef(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
            ser.XValuesParseData = chData;
        }

        /// <exception cref="System.Exception"/>
        private void ReadformulaRef(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Reads a formula reference for the series name. Each non-empty sqref is parsed into
            // the name data, which is created on first need.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "sqref")
                {
                   string tmp =    rdr.ReadStringElement();
                    if (tmp != "") {
                        if (ser._nameParseData == null)
                            ser._nameParseData = new ChartData(this._chart);
                        ParseChartData(tmp, ser._nameParseData, this._impData);
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }
        /// <exception cref="System.Exception"/>
        private void ReadInvertSpPr(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Applies the solidFill color from the invert-fill spPr to the series' solid fill as
            // its back color.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "solidFill")
                {
                    InternalColor c = ImpColor.ReadColor(rdr);
                    // An automatic color is ignored, and so is any color when the series area's
                    // fill is not solid.
                    if (!c.InnerAuto && ser.Area.FillFormat.FillType == Aspose.Cells.Drawing.FillType.Solid)
                        ser.Area.FillFormat.SolidFill.BackInternalColor = c;
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.Drawing.PicFormatOption ReadPictureOptions(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Builds the picture fill options for a series or point. An empty element returns
            // null, so callers keep their current option.
            Aspose.Cells.Drawing.PicFormatOption picOption = new Aspose.Cells.Drawing.PicFormatOption();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "pictureFormat":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                                picOption.Type = Aspose.Cells.OpenXML.OpenXMLUtil.FillPictureTypeFromString(val);
                            break;
                        }
                    case "pictureStackUnit":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                                picOption.Scale = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(val);
                            break;
                        }
                    case "applyToFront":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // The three apply-to flags are parsed even without val, using
                            // GetBooleanValue's handling of null.
                            picOption.ApplyToFront = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }
                    case "applyToSides":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            picOption.ApplyToSides = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }
                    case "applyToEnd":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            picOption.ApplyToEnd = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return picOption;
        }

        /// <exception cref="System.Exception"/>
        private void ReadErrBars(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // Builds an error bar for the series; it is attached only after all children are read,
            // through SetErrorBar.
            Aspose.Cells.Charts.ErrorBar ebar = new Aspose.Cells.Charts.ErrorBar(ser);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "errDir":
                        {
                            System.String tmp = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Only "y" sets YDirection; "x" or a missing val give false.
                            if (tmp == "y")
                            {
                                ebar.YDirection = true;
                            }
                            else
                            {
                                ebar.YDirection = false;
                            }
                            break;
                        }

                    case "errBarType":
                        {
                            System.String tmp = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (tmp != null) ebar.SetInternalDisplayType(Aspose.Cells.OpenXML.OpenXMLUtil.ErrorBarDisplayTypeFromChartString(tmp));
                            break;
                        }

                    case "errValType":
                        {
                            System.String tmp = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (tmp != null) ebar.Type = Aspose.Cells.OpenXML.OpenXMLUtil.ErrorBarTypeFromChartString(tmp);
                            break;
                        }

                    case "plus":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // Custom plus and minus values are references read like series
                                // data.
                                ebar.PlusValueParseData = this.ReadRef(rdr);
                            }
                            break;
                        }

                    case "minus":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                ebar.MinusValueParseData = this.ReadRef(rdr);
                            }
                            break;
                        }

                    case "val":
                        {
                            System.String tmp = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // val is the fixed amount or percentage used by the non-custom error
                            // bar types.
                            if (tmp != null) ebar.Amount = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(tmp);
                            break;
                        }

                    case "noEndCap":
                        {
                            System.String tmp = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // noEndCap is stored inverted as ShowMarkerTTop: noEndCap true means
                            // no end cap.
                            if (tmp != null) ebar.ShowMarkerTTop = !Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmp);
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, ebar.ShapeProperties);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            ser.SetErrorBar(ebar);
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.Charts.ChartData ReadRef(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads the data source of cat, val, xVal, yVal, bubbleSize, plus or minus, and
            // returns the last source found, or null when there is none. It calls Read without
            // checking for an empty element, so the callers in ReadSer and ReadErrBars skip empty
            // elements before calling it.
            Aspose.Cells.Charts.ChartData data = null;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "numRef":
                    case "strRef":
                    case "multiLvlStrRef":
                        {
                            // Reference forms keep both the formula and its cache; see ReadRefSub.
                            data = Aspose.Cells.OpenXML.ImpChart.ReadRefSub(rdr, this._chart, this._impData);
                            break;
                        }

                    case "numLit":
                        {
                            // Literal forms have no formula; their points go straight into the
                            // number list, as numbers for numLit and as strings for strLit.
                            data = new Aspose.Cells.Charts.ChartData(this._chart);
                            ReadNumLit(rdr, data, false, true);
                            break;
                        }

                    case "strLit":
                        {
                            data = new Aspose.Cells.Charts.ChartData(this._chart);
                            ReadNumLit(rdr, data, true, true);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return data;
        }

        /// <exception cref="System.Exception"/>
        private static Aspose.Cells.Charts.ChartData ReadRefSub(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Chart chart, Aspose.Cells.OpenXML.DataImpWhole impData)
        {
            // Reads a numRef, strRef, multiLvlStrRef or txData into a new ChartData bound to
            // chart. An empty element returns null. The formula and each cache are stored on the
            // same object, so a reference keeps its cached values next to its parsed formula.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            Aspose.Cells.Charts.ChartData data = new Aspose.Cells.Charts.ChartData(chart);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "f":
                        {
                            // Empty formulas are not parsed, because ParseChartData reads the
                            // first character unguarded.
                            System.String tmp = rdr.ReadStringElement();
                            if (tmp != "") {
                                ParseChartData(tmp, data, impData);
                            }
                            break;
                        }

                    case "numCache":
                        {
                            ReadNumLit(rdr, data, false, false);
                            break;
                        }

                    case "strCache":
                        {
                            ReadNumLit(rdr, data, true, false);
                            break;
                        }

                    case "multiLvlStrCache":
                        {
                            ReadMultiLvlLit(rdr, data);
                            break;
                        }

                    case "v":
                        {
                            // A lone v child becomes a one-item number list, replacing any earlier
                            // list.
                            ArrayList l = new ArrayList();
                            l.Add(rdr.ReadStringElement());
                            data.NumberList = l;
                            break;
                        }

                    case "extLst":
                        {
                            // The extLst of a reference can carry a formula reference or full
                            // reference; see ReadMultiLvlStrRefExt.
                            ReadMultiLvlStrRefExt(rdr, data, impData);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return data;
        }

        /// <exception cref="System.Exception"/>
        private int ReadLvL(Aspose.Cells.Xml.XmlTextReader rdr, int level, System.Collections.ArrayList retList)
        {
            level++;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return level;
            }
            rdr.Read();
            int prePtIdx = -1;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "pt")
                {
                    System.String v = null;
                    int idx = rdr.GetAttributeIntValue("idx", (System.Collections.IDictionary)(null), 0);
                    rdr.Read();
                    while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                    {
                        if (rdr.LocalName == "v")
                        {
                            v = rdr.ReadStringElement();
                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                    if (idx >= retList.Count)
                    {
                        for (int i = retList.Count - 1; i < idx; i++)
                        {
                            retList.Add("");
                        }
                    }
                    if ((idx - prePtIdx) > 1)
                    {
                        for (int i = prePtIdx + 1; i < idx; i++)
                        {
                            if (level > 0)
                            {
                                retList[i] = ((System.String)retList[i]) + "\n";
                            }
                        }
                    }
                    if (level > 0)
                    {
                        retList[idx] = ((System.String)retList[idx]) + "\n";
                    }
                    if (v != null)
                    {
                        retList[idx] = ((System.String)retList[idx]) + v;
                    }
                    prePtIdx = idx;
                }
                else
                {
                    rdr.Skip();
                }
            }
            return level;
        }

        /// <exception cref="System.Exception"/>
        private static void ReadMultiLvlLit(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.ChartData chartData)
        {
            // Reads a multi-level string cache into one string per point, joining the levels with
            // newlines. Each lvl adds its text after the earlier levels. For example level 0
            // "Jan","Feb" and level 1 "Q1" on point 1 give "Jan\n" and "Feb\nQ1", and trailing
            // newlines are trimmed to "Jan". The list is rebuilt after every child element, so the
            // value left is the one built after the last child.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            int ptCount = 0;
           
            ArrayList retList = new ArrayList();

            int level =-1;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                   
                    case "lvl":
                        {
                            // level counts lvl elements from 0, so the first level adds no newline
                            // and every later level starts its text on a new line.
                            level++;
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                                continue;
                            }
                            rdr.Read();
                            int prePtIdx = -1;
                            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                            {
                                if (rdr.LocalName == "pt")
                                {
                                    System.String v = null;
                                    int idx = rdr.GetAttributeIntValue("idx", (System.Collections.IDictionary)(null), 0);

                                    // A pt with no children keeps v null but still takes part in
                                    // padding and newline handling.
                                    if (rdr.IsEmptyElement)
                                    {
                                        rdr.Skip();
                                    }
                                    else
                                    {
                                        rdr.Read();
                                        while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                                        {
                                            if (rdr.LocalName == "v")
                                            {
                                                v = rdr.ReadStringElement();
                                            }
                                            else
                                            {
                                                rdr.Skip();
                                            }
                                        }
                                    }

                                    // Grows the list until idx is a valid position: the loop runs
                                    // from Count minus 1 up to idx, adding idx minus Count plus 1
                                    // entries. For example Count 2 and idx 4 add three entries,
                                    // giving Count 5.
                                    if (idx >= retList.Count)
                                    {
                                        for (int i = retList.Count - 1; i < idx; i++)
                                        {
                                            retList.Add("");
                                        }
                                    }
                                    // Points skipped inside a deeper level still get a newline, so
                                    // their later levels stay on the right line; points after the
                                    // last pt of a level are not padded.
                                    if ((idx - prePtIdx) > 1)
                                    {
                                        for (int i = prePtIdx + 1; i < idx; i++)
                                        {
                                            if (level > 0)
                                            {
                                                retList[i] = ((System.String)retList[i]) + "\n";
                                            }
                                        }
                                    }
                                    if (level > 0)
                                    {
                                        retList[idx] = ((System.String)retList[idx]) + "\n";
                                    }
                                    if (v != null)
                                    {
                                        retList[idx] = ((System.String)retList[idx]) + v;
                                    }
                                    prePtIdx = idx;
                                }
                                else
                                {
                                    rdr.Skip();
                                }
                            }
                        }
                        break;
                    case "ptCount":
                        {
                            // ptCount adds that many empty strings, so when it comes first the
                            // later pt entries only overwrite them.
                            ptCount = rdr.GetAttributeIntValue("val", null, 0);

                            for (int i = 0; i < ptCount; i++)
                            {
                                retList.Add("");
                            }
                            rdr.Skip();
                        }
                        break;
                    default:
                        {
                            rdr.Skip();
                        }
                        break;
                }
                ArrayList nums = new ArrayList();
                for (int i = 0; i < retList.Count; i++)
                {
                    nums.Add(RemoveLastChars((System.String)retList[i], '\n'));
                }
                chartData.NumberList = nums;
            }
        }

        /// <summary>
        /// Reads the extLst of a reference. Only the ext with the one uri tested here is parsed,
        /// through ReadFormulaRef; every other child is skipped without being kept.
        /// </summary>
        private static void ReadMultiLvlStrRefExt(Xml.XmlTextReader rdr, ChartData chartData, DataImpWhole impData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                var ln= rdr.LocalName;
                if (ln == "ext")
                {
                    var uri = rdr.GetAttribute("uri", null);
                    if (uri == "{02D57815-91ED-43cb-92C2-25804820EDAC}")
                    {
                        ReadFormulaRef(rdr, chartData,impData);
                        continue;
                    }
                    
                }
                rdr.Skip();
                
            }
        }
        /// <summary>
        /// Reads formulaRef or fullRef wrappers and parses each sqref into the ChartData. A fullRef
        /// also sets isfullRef and keeps the raw text in fullRef, and its parsed form goes to
        /// ByteValuesForFullRef instead of ByteValues.
        /// </summary>
        private static void ReadFormulaRef(Xml.XmlTextReader rdr, ChartData chartData, DataImpWhole impData)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                var isFullRef = rdr.LocalName == "fullRef";
                if (rdr.LocalName == "formulaRef" || isFullRef)
                {

                    if (rdr.IsEmptyElement)
                    {
                        rdr.Skip();
                        continue;
                    }

                    rdr.Read();

                    while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                    {

                        if (rdr.LocalName == "sqref")
                        {
                            var tmp = rdr.ReadStringElement();

                            // The fullRef text is stored even when empty, but only a non-empty one
                            // is parsed.
                            if (isFullRef)
                            {
                                chartData.isfullRef = true;
                                chartData.fullRef = tmp;
                            }

                            if (!String.IsNullOrEmpty(tmp))
                                ParseChartData(tmp, chartData, impData, isFullRef);

                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }
        /// <summary>
        /// Removes every trailing copy of removeChar; for example "a\n\n" becomes "a" and "\n\n"
        /// becomes an empty string. Characters inside the string are kept.
        /// </summary>
        private static System.String RemoveLastChars(System.String str, char removeChar)
        {
            System.String tmp = str;
            while (tmp.Length > 0 && tmp[tmp.Length - 1] == removeChar)
            {
                tmp = tmp.Substring(0, tmp.Length - 1);
            }
            return tmp;
        }

        /// <exception cref="System.Exception"/>
        private static void ReadNumLit(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.ChartData chartData, bool isStr, bool isLit)
        {
            // Reads a numeric or string cache or literal into chartData's number list. Points are
            // placed by their idx, and the gaps hold "" for strings or null for numbers. For
            // example a numeric cache with ptCount 3 and points idx 0 "1.5" and idx 2 "abc" gives
            // [1.5, null, "abc"]. Text that is not an invariant-culture number stays a string even
            // in a numeric cache.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            int ptCount = 0;
            System.Collections.ArrayList nums = new System.Collections.ArrayList();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "pt")
                {
                    System.Object obj = null;
                    int idx = rdr.GetAttributeIntValue("idx", null, 0);
                    // An empty pt is skipped and leaves obj null, so that slot is set to null even
                    // in a string cache.
                    bool ptEmpty = rdr.IsEmptyElement;
                    if (ptEmpty)
                        rdr.Skip();
                    else
                        rdr.Read();

                    while (!ptEmpty && (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                    {
                        if (rdr.LocalName == "v")
                        {
                            System.String v = rdr.ReadStringElement();
                            obj = v;
                            if (!isStr && NumberHelper.IsInvariantCultureNumber(v))
                                obj = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(v);
                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                    // The same padding as in ReadMultiLvlLit: adds idx minus Count plus 1
                    // placeholders so nums[idx] exists.
                    if (idx >= nums.Count)
                    {
                        for (int i = nums.Count - 1; i < idx; i++)
                        {
                            nums.Add(isStr ? "" : (System.Object)null);
                        }
                    }
                    nums[idx] = obj;
                }
                else if (rdr.LocalName == "formatCode")
                {
                    String formatStr = rdr.ReadStringElement();
                    // The cache's format code is stored on the ChartData as read.
                    chartData.FormatCode = formatStr;
                }
                else if (rdr.LocalName == "ptCount")
                {
                    ptCount = rdr.GetAttributeIntValue("val", (System.Collections.IDictionary)(null), 0);
                    // ptCount placeholders are added to whatever the list already holds, so a
                    // ptCount that comes after pt elements makes the list longer than ptCount.
                    for (int i = 0; i < ptCount; i++)
                    {
                        nums.Add(isStr ? "" : (System.Object)null);
                    }
                    rdr.Skip();
                }
                else if (rdr.LocalName == "extLst")
                {
                    // A cache extLst is kept only as raw XML on the ChartData.
                    chartData.ExtLst = rdr.ReadOuterXml();
                }
                else
                {
                    rdr.Skip();
                }
            }
            // The list replaces any number list set earlier on this ChartData.
            chartData.NumberList = (nums);
        }

        /// <exception cref="System.Exception"/>
        private void ReadTrendLine(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // Builds a trendline for the series and adds it after all children are read, so
            // trendlines are added in file order, the order DoAfterRead numbers them in.
            Aspose.Cells.Charts.Trendline tl = new Aspose.Cells.Charts.Trendline(ser);
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "name":
                        {
                            tl.Name = rdr.ReadStringElement();
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, tl.ShapeProperties);
                            }
                            break;
                        }

                    case "trendlineType":
                        {
                            System.String type = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // trendlineType maps to the trendline type, for example linear,
                            // exponential or moving average.
                            if (type != null) tl.SetInternalType(Aspose.Cells.OpenXML.OpenXMLUtil.TrendlineTypeFromChartTrendlineTypeString(type));
                            break;
                        }

                    case "order":
                        {
                            System.String order = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (order != null) tl.Order = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(order);
                            break;
                        }

                    case "period":
                        {
                            System.String period = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // period and backward are set through internal setters, while the
                            // other values go through public properties.
                            if (period != null) tl.SetInnerPeriod(Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(period));
                            break;
                        }

                    case "forward":
                        {
                            System.String forward = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (forward != null) tl.Forward = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(forward);
                            break;
                        }

                    case "backward":
                        {
                            System.String backward = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (backward != null) tl.SetInnerBackward(Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(backward));
                            break;
                        }

                    case "intercept":
                        {
                            System.String intercept = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (intercept != null) tl.Intercept = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(intercept);
                            break;
                        }

                    case "dispEq":
                        {
                            System.String dispEq = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (dispEq != null) tl.DisplayEquation = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(dispEq);
                            break;
                        }

                    case "dispRSqr":
                        {
                            System.String dispRSqr = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (dispRSqr != null) tl.DisplayRSquared = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(dispRSqr);
                            break;
                        }

                    case "trendlineLbl":
                        {
                            // The trendline label reuses the data-label type; see
                            // ReadTrendLineLabel.
                            this.ReadTrendLineLabel(rdr, tl.DataLabels);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            ser.TrendLines.Add(tl);
        }

        /// <exception cref="System.Exception"/>
        private void ReadTrendLineLabel(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DataLabels labels)
        {
            // Reads a trendline label into labels. Nothing is read when the element is empty or
            // labels is null. When txPr appears without numFmt, the number setting is marked as
            // set, just as ReadOneDataLabel does for point labels.
            if (rdr.IsEmptyElement || labels == null)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            bool isSetNumFormat = false;
            bool isNumberSet = false;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "numFmt":
                        {
                            isSetNumFormat = true;
                            System.String format = rdr.GetAttribute("formatCode", null);
                            if (format != null)
                            {
                                // formatCode and sourceLinked are optional attributes of the same
                                // numFmt element and are applied independently.
                                labels.SetInternalFormat(format);
                            }
                            format = rdr.GetAttribute("sourceLinked", null);
                            if (format != null)
                            {
                                labels.SetInternalNumberFormatLinked(Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(format));
                            }
                            rdr.Skip();
                            break;
                        }

                    case "txPr":
                        {
                            isNumberSet = true;
                            Aspose.Cells.OpenXML.DataTx txInfo = ReadTxPr(rdr, this._chart);
                            txInfo.SetDataToDataLabels(labels, _worksheets);
                            break;
                        }

                    case "tx":
                        {
                            Aspose.Cells.OpenXML.DataTx tx = ReadTx(rdr, this._chart, this._impData);
                            if (tx != null)
                            {
                                tx.SetDataToDataLabels(labels, _worksheets);
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, labels.ShapeProperties);
                            }
                            break;
                        }

                    case "layout":
                        {
                            Aspose.Cells.OpenXML.DataLayout layout = this.ReadLayout(rdr);
                            if (layout != null)
                            {
                                layout.SetDataToDataLabels(this._chart, labels);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }

            if (!isSetNumFormat && isNumberSet)
            {
                labels.IsNumberSet = true;
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadDataLabels(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DataLabels labels, Aspose.Cells.Charts.Series ser, bool ext)
        {
            // Reads a dLbls element for a group (ser null) or a series. With ext true it is
            // reading the same labels from the extension ext found by ReadDataLabelsExtLst, and
            // then spPr is only searched for a label shape and per-point inheritance is not run.
            // For series labels, each dLbl is kept as inner XML, parsed into a point's labels, and
            // after the loop given the series settings it did not set itself.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            System.Collections.ArrayList dlbls = new System.Collections.ArrayList();
            System.Collections.ArrayList dlblsXml = new System.Collections.ArrayList();
            bool numFmtSet = false;
            bool hasSpPr = false;
            bool separatorSet = false;
            Aspose.Cells.OpenXML.DataTx serTx = null;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "dLbl":
                        {
                            if (ser == null)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // The inner XML is kept because InheritSeriesLabels later checks
                                // which child element names the point used.
                                System.String dLblXml = rdr.ReadInnerXml();
                                Aspose.Cells.Charts.DataLabels lb = ReadOneDataLabel(new Aspose.Cells.Xml.XmlTextReader(dLblXml, false), ser, null, false);
                                dlbls.Add(lb);
                                dlblsXml.Add(dLblXml);
                            }
                            break;
                        }

                    case "numFmt":
                        {
                            numFmtSet = true;
                            System.String format = rdr.GetAttribute("formatCode", null);
                            if (format != null)
                            {
                                labels.SetInternalFormat(format);
                            }
                            format = rdr.GetAttribute("sourceLinked", null);
                            if (format != null)
                            {
                                labels.SetInternalNumberFormatLinked(Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(format));
                            }
                            rdr.Skip();
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                hasSpPr = true;
                                // Series spPr is read only once: if the labels already have shape
                                // properties, a later spPr is skipped. hasSpPr is still set so
                                // point labels can copy the series spPr.
                                if (!ext && labels.GetInternalShapeProperties() == null)
                                {
                                    this.ReadSpPr(rdr, labels.ShapeProperties);
                                }
                                else if (ext)
                                {
                                    ReadPrstGeom(rdr, labels);
                                }
                                else
                                {
                                    rdr.Skip();
                                }
                            }

                            break;
                        }

                    case "txPr":
                        {
                            // The series text properties are kept so InheritSeriesLabels can apply
                            // them to point labels that have no txPr or spPr.
                            serTx = ReadTxPr(rdr, this._chart);
                            serTx.SetDataToDataLabels(labels, _worksheets);
                            break;
                        }

                    case "dLblPos":
                        {
                            System.String position = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (position != null)
                            {
                                labels.SetInternalLabelPosition(Aspose.Cells.OpenXML.OpenXMLUtil.LabelPositionTypeFromChartDLblPosString(position));
                            }
                            break;
                        }

                    case "delete":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) labels.IsDeleted = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "showLegendKey":
                        {
                            System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((tmpVal != null))
                            {
                                bool tmpBVal = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                labels.SetInternalLegendKeyShown(tmpBVal);
                            }
                            break;
                        }

                    case "showVal":
                        {
                            System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((tmpVal != null))
                            {
                                bool tmpBVal = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                labels.SetInternalShown(Aspose.Cells.Charts.LabelSetType.Value, tmpBVal);
                            }
                            break;
                        }

                    case "showBubbleSize":
                        {
                            String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);

                            // The labels != null test here is redundant with the labels used in
                            // the other cases, but it changes nothing for a non-null argument.
                            if (tmpVal != null && labels != null)
                            {
                                bool tmpBVal = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                labels.ShowBubbleSize = tmpBVal;
                            }

                            break;
                        }

                    case "showCatName":
                        {
                            System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((tmpVal != null))
                            {
                                bool tmpBVal = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                labels.SetInternalShown(Aspose.Cells.Charts.LabelSetType.CategoryName, tmpBVal);
                            }
                            break;
                        }

                    case "showSerName":
                        {
                            System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((tmpVal != null))
                            {
                                bool tmpBVal = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                labels.SetInternalShown(Aspose.Cells.Charts.LabelSetType.SeriesName, tmpBVal);
                            }
                            break;
                        }

                    case "showPercent":
                        {
                            System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((tmpVal != null))
                            {
                                bool tmpBVal = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                labels.SetInternalShown(Aspose.Cells.Charts.LabelSetType.Percentage, tmpBVal);
                            }
                            break;
                        }

                    case "separator":
                        {
                            // Whitespace is kept while reading the separator, so values like ", "
                            // or a single space survive. Afterwards the handling is set to None,
                            // not restored to its earlier value.
                            rdr.WhitespaceHandling = WhitespaceHandling.All;
                            System.String sep = rdr.ReadStringElement();
                            if (sep != null)
                            {
                                separatorSet = true;
                                labels.SeparatorValue = sep;
                            }
                            rdr.WhitespaceHandling = WhitespaceHandling.None;
                            break;
                        }

                    case "showLeaderLines":
                        {
                            // For group-level labels, showLeaderLines goes to the group that owns
                            // the labels; if the parent is not a ChartGroup, the element is
                            // skipped. For series labels, it goes to the series.
                            if (ser == null)
                            {
                                Aspose.Cells.Charts.ChartGroup grp = (labels.Parent as Aspose.Cells.Charts.ChartGroup);
                                if (grp != null)
                                {
                                    System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                                    grp.HasLeaderLines = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                                }
                                else
                                {
                                    rdr.Skip();
                                }
                            }
                            else
                            {
                                System.String tmpVal = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                                ser.HasLeaderLines = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(tmpVal);
                            }
                            break;
                        }

                    case "showDataLabelsRange":
                        {
                            String labelRange = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            labels.ShowCellRange = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(labelRange, false);
                            break;
                        }

                    case "leaderLines":
                        {
                            if (ser == null)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // Leader line formatting is stored on the series' group, so every
                                // series of a group shares it.
                                this.ReadSpPrParent(rdr, ser.ChartGroup.LeaderLinesShapeProperties);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            // Extensions inside dLbls either re-enter this method with ext true or
                            // are kept as raw XML on the labels.
                            ReadDataLabelsExtLst(rdr, ser, labels);
                            break;
                        }
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // Inheritance runs only on the main pass, in the order the dLbl elements were read.
            if (!ext)
            {
                for (int i = 0; i < dlbls.Count; i++)
                {
                    Aspose.Cells.Charts.DataLabels dlb = (Aspose.Cells.Charts.DataLabels)dlbls[i];
                    System.String dlbXml = (System.String)dlblsXml[i];
                    this.InheritSeriesLabels(dlbXml, labels, dlb, hasSpPr, numFmtSet, separatorSet, serTx);
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadDataLabelsExtLst(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser, Aspose.Cells.Charts.DataLabels labels)
        {
            // Walks a dLbls extLst. The ext with the one uri tested here is read again into the
            // same labels with ext true; other ext children are stored as raw XML in
            // labels.ExtLst, which is created on first need.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "ext")
                {
                    var uri = rdr.GetAttribute("uri", null);
                    if (uri == "{CE6537A1-D6FC-4f65-9D91-7224C49458BB}")
                    {
                        ReadDataLabels(rdr, labels, ser, true);
                    }
                    else
                    {
                        if (labels.ExtLst == null) labels.ExtLst = new ArrayList();
                        labels.ExtLst.Add(rdr.ReadOuterXml());
                    }
                    
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.Charts.DataLabels ReadOneDataLabel(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser, Aspose.Cells.Charts.DataLabels labels, bool ext)
        {
            // Reads one dLbl. On the main pass labels starts null and comes from the point named
            // by idx. When called from ReadDataLabelExt with ext true, the given labels are
            // updated and returned without the idx check. An empty element returns labels in ext
            // mode and null otherwise.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return (ext ? labels : null);
            }

            Aspose.Cells.Charts.ChartPoint point = null;
            rdr.Read();
            bool numFmtSet = false;
            bool txPrSet = false;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "idx":
                        {
                            System.String idx = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (idx != null)
                            {
                                int idxVal = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(idx);
                                // The point is looked up, or created, by index through the series
                                // point collection, and its labels become the target for every
                                // later child.
                                point = ser.Points.GetReadPointDichotomy(idxVal);
                                labels = point.DataLabels;
                            }
                            break;
                        }

                    case "delete":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                labels.IsDeleted = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            }
                            else
                            {
                                // A delete element without val counts as deleted.
                                labels.IsDeleted = true;
                            }
                            break;
                        }

                    case "numFmt":
                        {
                            numFmtSet = true;
                            // Any numFmt marks the point's number format as explicitly set, even
                            // when its attributes are missing.
                            labels.IsNumberSet = true;
                            System.String formatCode = rdr.GetAttribute("formatCode", null);
                            if (formatCode != null)
                            {
                                labels.SetInternalFormat(formatCode);
                            }
                            formatCode = rdr.GetAttribute("sourceLinked", null);
                            if (formatCode != null)
                            {
                                labels.SetInternalNumberFormatLinked(Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(formatCode));
                            }
                            rdr.Skip();
                            break;
                        }

                    case "showLegendKey":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((val != null) && (labels != null))
                            {
                                labels.ShowLegendKey = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            }
                            break;
                        }

                    case "showVal":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((val != null) && (labels != null))
                            {
                                labels.ShowValue = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            }
                            break;
                        }

                    case "showBubbleSize":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);

                            if (val != null && labels != null)
                            {
                                labels.ShowBubbleSize = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            }

                            break;
                        }

                    case "showCatName":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((val != null) && (labels != null))
                            {
                                labels.ShowCategoryName = (Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val));
                            }
                            break;
                        }

                    case "showSerName":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((val != null) && labels != null) labels.ShowSeriesName = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "showPercent":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if ((val != null) && (labels != null))
                            {
                                labels.ShowPercentage = (Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val));
                            }
                            break;
                        }
                    case "showDataLabelsRange":
                        {
                            String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (labels != null)
                            {
                                labels.ShowCellRange = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val, false);
                            }

                            break;
                        }
                    case "separator":
                        {
                            rdr.WhitespaceHandling = WhitespaceHandling.All;
                            System.String separator = rdr.ReadStringElement();
                            if ((separator != null) && (labels != null))
                            {
                                labels.SeparatorValue = separator;
                            }
                            rdr.WhitespaceHandling = WhitespaceHandling.None;
                            break;
                        }

                    case "txPr":
                        {
                            txPrSet = true;
                            Aspose.Cells.OpenXML.DataTx tx = ReadTxPr(rdr, this._chart);
                            if (labels != null)
                            {
                                tx.SetDataToDataLabels(labels, _worksheets);
                            }

                            break;
                        }

                    case "tx":
                        {
                            Aspose.Cells.OpenXML.DataTx tx = ReadTx(rdr, this._chart, this._impData);
                            if ((tx != null) && (labels != null))
                            {
                                tx.SetDataToDataLabels(labels, _worksheets);
                            }
                            break;
                        }

                    case "dLblPos":
                        {
                            System.String position = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (position != null)
                            {
                                labels.SetInternalLabelPosition(Aspose.Cells.OpenXML.OpenXMLUtil.LabelPositionTypeFromChartDLblPosString(position));
                                // The file position is also kept as the original position.
                                labels.OriginalLabelPosition = labels.Position;
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // In ext mode the spPr only carries the label shape, read by
                                // ReadPrstGeom.
                                if (!ext)
                                {
                                    this.ReadSpPr(rdr, labels.ShapeProperties);
                                }
                                else
                                {
                                    ReadPrstGeom(rdr, labels);
                                }
                            }
                            break;
                        }

                    case "layout":
                        {
                            // Layout is only read when a series is known; ext mode uses a separate
                            // setter for the extension layout.
                            if (ser == null)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                Aspose.Cells.OpenXML.DataLayout layout = this.ReadLayout(rdr);
                                if (layout != null)
                                {
                                    if (!ext)
                                    {
                                        layout.SetDataToDataLabels(this._chart, labels);
                                    }
                                    else
                                    {
                                        layout.SetDataToDataLabelsExt(_chart, labels);
                                    }
                                }
                            }
                            break;
                        }

                    case "dlblFieldTable":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // The field table lists the text fields used in custom label text;
                                // see ReadlblFieldTable.
                                ReadlblFieldTable(rdr, labels.DataLabelFieldTable);
                            }
                            break;
                        }

                    case "extLst":
                        {
                            // Point-level extensions re-enter this method with ext true through
                            // ReadDataLabelExt.
                            ReadDataLabelExt(rdr, ser, labels);
                            break;
                        }
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            if (ext)
            {
                return labels;
            }
            // Without an idx child a point label has nowhere to go, so an InvalidData exception
            // naming dLbl is thrown.
            if (labels == null)
            {
                ThrowMissIdxException("dLbl");
            }
            else
            {
                // As with trendline labels, txPr without numFmt marks the number format as set.
                if (!numFmtSet && txPrSet)
                {
                    labels.IsNumberSet = true;
                }
            }
            return labels;
        }
        /// <summary>
        /// Walks a dLbl extLst: the ext with the one uri tested here is read into the same labels
        /// in ext mode, and every other child is skipped without being kept.
        /// </summary>
        private void ReadDataLabelExt(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser, Aspose.Cells.Charts.DataLabels labels)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "ext")
                {
                    var uri = rdr.GetAttribute("uri", null);
                    if (uri == "{CE6537A1-D6FC-4f65-9D91-7224C49458BB}")
                    {
                        ReadOneDataLabel(rdr, ser, labels, true);
                        
                    }
                    else
                    {
                        rdr.Skip();
                    }

                }
                else
                {
                    rdr.Skip();
                }
            }
        }
        /// <exception cref="System.Exception"/>
        private void ReadlblFieldTable(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DataLabelFieldTable dataLabelFieldTable)
        {
            // Reads the dlblFieldTable of a point label and adds one entry per dlblFTEntry; other
            // children are skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "dlblFTEntry")
                {
                    ReadDlblFTEntry(rdr, dataLabelFieldTable);
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Builds one field table entry from its text-field GUID, its formula and its cache. The
        /// ChartData is attached even when neither f nor cache appeared.
        /// </summary>
        private void ReadDlblFTEntry(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DataLabelFieldTable dataLabelFieldTable)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
           
            rdr.Read();
            var dataLabelFieldTableEntry = new Aspose.Cells.Charts.DataLabelFieldTableEntry();
            var chartData = new ChartData(_chart);
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "txfldGUID":
                        {
                            var guid = rdr.ReadStringElement();
                            dataLabelFieldTableEntry.TxfldGuid = guid;
                            break;
                        }
                    case "f":
                        {
                            var formula = rdr.ReadStringElement();
                            if (!String.IsNullOrEmpty(formula)) ParseChartData(formula, chartData, _impData);
                        }
                        break;
                    case "dlblFieldTableCache":
                        // The field cache is read as strings.
                        ReadNumLit(rdr, chartData, true, false);
                        break;
                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            dataLabelFieldTableEntry.ChartData = chartData;
            dataLabelFieldTable.Add(dataLabelFieldTableEntry);
            
        }

        /// <summary>
        /// Gives a point label the series-level settings it did not set itself. It decides by
        /// searching the point's raw inner XML for element names, so a name found anywhere in that
        /// text counts as set. hasReadTxPrOrSpPr is true when neither "txPr" nor "spPr" occurs in
        /// it.
        /// </summary>
        private void InheritSeriesLabels(string pointDlblXml, Aspose.Cells.Charts.DataLabels serDls, Aspose.Cells.Charts.DataLabels pointDls, bool hasSpPr, bool hasNumFmt, bool hasSeparator, Aspose.Cells.OpenXML.DataTx seriesTx)
        {
            bool hasReadTxPrOrSpPr = pointDlblXml.IndexOf("txPr") < 0 && pointDlblXml.IndexOf("spPr") < 0;

            // Fill, text and number format are inherited only by points that set neither txPr nor
            // spPr.
            if (hasReadTxPrOrSpPr && hasSpPr)
            {
                pointDls.CopySpPr(serDls, null);
            }
            if (hasReadTxPrOrSpPr && seriesTx != null)
            {
                seriesTx.SetDataToDataLabels(pointDls, _worksheets);
            }
            
            // The number format is copied only when the point has no numFmt and the series had
            // one.
            if (hasReadTxPrOrSpPr && pointDlblXml.IndexOf("numFmt") < 0 && hasNumFmt)
            {
                pointDls.CopyShowNumberFormat(serDls);
            }
            // Show flags and position are copied as a set, and only when the point sets none of
            // showLegendKey, showVal, showBubbleSize, showCatName, showSerName, showPercent or
            // dLblPos; one of them is enough to keep all series flags off this point.
            if (pointDlblXml.IndexOf("showLegendKey") < 0 && pointDlblXml.IndexOf("showVal") < 0 && pointDlblXml.IndexOf("showBubbleSize") < 0 && pointDlblXml.IndexOf("showCatName") < 0 && pointDlblXml.IndexOf("showSerName") < 0 && pointDlblXml.IndexOf("showPercent") < 0 && pointDlblXml.IndexOf("dLblPos") < 0)
            {
                pointDls.CopyShowProperties(serDls);
            }
            if ((pointDlblXml.IndexOf("separator") < 0) && hasSeparator)
            {
                pointDls.CopySeparator(serDls);
            }
            // A label shape is inherited only when the point has no prstGeom and the series shape
            // is not None. The series adjust values are added after any values the point already
            // holds.
            if (pointDlblXml.IndexOf("prstGeom") < 0 && serDls.ShapeType != Aspose.Cells.Charts.LabelShapeType.None)
            {
                pointDls.ShapeType = serDls.ShapeType;
                if (serDls.GetInternalShapeAdjustValues() != null)
                {
                    for (int i = 0; i < serDls.ShapeAdjustValues.Count; i++)
                    {
                        pointDls.ShapeAdjustValues.Add(serDls.ShapeAdjustValues[i]);
                    }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadPrstGeom(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DataLabels labels)
        {
            // Reads the label callout shape from an spPr in extension mode. prstGeom sets
            // ShapeType and its avLst supplies adjust values; other spPr children are skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "prstGeom")
                {
                    System.String prst = rdr.GetAttribute("prst", null);
                    if (prst != null)
                    {
                        labels.ShapeType = Aspose.Cells.OpenXML.OpenXMLUtil.DataLabelShapeTypeFromString(prst);
                    }
                    if (rdr.IsEmptyElement)
                    {
                        rdr.Skip();
                    }
                    else
                    {
                        rdr.Read();
                        while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                        {
                            if (rdr.LocalName == "avLst")
                            {
                                this.ReadAvLst(rdr, labels);
                            }
                            else
                            {
                                rdr.Skip();
                            }
                        }
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadAvLst(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DataLabels labels)
        {
            // Adds one ShapeGuide per gd element that has both name and fmla; an incomplete gd is
            // ignored.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "gd":
                        {
                            System.String nm = rdr.GetAttribute("name", null);
                            System.String val = rdr.GetAttribute("fmla", null);
                            if ((nm != null) && (val != null))
                            {
                                Aspose.Cells.Drawing.ShapeGuide g = new Aspose.Cells.Drawing.ShapeGuide(nm, val);
                                labels.ShapeAdjustValues.Add(g);
                            }
                            rdr.Skip();
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadDPt(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Reads one dPt into a new ChartPoint and inserts it into the series. idx is required,
            // and a missing one throws an InvalidData exception naming dpt. The explosion element
            // counts as present even without val, which keeps the point from taking the series
            // explosion.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            Aspose.Cells.Charts.ChartPoint point = new Aspose.Cells.Charts.ChartPoint(ser, 0);
            System.String idx = null;
            rdr.Read();
            bool isExplode = false;
            Aspose.Cells.Drawing.PicFormatOption picOption = null;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "idx":
                        {
                            idx = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "explosion":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                // With a val the point gets that explosion; without one it keeps
                                // its starting value.
                                point.Explosion = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            }
                            isExplode = true;
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, point.ShapeProperties);
                            }
                            break;
                        }

                    case "invertIfNegative":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            point.Area.InvertIfNegative = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);
                            break;
                        }

                    case "marker":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                // As in ReadSer, the marker's shadow flag becomes the point's
                                // Shadow.
                                point.Shadow = this.ReadMarker(rdr, point.Marker);
                            }
                            break;
                        }

                    case "pictureOptions":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                picOption = ReadPictureOptions(rdr);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            if (idx == null)
            {
                ThrowMissIdxException("dpt");
            }
            int iidx = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(idx);
            if (!isExplode)
            {
                // Points without their own explosion take the series value, which is already set
                // because explosion comes before dPt in the series schema.
                point.Explosion = (ser.Explosion);
            }
            point.Index = iidx;
            if (picOption != null)
            {
                point.Area.FillFormat.TextureFill.PicFormatOption = picOption;
            }
            // The point is inserted only after idx is known, since InsertPoint needs the final
            // Index.
            ser.Points.InsertPoint(point);
        }

        /// <exception cref="System.Exception"/>
        private bool ReadMarker(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Marker marker)
        {
            // Reads marker symbol, size and formatting into the given marker. It returns the
            // marker shape properties' Shadow2003 flag, or false for an empty element.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return false;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "symbol":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                // symbol maps to a marker style, for example "none" to None, which
                                // CheckMarkerType and ReadLineChart then test.
                                marker.MarkerStyle = Aspose.Cells.OpenXML.OpenXMLUtil.ChartMarkerTypeFromChartMarkerStyleStrings(val);
                            }
                            break;
                        }

                    case "size":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null)
                            {
                                marker.MarkerSize = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val);
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, marker.ShapeProperties);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return marker.ShapeProperties.Shadow2003;
        }

        /// <exception cref="System.Exception"/>
        private void ReadSerTx(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Reads the series name from a literal v or a strRef. A literal is read with
            // whitespace kept, and the earlier whitespace setting is restored afterwards. An empty
            // literal adds no name.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "v":
                        {
                            Aspose.Cells.Xml.WhitespaceHandling origVal = rdr.WhitespaceHandling;
                            rdr.WhitespaceHandling = WhitespaceHandling.All;
                            System.String v = rdr.ReadStringElement();
                            rdr.WhitespaceHandling = origVal;
                            if (v != "") {
                                ser.AddReadName(null, v);
                            }
                            break;
                        }

                    case "strRef":
                        {
                            // The strRef children are walked here directly, without an
                            // empty-element check.
                            rdr.Read();
                            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                            {
                                switch (rdr.LocalName)
                                {
                                    case "f":
                                        {
                                            System.String tmp = rdr.ReadStringElement();
                                            if (tmp != "") {
                                                if (ser._nameParseData == null)
                                                    ser._nameParseData = new Aspose.Cells.Charts.ChartData(this._chart);
                                                // The name formula is parsed into _nameParseData,
                                                // which is created on first need and shared with the
                                                // cache read below.
                                                ParseChartData(tmp, ser._nameParseData, this._impData);
                                            }
                                            break;
                                        }

                                    case "strCache":
                                        {
                                            ReadSerTxStrCache(rdr, ser);
                                            break;
                                        }

                                    case "extLst":
                                        {
                                            // The strRef extLst is read as a series extLst, so a
                                            // formulaRef inside it also feeds the series name
                                            // data.
                                            ReadExtLst(rdr, ser);
                                            break;
                                        }

                                    default:
                                        {
                                            rdr.Skip();
                                            break;
                                        }
                                }
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadSerTxStrCache(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Series ser)
        {
            // Adds each cached name string to the series name data as read text, creating the data
            // on first need; ptCount and other children are skipped.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "pt")
                {
                    rdr.Read();
                    while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                    {
                        if (rdr.LocalName == "v")
                        {
                            System.String v = rdr.ReadStringElement();
                            if (ser._nameParseData == null)
                            {
                                ser._nameParseData = new Aspose.Cells.Charts.ChartData(this._chart);
                            }
                            ser._nameParseData.AddReadText(v, false);
                        }
                        else
                        {
                            rdr.Skip();
                        }
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadTitle(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Title title, bool isChartTitle)
        {
            // Reads a chart or axis title. The title is marked non-null even when the element is
            // empty. Text properties are applied first and the text second, so rich runs can fall
            // back to the txPr font. With neither tx nor txPr, defaults are applied: bold and 18
            // points, or 1.2 times the chart-area size when that size was modified, and white for
            // styles 41 to 48.
            title.IsTitleNull = false;
            Aspose.Cells.OpenXML.DataTx dtx = null;
            Aspose.Cells.OpenXML.DataTx txpr = null;
            bool isTxSet = false;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "overlay":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A missing overlay val gives false.
                            title.OverLay = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val, false);
                            break;
                        }

                    case "tx":
                        {
                            // tx is kept as read; ReadTx returns null when the text holds neither
                            // rich text nor a reference with values.
                            dtx = ReadTx(rdr, this._chart, this._impData);
                            isTxSet = true;
                            break;
                        }

                    case "txPr":
                        {
                            txpr = ReadTxPr(rdr, this._chart);
                            break;
                        }

                    case "layout":
                        {
                            Aspose.Cells.OpenXML.DataLayout layout = this.ReadLayout(rdr);
                            if (layout != null)
                            {
                                layout.SetDataToTitle(this._chart, title);
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, title.ShapeProperties);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            if (txpr != null)
            {
                // The chart-title flag tells the helper which defaults apply.
                txpr.SetTxPrToTitle(title, _worksheets, isChartTitle);
            }
            if (isTxSet)
            {
                if (dtx != null)
                {
                    // The txPr font, when there is one, is passed as the base font for the rich
                    // text runs.
                    dtx.SetTxToTitle(txpr == null ? null : txpr.FontInfo, title, _worksheets, isChartTitle);
                }
                // A tx element that gave no characters still counts as explicit text, so InnerText
                // becomes an empty string rather than automatic text.
                if (title.CharsList == null && title.InnerText == null)
                {
                    title.InnerText = ("");
                }
            }
            else
            {
                // Without tx the title shows automatic text.
                title.IsAutoText = true;
            }
            if (txpr == null && dtx == null)
            {
                if (isChartTitle)
                {
                       title.IsAutoText = true;
                    if (!this._chart.ChartArea.Font.IsModified(StyleModifyFlag.FontWeight))
                    {
                        title.Font.IsBold = (true);
                    }
                    if (this._chart.ChartArea.Font.IsModified(StyleModifyFlag.FontSize))
                    {
                        // A modified chart-area size is scaled by 1.2; for example 10 points gives
                        // 12.
                        title.Font.DoubleSize =(this._chart.ChartArea.Font.DoubleSize * 1.2);
                    }
                    else
                    {
                        // Every style gets 18 points; the dark styles 41 to 48 also get a white
                        // font.
                        switch (this._chart.Style)
                        {
                            case 2:
                                {
                                    title.Font.DoubleSize = (18);
                                    break;
                                }

                            case 41:
                            case 42:
                            case 43:
                            case 44:
                            case 45:
                            case 46:
                            case 47:
                            case 48:
                                {
                                    title.Font.DoubleSize = (18);
                                    title.Font.Color = System.Drawing.Color.White;
                                    break;
                                }

                            default:
                                {
                                    title.Font.DoubleSize = (18);
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // Axis titles with no text settings only take the white color of the dark
                    // styles; their size and weight are left as they are.
                    switch (this._chart.Style)
                    {
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                            {
                                title.Font.Color = System.Drawing.Color.White;
                                break;
                            }
                    }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private static System.String ReadAttrValAndSkip(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Returns the element's val attribute, or null when it is absent, and moves past the
            // element. Every simple val-carrying element in this class is read through it, so null
            // always means the attribute was missing.
            System.String val = rdr.GetAttribute("val", (System.Collections.IDictionary)null);
            rdr.Skip();
            return val;
        }

        /// <exception cref="System.Exception"/>
        private void ReadSpPr(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Drawing.ShapePropertyCollection sp)
        {
            // Each spPr is read by a new ImpDrawingSpPr bound to the target collection, this
            // worksheet's import data, the chart and its relationship map. sp.m_parent is passed
            // as the owner of the properties.
            Aspose.Cells.OpenXML.ImpDrawingSpPr imp = new Aspose.Cells.OpenXML.ImpDrawingSpPr(sp, this._impWorksheetData, this._chart, this._chartRelMap, false);

            {
                imp.Read(rdr, sp.m_parent);
            }
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.OpenXML.DataLayout ReadLayout(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Returns the manual layout inside a layout element, or null when there is none, so
            // callers leave automatic layout unchanged. When several manualLayout children appear,
            // the last one wins.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            Aspose.Cells.OpenXML.DataLayout info = null;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "manualLayout")
                {
                    info = this.ReadManualLayout(rdr);
                }
                else
                {
                    rdr.Skip();
                }
            }
            return info;
        }

        /// <exception cref="System.Exception"/>
        private Aspose.Cells.OpenXML.DataLayout ReadManualLayout(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            // All values are kept as raw strings; DataLayout converts them when its setters apply
            // the layout.
            Aspose.Cells.OpenXML.DataLayout info = new Aspose.Cells.OpenXML.DataLayout();
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "layoutTarget":
                        {
                            info.LayoutTarget = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "xMode":
                        {
                            info.xMode = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "yMode":
                        {
                            info.yMode = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "wMode":
                        {
                            info.wMode = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "hMode":
                        {
                            info.hMode = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "x":
                        {
                            info.x = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "y":
                        {
                            info.y = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "w":
                        {
                            info.w = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "h":
                        {
                            info.h = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return info;
        }

        /// <exception cref="System.Exception"/>
        internal static void ParseChartData(System.String tmp, Aspose.Cells.Charts.ChartData chartData, Aspose.Cells.OpenXML.DataImpWhole impData)
        {
            // Parses a formula or literal into chartData as an ordinary reference, not a full
            // reference.
            ParseChartData(tmp,  chartData,  impData,false);
        }
        /// <summary>
        /// tmp must be non-empty, because its first character is read unguarded; the callers in
        /// this class skip empty strings. Three forms are handled. "{1,2,3}" is an array literal
        /// and its inner "1,2,3" goes to ParseList. A string starting with '!' also goes to
        /// ParseList. Anything else, for example "Sheet1!$B$2:$B$5", is compiled by the workbook
        /// formula parser. Errors from ParseList are swallowed, leaving chartData as it was.
        /// </summary>
        internal static void ParseChartData(System.String tmp, Aspose.Cells.Charts.ChartData chartData, Aspose.Cells.OpenXML.DataImpWhole impData, bool isFullRef)
        {
            if (tmp[0] == '{')
            {
                if (tmp[tmp.Length - 1] == '}')
                {
                    try
                    {
                        chartData.ParseList(tmp.Substring(1, tmp.Length - 2));
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            else
            {
                // A lone closing brace is ignored.
                if (tmp == "}") {
                    return;
                }
                // The combined test reduces to tmp starting with '!', since that already rules out
                // a leading '(' or ','.
                if (((tmp[0] != '(') && (tmp.IndexOf(',') != 0)) && ((tmp).IndexOf('!') == 0))
                {
                    try
                    {
                        chartData.ParseList(tmp);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    // The shared parser is created on first use and pointed at the chart's
                    // worksheet. If it already exists, this method relies on ReadChart having
                    // reset it for this chart.
                    if (impData.formulaParser == null)
                    {
                        impData.InitFormulaParser();
                        impData.formulaParser.ResetSheet(chartData.Chart.Worksheet);
                        impData.formulaParser.ResetForChart();
                    }
                    // Owner tells the parser which ChartData the compiled references belong to.
                    impData.formulaParser.Owner = chartData;
                    if(isFullRef)
                        chartData.ByteValuesForFullRef = impData.formulaParser.Parse(tmp, false);
                    else
                        chartData.ByteValues = impData.formulaParser.Parse(tmp, false);
                }
            }
        }

        /// <exception cref="System.Exception"/>
        internal static Aspose.Cells.OpenXML.DataTx ReadTx(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Chart chart, Aspose.Cells.OpenXML.DataImpWhole impData)
        {
            // Reads a tx element as rich text or as a reference. It returns null when neither form
            // gave usable data, which callers treat as no text. The element is read without an
            // empty check.
            Aspose.Cells.OpenXML.DataTx tx = null;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "rich":
                        {
                            tx = ReadTxPr(rdr, chart);
                            // Rich text is parsed like text properties and then flagged as rich,
                            // so titles and labels use its runs as the text.
                            tx.IsRich = true;
                            break;
                        }

                    case "numRef":
                    case "strRef":
                    case "multiLvlStrRef":
                    case "txData":
                        {
                            Aspose.Cells.Charts.ChartData data = ReadRefSub(rdr, chart, impData);
                            // A reference becomes text only when its cache produced a number list
                            // or values.
                            if (data.NumberList != null || data.Values != null) {
                                tx = new Aspose.Cells.OpenXML.DataTx();
                                tx.SetRefString(data, chart);
                            }
                            
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return tx;
        }

        /// <exception cref="System.Exception"/>
        internal static Aspose.Cells.OpenXML.DataTx ReadTxPr(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Chart chart)
        {
            // Reads a txPr or rich body into a new DataTx: bodyPr for rotation and wrap, and each
            // paragraph for runs and default fonts. An empty element gives a DataTx with no font.
            // The chart's language code is the starting point for resolving theme fonts.
            int langCode = chart.LangCode;
            Aspose.Cells.OpenXML.DataTx tx = new Aspose.Cells.OpenXML.DataTx();
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return tx;
            }

            rdr.Read();
            bool first = true;
            Aspose.Cells.OpenXML.DataFont preEndPpr = null;
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "bodyPr":
                        {
                            ReadBodyPr(rdr, tx);
                            break;
                        }

                    case "p":
                        {
                            // first tells ReadP whether a newline separator is needed, and
                            // preEndPpr carries the previous paragraph's end font to the next one.
                            Aspose.Cells.OpenXML.DataFont endpPr = ReadP(rdr, tx, first, preEndPpr, langCode, chart);
                            if (first)
                            {
                                first = false;
                            }
                            preEndPpr = endpPr;
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return tx;
        }

        /// <exception cref="System.Exception"/>
        internal static void ReadBodyPr(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.OpenXML.DataTx tx)
        {
            // Reads body properties from attributes only, then checks children for spAutoFit. vert
            // defaults to "horz", and then rot is used as given. eaVert forces the rotation to
            // "-90". The word-art vertical forms turn on stacked text with a reading order. wrap
            // is on unless it is exactly "none", so a missing wrap means wrapped.
            System.String rot = null, vert = null, wrap = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "rot":
                            {
                                rot = rdr.GetStringValue();
                                break;
                            }

                        case "vert":
                            {
                                vert = rdr.GetStringValue();
                                break;
                            }

                        case "wrap":
                            {
                                wrap = rdr.GetStringValue();
                                break;
                            }

                        case "lIns":
                            {
                                // Insets are read as integers with 0 as the fallback.
                                tx.lIns = (rdr.GetIntValue(0));
                                break;
                            }

                        case "tIns":
                            {
                                tx.tIns = (rdr.GetIntValue(0));
                                break;
                            }

                        case "rIns":
                            {
                                tx.rIns = (rdr.GetIntValue(0));
                                break;
                            }

                        case "bIns":
                            {
                                tx.bIns = (rdr.GetIntValue(0));
                                break;
                            }

                        case "spcFirstLastPara":
                            {
                                tx.spcFirstLastPara = (rdr.GetBooleanValue(true));
                                break;
                            }

                        case "vertOverflow":
                            {
                                tx.vertOverflow = (rdr.GetStringValue());
                                break;
                            }

                        case "anchor":
                            {
                                tx.anchor = (rdr.GetStringValue());
                                break;
                            }

                        case "anchorCtr":
                            {
                                tx.anchorCtr = (rdr.GetBooleanValue(true));
                                break;
                            }
                    }
                }
                // MoveToElement returns from the attributes to the element, so the empty check and
                // child reading below work.
                rdr.MoveToElement();
            }
            if (vert == null)
            {
                vert = "horz";
            }
            if (vert != null)
            {
                switch (vert)
                {
                    case "eaVert":
                        {
                            tx.IsEaVert = (true);
                            // Rotation is stored as text, like rot in the default case.
                            tx.Rotation = ("-90");
                            break;
                        }

                    case "wordArtVert":
                        {
                            tx.IsStackedText = true;
                            tx.ReadingOrder = (TextDirectionType.LeftToRight);
                            break;
                        }

                    case "wordArtVertRtl":
                        {
                            tx.IsStackedText = true;
                            tx.ReadingOrder = (TextDirectionType.RightToLeft);
                            break;
                        }

                    default:
                        {
                            // rot is the raw attribute text and may be null when absent.
                            tx.Rotation = (rot);
                            break;
                        }
                }
            }
            tx.IsTextWrapped = (!(wrap == "none"));
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                {
                    if (rdr.LocalName == "spAutoFit")
                    {
                        // spAutoFit marks the text as resizing its shape; every child, including
                        // spAutoFit, is then skipped.
                        tx.IsResizeShapeToFitText = true;
                    }
                    rdr.Skip();
                }
            }
        }

        /// <exception cref="System.Exception"/>
        internal static Aspose.Cells.OpenXML.DataFont ReadP(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.OpenXML.DataTx tx, bool firstP, Aspose.Cells.OpenXML.DataFont preEndPpr, int langCode, Aspose.Cells.Charts.Chart chart)
        {
            // Reads one paragraph, adding its runs, line breaks and fields to tx.DataRichTextList.
            // It returns the end-paragraph font only when no run came before endParaRPr.
            // Paragraphs after the first are separated by a newline. For example paragraphs "A"
            // and "B" with no end fonts give runs "A" and "\nB".
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            Aspose.Cells.OpenXML.DataFont endPpr = null;
            Aspose.Cells.OpenXML.DataRichText first = null;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "pPr":
                        {
                            // Paragraph properties set alignment, direction, margins and the
                            // default font; see ReadPPr.
                            ReadPPr(rdr, tx, langCode, chart);
                            break;
                        }

                    case "r":
                        {
                            Aspose.Cells.OpenXML.DataRichText r = ReadR(rdr, langCode, chart);
                            if (tx.DataRichTextList == null)
                            {
                                tx.DataRichTextList = new System.Collections.ArrayList();
                            }
                            tx.DataRichTextList.Add(r);
                            if (first == null)
                            {
                                first = r;
                            }
                            break;
                        }

                    case "br":
                        {
                            Aspose.Cells.OpenXML.DataRichText r = new Aspose.Cells.OpenXML.DataRichText();
                            // A line break becomes its own run holding a single newline.
                            r.Text = ("\n");
                            if (tx.DataRichTextList == null)
                            {
                                tx.DataRichTextList = new System.Collections.ArrayList();
                            }
                            tx.DataRichTextList.Add(r);
                            rdr.Skip();
                            break;
                        }

                    case "defRPr":
                        {
                            // defRPr sets the body-wide font info; when ReadFont returns null,
                            // IsDefRPr records that an empty defRPr was present.
                            tx.FontInfo = ReadFont(rdr, langCode, chart);
                            if (tx.FontInfo == null)
                            {
                                tx.IsDefRPr = (true);
                            }
                            break;
                        }

                    case "fld":
                        {
                            Aspose.Cells.OpenXML.DataRichText r = ReadR(rdr, langCode, chart);
                            if (r.Type!=null)
                            {
                                // Field runs with a known type get bracketed placeholder text, for
                                // example VALUE becomes "[VALUE]". Unknown types keep the text
                                // from the t element.
                                switch (r.Type)
                                {
                                    case "SERIESNAME":
                                        {
                                            r.Text = ("[SERIES NAME]");
                                            break;
                                        }

                                    case "CATEGORYNAME":
                                        {
                                            r.Text = ("[CATEGORY NAME]");
                                            break;
                                        }

                                    case "VALUE":
                                        {
                                            r.Text = ("[VALUE]");
                                            break;
                                        }

                                    case "XVALUE":
                                        {
                                            r.Text = ("[XVALUE]");
                                            break;
                                        }

                                    case "YVALUE":
                                        {
                                            r.Text = ("[YVALUE]");
                                            break;
                                        }

                                    case "CELLRANGE":
                                        {
                                            r.Text = ("[CELLRANGE]");
                                            break;
                                        }
                                    case "PERCENTAGE":
                                        {
                                            r.Text = "[PERCENTAGE]";
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            if (tx.DataRichTextList == null)
                            {
                                tx.DataRichTextList = new System.Collections.ArrayList();
                            }
                            tx.DataRichTextList.Add(r);
                            if (first == null)
                            {
                                first = r;
                            }
                            break;
                        }

                    case "endParaRPr":
                        {
                            // With runs already read, the end properties are kept as raw XML;
                            // otherwise they are parsed and returned for the next paragraph's
                            // separator.
                            if (first != null)
                            {
                                var rd=rdr.ReadOuterXml();
                                tx.EndParaRPr = rd;
                            }
                            else
                            {
                                endPpr = ReadFont(rdr, langCode, chart);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // The first paragraph needs no separator.
            if (!firstP)
            {
                if (first != null)
                {
                    if (preEndPpr == null)
                    {
                        // Without an end font from the previous paragraph, the newline is put in
                        // front of this paragraph's first run.
                        first.Text = ("\n" + first.Text);
                    }
                    else
                    {
                        // With an end font, the newline becomes its own run in that font, inserted
                        // at position 0 of DataRichTextList.
                        Aspose.Cells.OpenXML.DataRichText firstR = new Aspose.Cells.OpenXML.DataRichText();
                        firstR.Text = ("\n");
                        firstR.FontInfo = (preEndPpr);
                        if (tx.DataRichTextList == null) tx.DataRichTextList = new System.Collections.ArrayList();
                        tx.DataRichTextList.Insert(0, firstR);
                    }
                }
                else
                {
                    // A paragraph without runs still adds a newline run, formatted with its own
                    // end font, which may be null.
                    Aspose.Cells.OpenXML.DataRichText firstR = new Aspose.Cells.OpenXML.DataRichText();
                    firstR.Text = ("\n");
                    firstR.FontInfo = (endPpr);
                    if (tx.DataRichTextList == null)
                    {
                        tx.DataRichTextList = new System.Collections.ArrayList();
                    }
                    tx.DataRichTextList.Add(firstR);
                }
            }
            return endPpr;
        }

        /// <exception cref="System.Exception"/>
        private static void ReadPPr(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.OpenXML.DataTx tx, int langCode, Aspose.Cells.Charts.Chart chart)
        {
            // Reads paragraph attributes and then a nested defRPr. Only rtl="1" changes reading
            // order, to right-to-left. Margins and indent keep their current values when an
            // attribute cannot be parsed.
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "rtl":
                            {
                                bool tmp = rdr.GetBooleanValue(false);
                                if (tmp)
                                {
                                    tx.ReadingOrder = (TextDirectionType.RightToLeft);
                                }
                                break;
                            }

                        case "algn":
                            {
                                System.String tmp = rdr.GetStringValue();
                                if (tmp != null)
                                {
                                    TextAlignmentType alignType = Aspose.Cells.OpenXML.OpenXMLUtil.AlignFromChartTextAlignTypeString(tmp);
                                    // algn maps to a horizontal alignment.
                                    tx.HAlign = (Aspose.Cells.OpenXML.OpenXMLUtil.AlignFromChartTextAlignTypeString(tmp));
                                }
                                break;
                            }

                        case "marL":
                            {
                                tx.LeftMarginEmu = (rdr.GetIntValue(tx.LeftMarginEmu));
                                break;
                            }

                        case "indent":
                            {
                                tx.FirstLineIndentEmu = (rdr.GetIntValue(tx.FirstLineIndentEmu));
                                break;
                            }
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
                {
                    if (rdr.LocalName == "defRPr")
                    {
                        // As in ReadP, a null font from defRPr sets IsDefRPr instead.
                        tx.FontInfo = ReadFont(rdr, langCode, chart);
                        if (tx.FontInfo == null)
                        {
                            tx.IsDefRPr = (true);
                        }

                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        internal static Aspose.Cells.Drawing.Texts.SpaceSize ReadSpace(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Reads line or paragraph spacing as a percentage (spcPct) or points (spcPts). It
            // returns the last one found, or null for an empty element or none found. A missing
            // val keeps SpaceSize's default size.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            Aspose.Cells.Drawing.Texts.SpaceSize spaceSize = null;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "spcPct":
                        {
                            spaceSize = new Aspose.Cells.Drawing.Texts.SpaceSize();
                            spaceSize.Type = Aspose.Cells.Drawing.Texts.LineSpaceSizeType.Percentage;
                            spaceSize.Size = rdr.GetAttributeIntValue("val",null, spaceSize.Size);
                            rdr.Skip();
                            break;
                        }

                    case "spcPts":
                        {
                            spaceSize = new Aspose.Cells.Drawing.Texts.SpaceSize();
                            spaceSize.Type = Aspose.Cells.Drawing.Texts.LineSpaceSizeType.Points;
                            spaceSize.Size = rdr.GetAttributeIntValue("val",null, spaceSize.Size);
                            rdr.Skip();
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            return spaceSize;
        }

        /// <exception cref="System.Exception"/>
        private static Aspose.Cells.OpenXML.DataRichText ReadR(Aspose.Cells.Xml.XmlTextReader rdr, int langCode, Aspose.Cells.Charts.Chart chart)
        {
            // Reads a run or field into a DataRichText. The type attribute is kept for fields, rPr
            // gives the run font, and t gives the text with whitespace kept. The whitespace
            // handling is set back to None afterwards.
            Aspose.Cells.OpenXML.DataRichText r = new Aspose.Cells.OpenXML.DataRichText();
            r.Type = (rdr.GetAttribute("type", null));
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if (rdr.LocalName == "rPr")
                {
                    Aspose.Cells.OpenXML.DataFont font = (ReadFont(rdr, langCode, chart));
                    r.FontInfo = (font);
                }
                else if (rdr.LocalName == "t")
                {
                    rdr.WhitespaceHandling = WhitespaceHandling.All;
                    r.Text = rdr.ReadStringElement();
                    rdr.WhitespaceHandling = WhitespaceHandling.None;
                }
                else
                {
                    rdr.Skip();
                }
            }
            return r;
        }

        /// <exception cref="System.Exception"/>
        private static Aspose.Cells.OpenXML.DataFont ReadFont(Aspose.Cells.Xml.XmlTextReader rdr, int langCode, Aspose.Cells.Charts.Chart chart)
        {
            // Reads a run-property element (rPr, defRPr or endParaRPr) into a DataFont. lang and
            // altLang also change the language code used for theme font names in this call. It
            // returns null when nothing was set; an empty element with only lang or altLang still
            // returns the font.
            Aspose.Cells.OpenXML.DataFont ft = new Aspose.Cells.OpenXML.DataFont();
            bool hasRpr = false;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "lang":
                            {
                                ft.Lang = rdr.GetStringValue();
                                langCode = Aspose.Cells.Format.LangCode.GetLangCode(ft.Lang);
                                hasRpr = true;
                                break;
                            }

                        case "altLang":
                            {
                                ft.AltLang = rdr.GetStringValue();
                                langCode = Aspose.Cells.Format.LangCode.GetLangCode(ft.AltLang);
                                hasRpr = true;
                                break;
                            }

                        case "sz":
                            {
                                // sz is in hundredths of a point; for example 1100 becomes 11.0.
                                ft.Size = (rdr.GetIntValue(10) / 100d);
                                break;
                            }

                        case "b":
                            {
                                ft.IsBold = (rdr.GetBooleanValue(false));
                                break;
                            }

                        case "i":
                            {
                                ft.IsItalic = (rdr.GetBooleanValue(false));
                                break;
                            }

                        case "u":
                            {
                                ft.UnderLineType =(Aspose.Cells.OpenXML.OpenXMLUtil.FontUnderlineTypeFromTextUnderLineTypeString_Chart((rdr.Value0)));
                                break;
                            }

                        case "strike":
                            {
                                // strike is compared in lower case, so "sngStrike" sets single and
                                // "dblStrike" sets double strikethrough.
                                if (rdr.LowerVauleEquals("sngstrike"))
                                {
                                    ft.IsStrikeout = (true);
                                }
                                if (rdr.LowerVauleEquals("dblstrike"))
                                {
                                    ft.IsDoubleStrikethrough = (true);
                                }
                                break;
                            }

                        case "baseline":
                            {
                                // baseline is turned into 100000ths of a percent. Above 10000 (10
                                // percent) marks superscript, below -10000 marks subscript, and
                                // the raw value is kept in BaseLine either way. A zero offset
                                // changes nothing.
                                double pos = Aspose.Cells.OpenXML.OpenXMLUtil.ParsePercentageTo100000ths(rdr.Value0);
                                if (pos != 0.0)
                                {
                                    if (pos > 10000f)
                                    {
                                        ft.IsSuperscript = (true);
                                    }
                                    else if (pos < -10000f)
                                    {
                                        ft.IsSubscript = (true);
                                    }
                                    ft.BaseLine = ((int)pos);
                                }
                                break;
                            }

                        case "cap":
                            {
                                if (rdr.LowerVauleEquals("small"))
                                {
                                    ft.IsSmallCap = (true);
                                }
                                else if (rdr.LowerVauleEquals("all"))
                                {
                                    ft.IsAllCap = (true);
                                }
                                break;
                            }

                        case "normalizeH":
                            {
                                if (rdr.GetBooleanValue(false))
                                {
                                    ft.IsEqualizeCharacterHeight = (true);
                                }
                                break;
                            }

                        case "spc":
                            {
                                ft.Spacing = (rdr.GetIntValue(0));
                                break;
                            }

                        case "kern":
                            {
                                ft.Kern=(rdr.GetIntValue(0));
                                break;
                            }
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                // hasRpr keeps a font whose only content is a language.
                if (ft.IsNeverSet() && !hasRpr)
                {
                    return null;
                }
                return ft;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "solidFill":
                        {
                            ft.ColorInfo = (ImpColor.ReadColor(rdr));
                            break;
                        }

                    case "noFill":
                        {
                            // noFill sets a flag on the existing color info instead of replacing
                            // it.
                            ft.ColorInfo.IsNoFill = true;
                            rdr.Skip();
                            break;
                        }

                    case "latin":
                        {
                            System.String name = rdr.GetAttribute("typeface", null);
                            // The first latin or cs name wins; ea may also replace a name that
                            // starts with "(". Every typeface is still recorded in Typefaces
                            // whether or not it set the name.
                            if (name != null && ft.Name == null)
                            {
                                // Theme placeholders such as "+mn-lt" are turned into real theme
                                // font names here, and the scheme records whether the name was
                                // major or minor.
                                ft.Name = (ConvertFontName(name, langCode, chart));
                                ft.Scheme = GetScheme(name);
                            }
                            Aspose.Cells.Drawing.Texts.TextTypeface typeFace = ft.Typefaces.Add(rdr.LocalName);
                            Aspose.Cells.OpenXML.ImpShapeTextBody.ReadTypeFace(rdr, typeFace);
                            break;
                        }

                    case "ea":
                        {
                            System.String name = rdr.GetAttribute("typeface", null);
                            if (name != null && (ft.Name == null || ft.Name.StartsWith("(")))
                            {
                                ft.Name = (ConvertFontName(name, langCode, chart));
                                ft.Scheme = GetScheme(name);
                            }
                            Aspose.Cells.Drawing.Texts.TextTypeface typeFace = ft.Typefaces.Add(rdr.LocalName);
                            Aspose.Cells.OpenXML.ImpShapeTextBody.ReadTypeFace(rdr, typeFace);
                            break;
                        }

                    case "cs":
                        {
                            System.String name = rdr.GetAttribute("typeface", null);
                            if (name != null && ft.Name == null)
                            {
                                ft.Name = (ConvertFontName(name, langCode, chart));
                                ft.Scheme = GetScheme(name);
                            }
                            Aspose.Cells.Drawing.Texts.TextTypeface typeFace = ft.Typefaces.Add(rdr.LocalName);
                            Aspose.Cells.OpenXML.ImpShapeTextBody.ReadTypeFace(rdr, typeFace);
                            break;
                        }

                    case "sym":
                        {
                            System.String name = rdr.GetAttribute("typeface", (System.Collections.IDictionary)null);
                            if (name != null && ft.Name == null)
                            {
                                ft.Name = (ConvertFontName(name, langCode, chart));
                                ft.Scheme = GetScheme(name);
                            }
                            Aspose.Cells.Drawing.Texts.TextTypeface typeFace = ft.Typefaces.Add(rdr.LocalName);
                            Aspose.Cells.OpenXML.ImpShapeTextBody.ReadTypeFace(rdr, typeFace);
                            break;
                        }

                    case "ln":
                        {
                            // Text outline is read into a LineFormat with no parent.
                            Aspose.Cells.Drawing.LineFormat lf = new Aspose.Cells.Drawing.LineFormat(null);
                            Aspose.Cells.OpenXML.ImpShapeFormat.ReadLn(rdr, lf);
                            ft.lineFormat = lf;
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // Unlike the empty-element path, a font with only lang set is dropped here.
            if (ft.IsNeverSet())
            {
                return null;
            }
            return ft;
        }

        /// <summary>
        /// Replaces a theme placeholder with the theme's font for the language code: names
        /// containing "+mj-" get the major font and "+mn-" the minor font. Other names, or a
        /// missing chart, return the name unchanged.
        /// </summary>
        private static System.String ConvertFontName(System.String fontName, int langCode, Aspose.Cells.Charts.Chart chart)
        {
            if (fontName != null && chart != null)
            {
                if (fontName.IndexOf("+mj-") >= 0)
                {
                    return chart.ThemeData._themeFont.GetFontName(langCode, true);
                }
                if (fontName.IndexOf("+mn-") >= 0)
                {
                    return chart.ThemeData._themeFont.GetFontName(langCode, false);
                }
            }
            return fontName;
        }

        /// <summary>
        /// Returns "major" for names containing "+mj-", "minor" for "+mn-", and null otherwise,
        /// matching ConvertFontName.
        /// </summary>
        private static System.String GetScheme(System.String name)
        {
            if (name != null)
            {
                if (name.IndexOf("+mj-") >= 0)
                {
                    return "major";
                }
                if (name.IndexOf("+mn-") >= 0)
                {
                    return "minor";
                }
            }
            return null;
        }

        /// <exception cref="System.Exception"/>
        private double ReadTint(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            double tint = 0.0;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return tint;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                if ((rdr.LocalName) == "lumMod")
                {
                    System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                    if (val != null)
                    {
                        try
                        {
                            int parsed = (Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(val));
                            tint = (100000 - parsed) / 100000.0;
                        }
                        catch (System.Exception e)
                        {
                            Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(e);
                        }
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
            return tint;
        }

        /// <summary>
        /// Used for required idx children; the message names the element, for example dLbl, dpt or
        /// legendEntry.
        /// </summary>
        private void ThrowMissIdxException(System.String elmName)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "Miss or invalid idx element of " + elmName);
        }

        /// <summary>
        /// Copies where axData crosses, and how, onto the Axis object of the axis it crosses,
        /// crAxData. CollectAxises calls it in both directions for each pair. crosses sets the
        /// cross type, and crossesAt sets a custom cross value. crossBetween "between" puts the
        /// axis between categories, and any other value puts it on the tick marks. Without
        /// crossBetween, only area charts change, to on-tick.
        /// </summary>
        private void SetInfoToCrossAx(Aspose.Cells.OpenXML.DataImpAxis axData, Aspose.Cells.OpenXML.DataImpAxis crAxData)
        {
            if (axData.Crosses != null)
            {
                crAxData.AxRef.CrossType = (Aspose.Cells.OpenXML.OpenXMLUtil.CrossTypeFromString(axData.Crosses));
            }
            if (axData.CrossesAt != null)
            {
                crAxData.AxRef.SetInternalCrossAt(Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(axData.CrossesAt));
            }
            if (axData.CrossBetween == null)
            {
                if (Aspose.Cells.Charts.ChartObjUtil.IsArea(_chart.Type))
                {
                    crAxData.AxRef.AxisBetweenCategories = false;
                }
            }
            else
            {
                crAxData.AxRef.AxisBetweenCategories = (axData.CrossBetween == "between" ? true : false);

            }
        }

        /// <summary>
        /// Returns the first axis record with the given id, or null; ids are compared as strings.
        /// </summary>
        private Aspose.Cells.OpenXML.DataImpAxis GetAxDataById(System.String axid)
        {
            for (int i = 0; i < _axisDataList.Count; i++)
            {
                Aspose.Cells.OpenXML.DataImpAxis dt = (Aspose.Cells.OpenXML.DataImpAxis)_axisDataList[i];
                if (dt.Id == axid)
                {
                    return dt;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the record whose Id equals axdata.CrossId and links both records to each other's
        /// Axis through CrossAxRef. That link is what CollectAxises later uses to skip the second
        /// axis of a pair. It returns null when no record matches.
        /// </summary>
        private Aspose.Cells.OpenXML.DataImpAxis GetCrossAxisData(Aspose.Cells.OpenXML.DataImpAxis axdata)
        {
            for (int i = 0; i < _axisDataList.Count; i++)
            {
                Aspose.Cells.OpenXML.DataImpAxis dt = (Aspose.Cells.OpenXML.DataImpAxis)_axisDataList[i];
                if (dt.Id == axdata.CrossId)
                {
                    dt.CrossAxRef = axdata.AxRef;
                    axdata.CrossAxRef = dt.AxRef;
                    return dt;
                }
            }
            return null;
        }
        /// <summary>
        /// Creates an Axis for an axis element name: catAx and dateAx become category axes, valAx a
        /// value axis and serAx a series axis; any other name falls back to category. Date axes
        /// start with a time scale and category axes with a category scale. Major ticks default to
        /// outside and minor ticks to none until the file says otherwise.
        /// </summary>
        private Aspose.Cells.Charts.Axis CreateAxis(System.String type)
        {
            Aspose.Cells.Charts.AxisType axisType = Aspose.Cells.Charts.AxisType.Category;
            switch (type)
            {
                case "catAx":
                    axisType = Aspose.Cells.Charts.AxisType.Category;
                    break;
                case "valAx":
                    axisType = Aspose.Cells.Charts.AxisType.Value;
                    break;
                case "dateAx":
                    axisType = AxisType.Category;
                    break;
                case "serAx":
                    axisType = AxisType.Series;
                    break;
            }


            Aspose.Cells.Charts.Axis ax = new Aspose.Cells.Charts.Axis(axisType, true, _chart);

            if (type.Equals("dateAx"))
            {
                ax.SetReadCategoryType(Aspose.Cells.Charts.CategoryType.TimeScale);
            }
            else if (type.Equals("catAx"))
            {
                ax.SetReadCategoryType(Aspose.Cells.Charts.CategoryType.CategoryScale);
            }
            ax.MajorTickMark = (Aspose.Cells.Charts.TickMarkType.Outside);
            ax.MinorTickMark = (Aspose.Cells.Charts.TickMarkType.None);
            return ax;
        }

        /// <exception cref="System.Exception"/>
        private void ReadDTable(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // Turns on the data table even for an empty dTable. The legend-key flag starts off,
            // and only showKeys turns it on. The border flags keep their current values unless
            // given.
            this._chart.ShowDataTable = true;
            Aspose.Cells.Charts.ChartDataTable table = this._chart.ChartDataTable;
            table.ShowLegendKey = false;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "showHorzBorder":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) table.HasHorizontalBorder = (Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val));
                            break;
                        }

                    case "showVertBorder":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) table.HasVerticalBorder = (Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val));
                            break;
                        }

                    case "showOutline":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) table.HasOutlineBorder = (Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val));
                            break;
                        }

                    case "showKeys":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val != null) table.ShowLegendKey = (Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val));
                            break;
                        }

                    case "txPr":
                        {
                            Aspose.Cells.OpenXML.DataTx tx = ReadTxPr(rdr, this._chart);
                            if (tx.FontInfo != null)
                            {
                                // The table font inherits missing parts from the chart font before
                                // it is registered and indexed.
                                tx.InheritChartFontInfo(this._chart, false);
                                table.FontIndex = Aspose.Cells.OpenXML.OpenXMLUtil.AddFont(tx.FontInfo, this._worksheets);
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, table.ShapeProperties);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Pairs the axis records and assigns primary and secondary axes, then ties each group to
        /// its pair. Only the first four records are used. The first non-series pair becomes
        /// primary and later pairs secondary. For example records 1↔2 and 3↔4 give 1 and 2 primary,
        /// 3 and 4 secondary, and records 2 and 4 are skipped as already linked. Value axes of
        /// 100-percent-stacked groups are then scaled by 100 once each.
        /// </summary>
        private void CollectAxises()
        {
            bool primarySet = false;
            bool isPieDoughnutFirst = _chart.PieOrDoughnutIsPrimary;
            // When a pie or doughnut is primary, the primary category and value axes are hidden
            // and the first axis pair read is treated as secondary.
            if (isPieDoughnutFirst)
            {
                primarySet = true;
                _chart.CategoryAxis.IsVisible = false;
                _chart.ValueAxis.IsVisible = false;
            }
            int len = System.Math.Min(_axisDataList.Count, 4);

            for (int i = 0; i < len; i++)
            {
                Aspose.Cells.OpenXML.DataImpAxis axdata = (Aspose.Cells.OpenXML.DataImpAxis)_axisDataList[i];
                // A record already linked as the cross axis of an earlier record belongs to that
                // pair and is skipped.
                if (axdata.CrossAxRef != null)
                {
                    continue;
                }
                Aspose.Cells.OpenXML.DataImpAxis crdata = GetCrossAxisData(axdata);
                // A crossAx id with no matching axis makes the chart invalid.
                if (crdata == null)
                {
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "axis " + axdata.CrossId + " not found!");
                }
                SetInfoToCrossAx(axdata, crdata);
                SetInfoToCrossAx(crdata, axdata);
                // A series axis goes to its own slot and does not use up the primary pair.
                if (axdata.AxRef.Type == Aspose.Cells.Charts.AxisType.Series)
                {
                    _chart.SetAxis(false, axdata.AxRef);
                }
                else
                {
                    _chart.SetAxis(primarySet, axdata.AxRef, crdata.AxRef);
                    // Both axes of a pair share the same primary flag, which the group loop below
                    // reads.
                    axdata.IsPrmAxis = !primarySet;
                    crdata.IsPrmAxis = !primarySet;
                    if (!primarySet)
                    {
                        primarySet = true;
                    }
                }
            }
            System.Collections.IDictionaryEnumerator iter = _groupAxIdMap.GetEnumerator();
            while (iter.MoveNext())
            {
                Aspose.Cells.Charts.ChartGroup group = (Aspose.Cells.Charts.ChartGroup)iter.Key;
                System.String axids = (System.String)iter.Value;
                if ((axids == null) || (axids.Equals("")))
                {
                    continue;
                }
                // Only the first two ids are used; a third, such as the series axis of a 3D group,
                // is ignored here.
                System.String[] ax = axids.Split(new Char[] { ' ' });
                Aspose.Cells.OpenXML.DataImpAxis axdata = GetAxDataById(ax[0]);
                Aspose.Cells.OpenXML.DataImpAxis cdata = GetAxDataById(ax[1]);
                if (axdata == null)
                {
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "axis " + ax[0] + " not found!");
                }
                if (cdata == null)
                {
                    throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "axis " + ax[1] + " not found!");
                }
                // A group's secondary flag follows its first axis, overriding what
                // SetPieOrDoughnutGroup set.
                if ((group.PlotOnSecondAxis != !axdata.IsPrmAxis))
                {
                    group.PlotOnSecondAxis = !axdata.IsPrmAxis;
                }
                if (axdata.AxRef.Type == Aspose.Cells.Charts.AxisType.Series)
                {
                    continue;
                }
                // Percent-stacked files store axis limits and units as fractions, so the value
                // axis is scaled to percent. For example MajorUnit 0.2 becomes 20, and a fixed
                // maximum of 1 becomes 100. Automatic limits and a zero custom crossing are left
                // alone.
                if (IsPercentStack(group))
                {
                    // The value axis of the pair is chosen: the crossing axis when the first one
                    // is a category axis, with GetCrossAxisData as a fallback when that is still
                    // not a value axis.
                    Aspose.Cells.OpenXML.DataImpAxis multipleAxis = axdata;
                    if (axdata.AxRef.Type == Aspose.Cells.Charts.AxisType.Category)
                    {
                        multipleAxis = cdata;
                    }
                    if (!(multipleAxis.AxRef.Type == Aspose.Cells.Charts.AxisType.Value))
                    {
                        multipleAxis = GetCrossAxisData(axdata);
                    }
                    // IsPercentMultipled ensures an axis shared by several percent-stacked groups
                    // is scaled only once.
                    if (multipleAxis.IsPercentMultipled)
                    {
                        continue;
                    }
                    Aspose.Cells.Charts.Axis valueAxis = multipleAxis.AxRef;
                    if (valueAxis.MajorUnit > 0)
                    {
                        valueAxis.MajorUnit = 100 * valueAxis.MajorUnit;
                    }
                    if (valueAxis.MinorUnit > 0)
                    {
                        valueAxis.MinorUnit = 100 * valueAxis.MinorUnit;
                    }
                    if ((valueAxis.CrossType == Aspose.Cells.Charts.CrossType.Custom) && (valueAxis.CrossAt != 0))
                    {
                        valueAxis.CrossAt = 100 * valueAxis.CrossAt;
                    }
                    if (!valueAxis.IsMaxValueAuto)
                    {
                        valueAxis.MaxValue = 100 * (Double)(valueAxis.maxValue);
                    }
                    if (!valueAxis._IsAutoMinValue)
                    {
                        valueAxis.MinValue = 100 * (Double)(valueAxis.minValue);
                    }
                    multipleAxis.IsPercentMultipled = true;
                }
            }
        }

        /// <summary>
        /// Lists every 100-percent-stacked chart type, for which CollectAxises rescales value axes;
        /// any other type returns false.
        /// </summary>
        internal static bool IsPercentStack(Aspose.Cells.Charts.ChartGroup group)
        {
            switch (group.ChartType)
            {
                case Aspose.Cells.Charts.ChartType.Area100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Area3D100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Bar100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Column100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Column3D100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Cone100PercentStacked:
                case Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked:
                case Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
                case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
                case Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked:
                case Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked:
                    {
                        return true;
                    }
            }
            return false;
        }

        private Aspose.Cells.Charts.Axis ReadAx(Aspose.Cells.Xml.XmlTextReader rdr, System.String type)
        {
            // Reads one axis element. The Axis is created from the element name and its record is
            // added to _axisDataList at once, so pairing sees axes in file order. Values that need
            // the crossing axis are kept on the record and applied later by CollectAxises. The
            // element is read without an empty check.
            Aspose.Cells.Charts.Axis ax = CreateAxis(type);
            ax.AxisName = type ;
            Aspose.Cells.OpenXML.DataImpAxis data = new Aspose.Cells.OpenXML.DataImpAxis();
            data.AxRef = ax;
            _axisDataList.Add(data);
            bool isSetShapeProperties = false;
            bool isSetMajorGridlines = false;
            bool isSetMinorGridlines = false;
            bool isSetMajorUnitScale = false;
            bool isSetMinorUnitScale = false;
            bool isSetBaseTimeUnit = false;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "axId":
                        {
                            data.Id =  Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            break;
                        }

                    case "scaling":
                        {
                            this.ReadScaling(rdr, ax);
                            break;
                        }

                    case "axPos":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            ax.AxisPos = (val);
                            // A horizontal axis (axPos "b" or "t") is treated as a category axis
                            // when every group read so far is scatter or bubble. With no groups
                            // yet, the type is left unchanged.
                            if (val == "b" || val == "t")
                            {
                                bool tmpb = (true);
                                if (_chart.chartGroups.Count == 0)
                                {
                                    tmpb = false;
                                }
                                for (int i = 0; i < _chart.chartGroups.Count; i++)
                                {
                                    Aspose.Cells.Charts.ChartGroup group = _chart.chartGroups[i];
                                    if (!Aspose.Cells.Charts.ChartObjUtil.IsScatter(group.ChartType) && !Aspose.Cells.Charts.ChartObjUtil.IsBubble(group.ChartType))
                                    {
                                        tmpb = (false);
                                        break;
                                    }
                                }
                                if (tmpb)
                                {
                                    ax.Type = Aspose.Cells.Charts.AxisType.Category;
                                }
                            }
                            break;
                        }

                    case "title":
                        {
                            // Axis titles default to automatic text before ReadTitle runs. For bar
                            // charts, a category-axis title is rotated 90 degrees and a value-axis
                            // title 0 degrees, and ReadTitle can still change both.
                            ax.Title.IsAutoText = true;
                            if (_chart.Type == Aspose.Cells.Charts.ChartType.Bar || _chart.chartGroups.Count > 0 && _chart.chartGroups[0].ChartType == Aspose.Cells.Charts.ChartType.Bar)
                            {
                                if (type.Equals("catAx"))
                                {
                                    ax.Title.RotationAngle = 90;
                                }
                                else if (type.Equals("valAx"))
                                {
                                    ax.Title.RotationAngle = 0;
                                }
                            }
                            this.ReadTitle(rdr, ax.Title, false);
                            break;
                        }

                    case "majorGridlines":
                        {
                            isSetMajorGridlines = (true);
                            Aspose.Cells.Drawing.Line majorGridLines = ax.MajorGridLines;
                            // Gridlines without their own spPr take the theme's subtle line and
                            // automatic formatting.
                            bool c = this.ReadSpPrParent(rdr, ax.MajorGridLinesShapeProperties);
                            if (!c)
                            {
                                majorGridLines.CopyProperties(_chart.ThemeData.SubtleLine);
                                majorGridLines.SetInternalFormattingType(Aspose.Cells.Charts.ChartLineFormattingType.Automatic);
                            }
                            break;
                        }

                    case "minorGridlines":
                        {
                            isSetMinorGridlines = true;
                            Aspose.Cells.Drawing.Line minorGridLines = ax.MinorGridLines;
                            bool c = this.ReadSpPrParent(rdr, ax.MinorGridLinesShapeProperties);
                            if (!c)
                            {
                                minorGridLines.CopyProperties(_chart.ThemeData.SubtleLine);
                                minorGridLines.SetInternalFormattingType(Aspose.Cells.Charts.ChartLineFormattingType.Automatic);
                            }
                            break;
                        }

                    case "numFmt":
                        {
                            System.String format = rdr.GetAttribute("formatCode", null);
                            if (format != null)
                            {
                                // A formatCode makes the tick labels use that format and unlinks
                                // them from the source; a sourceLinked attribute that is present
                                // then decides the linking.
                                ax.TickLabels.numberFormat = (format);
                                ax.TickLabels.numberFormatLinked = (false);
                            }
                            Aspose.Cells.Xml.NodeData srcLinked = rdr.GetAttributeNode("sourceLinked", null);
                            if (srcLinked != null && (!srcLinked.IsNullValue))
                            {
                                ax.TickLabels.numberFormatLinked = (srcLinked.GetBooleanValue(true));
                            }
                            rdr.Skip();
                            break;
                        }

                    case "delete":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // The visible flag is the inverse of delete, with GetBooleanValue
                            // deciding for a missing val.
                            ax.IsVisible = !Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(val);

                            break;
                        }

                    case "majorTickMark":
                        {
                            System.String tickMark = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (tickMark != null)
                            {
                                ax.MajorTickMark = (Aspose.Cells.OpenXML.OpenXMLUtil.TickMarkTypeFromString(tickMark));
                            }
                            break;
                        }

                    case "minorTickMark":
                        {
                            System.String tickMark = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (tickMark != null)
                            {
                                ax.MinorTickMark = (Aspose.Cells.OpenXML.OpenXMLUtil.TickMarkTypeFromString(tickMark));
                            }
                            break;
                        }

                    case "tickLblPos":
                        {
                            System.String tickLblPos = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (tickLblPos != null)
                            {
                                ax.TickLabelPosition = (Aspose.Cells.OpenXML.OpenXMLUtil.TickLabelPositionTypeFromString(tickLblPos));
                                // On radar charts, tickLblPos "none" on a category axis turns off
                                // the radar axis labels of the first group.
                                if (tickLblPos.Equals("none") && Aspose.Cells.Charts.ChartObjUtil.IsRadar(_chart.Type))
                                {
                                    if ((ax.Type == Aspose.Cells.Charts.AxisType.Category) && _chart.chartGroups.Count > 0)
                                    {
                                        _chart.chartGroups[0].HasRadarAxisLabels = (false);
                                    }
                                }
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, ax.ShapeProperties);
                                // Records that the axis line got its own formatting, so the theme
                                // line is not applied after the loop.
                                isSetShapeProperties = (true);
                            }
                            break;
                        }

                    case "txPr":
                        {
                            Aspose.Cells.OpenXML.DataTx txinfo = ReadTxPr(rdr, this._chart);
                            // Axis text properties go to the tick labels through the DataTx
                            // helper.
                            txinfo.SetDataToTickLabels(ax.TickLabels, this._chart, this._worksheets);
                            break;
                        }

                    case "crossAx":
                        {
                            // crossAx, crosses and crossesAt are only kept as text here, because
                            // the other axis may not be read yet; CollectAxises applies them.
                            data.CrossId = (Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr));
                            break;
                        }

                    case "crosses":
                        {
                            data.Crosses = (Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr));
                            break;
                        }

                    case "crossesAt":
                        {
                            data.CrossesAt = (Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr));
                            break;
                        }

                    case "auto":
                        {
                            System.String auto = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (auto != null)
                            {
                                // auto "1" gives an automatic scale; any other value gives the
                                // scale implied by the element name. Either way IsSetCategeoryType
                                // records that the file chose one.
                                if (auto.Equals("1"))
                                {
                                    ax.SetReadCategoryType(Aspose.Cells.Charts.CategoryType.AutomaticScale);
                                }
                                else
                                {
                                    if (type.Equals("dateAx"))
                                    {
                                        ax.SetReadCategoryType(Aspose.Cells.Charts.CategoryType.TimeScale);
                                    }
                                    else
                                    {
                                        ax.SetReadCategoryType(Aspose.Cells.Charts.CategoryType.CategoryScale);
                                    }
                                }
                                ax.IsSetCategeoryType = true;
                            }
                            break;
                        }

                    case "lblAlgn":
                        {
                            System.String lblAlign = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Only "ctr", "l" and "r" are recognized; other values or a missing
                            // val leave the alignment as it is.
                            switch (lblAlign)
                            {
                                case "ctr":
                                    {
                                        ax.TickLabels._AlignmentType = (Aspose.Cells.Charts.TickLabelAlignmentType.Center);
                                        break;
                                    }

                                case "l":
                                    {
                                        ax.TickLabels._AlignmentType = (Aspose.Cells.Charts.TickLabelAlignmentType.Left);
                                        break;
                                    }

                                case "r":
                                    {
                                        ax.TickLabels._AlignmentType = (Aspose.Cells.Charts.TickLabelAlignmentType.Right);
                                        break;
                                    }
                            }
                            break;
                        }

                    case "baseTimeUnit":
                        {
                            System.String timeUnit = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (timeUnit != null)
                            {
                                ax.BaseUnitScale = (Aspose.Cells.OpenXML.OpenXMLUtil.TimeUnitFromChartTimeUnitString(timeUnit));
                                isSetBaseTimeUnit = (true);
                            }
                            break;
                        }

                    case "majorUnit":
                        {
                            System.String unitStr = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (unitStr != null)
                            {
                                Double unit = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(unitStr);
                                //check if "unit at date axis"
                                if (type.Equals("dateAx"))
                                {
                                    // On date axes the unit is cut to a whole number, so 2.5
                                    // becomes 2 and 0.5 becomes 0. A result of 0 is then ignored,
                                    // like an explicit 0.
                                    unit = (int)unit;
                                }
                                if (unit != 0)
                                {
                                    //pass the "unit at date axis" to major unit setting function
                                    ax.MajorUnit = (unit);
                                }
                            }
                            break;
                        }

                    case "majorTimeUnit":
                        {
                            System.String timeUnit = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (timeUnit != null)
                            {
                                ax.SetInternalMajorUnitScale(Aspose.Cells.OpenXML.OpenXMLUtil.TimeUnitFromChartTimeUnitString(timeUnit));
                                ax.HasMajorUnitScale = (true);
                            }
                            // isSetMajorUnitScale is set even when majorTimeUnit has no val, which
                            // still keeps the base unit from being copied after the loop.
                            isSetMajorUnitScale =(true);
                            break;
                        }

                    case "minorUnit":
                        {
                            System.String unitStr = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Only the exact text "0" is rejected here, so "0.0" is still passed
                            // to MinorUnit.
                            if (unitStr != null && (!unitStr.Equals("0")))
                            {
                                ax.MinorUnit = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(unitStr);
                            }
                            break;
                        }

                    case "minorTimeUnit":
                        {
                            System.String timeUnit = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (timeUnit != null)
                            {
                                ax.SetInternalMinorUnitScale(Aspose.Cells.OpenXML.OpenXMLUtil.TimeUnitFromChartTimeUnitString(timeUnit));
                            }
                            isSetMinorUnitScale = true;
                            break;
                        }

                    case "lblOffset":
                        {
                            System.String offset = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (offset != null)
                            {
                                ax.TickLabels.Offset = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(offset);
                            }
                            break;
                        }

                    case "tickLblSkip":
                        {
                            System.String skip = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (skip != null)
                            {
                                ax.TickLabelSpacing = (Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(skip));
                            }
                            break;
                        }

                    case "tickMarkSkip":
                        {
                            System.String skip = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (skip != null)
                            {
                                ax.TickMarkSpacing = (Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(skip));
                            }
                            break;
                        }

                    case "crossBetween":
                        {
                            data.CrossBetween = (Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr));
                            break;
                        }

                    case "dispUnits":
                        {
                            // A dispUnits element hides the unit label until a dispUnitsLbl inside
                            // it turns the label back on.
                            ax.SetInternalIsDisplayUnitLabelShown(false);
                            this.ReadDispUnits(rdr, ax);
                            break;
                        }

                    case "noMultiLvlLbl":
                        {
                            // noMultiLvlLbl "0" means multi-level labels are on; any other value
                            // or a missing val turns them off.
                            ax.HasMultiLevelLabels = (Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr) == "0");
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            // Axes with no spPr take the theme's subtle line.
            if (!isSetShapeProperties)
            {
                ax.AxisLine.CopyProperties(_chart.ThemeData.SubtleLine);
            }
            // When only baseTimeUnit is given, both the major and minor unit scales take the base
            // unit; for example a base of days gives day-based major and minor units.
            if ((!isSetMajorUnitScale) && (!isSetMinorUnitScale) && (isSetBaseTimeUnit))
            {
                ax.SetInternalMajorUnitScale(ax.BaseUnitScale);
                ax.SetInternalMinorUnitScale(ax.BaseUnitScale);
            }
            return ax;
        }

        /// <exception cref="System.Exception"/>
        private void ReadDispUnits(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Axis ax)
        {
            // Reads display units: a built-in unit such as thousands, or a custom divisor that
            // sets the unit to Custom. Any dispUnitsLbl, even empty, shows the unit label.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "builtInUnit":
                        {
                            System.String builtInUnit = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A missing builtInUnit val is still passed to the mapping.
                            ax.DisplayUnit = (Aspose.Cells.OpenXML.OpenXMLUtil.DisplayUnitTypeFromString(builtInUnit));
                            break;
                        }

                    case "custUnit":
                        {
                            System.String custUnit = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (custUnit != null)
                            {
                                ax.DisplayUnit = (Aspose.Cells.Charts.DisplayUnitType.Custom);
                                ax.m_customUnit = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(custUnit);
                            }
                            break;
                        }

                    case "dispUnitsLbl":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                                ax.SetInternalIsDisplayUnitLabelShown(true);
                            }
                            else
                            {
                                this.ReadDispUnitsLbl(rdr, ax.DisplayUnitLabel);
                                ax.SetInternalIsDisplayUnitLabelShown(true);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadDispUnitsLbl(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.DisplayUnitLabel displayUnitLabel)
        {
            // Reads the display unit label's text, text properties, layout and fill.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "tx":
                        {
                            Aspose.Cells.OpenXML.DataTx tx = ReadTx(rdr, this._chart, this._impData);
                            if (tx != null)
                            {
                                tx.SetDataToDisplayUnitLabel(displayUnitLabel, this._worksheets);
                            }
                            break;
                        }

                    case "txPr":
                        {
                            Aspose.Cells.OpenXML.DataTx txinfo = ReadTxPr(rdr, this._chart);
                            if (txinfo.FontInfo != null)
                            {
                                // When the label already has its own font, theme placeholder names
                                // are replaced by the chart-area font name before the settings are
                                // applied to it. Otherwise the font inherits from the chart font
                                // and is registered.
                                if (displayUnitLabel.GetDisplayFont() != null)
                                {
                                    if (((txinfo.FontInfo.Name != null) && (txinfo.FontInfo.Name == "+mj-lt")) || (((txinfo.FontInfo.Name != null) && (txinfo.FontInfo.Name == "+mn-lt"))))
                                    {
                                        txinfo.FontInfo.Name = this._chart.ChartArea.Font.Name;
                                    }
                                    txinfo.FontInfo.SetTxFont(displayUnitLabel.Font);
                                }
                                else
                                {
                                    txinfo.InheritChartFontInfo(this._chart, false);
                                    displayUnitLabel.FontIndex = Aspose.Cells.OpenXML.OpenXMLUtil.AddFont(txinfo.FontInfo, this._worksheets);
                                }
                                Font font = displayUnitLabel.Font;
                            }
                            break;
                        }

                    case "layout":
                        {
                            Aspose.Cells.OpenXML.DataLayout layout = this.ReadLayout(rdr);
                            if (layout != null)
                            {
                                layout.SetDataToDisplayUnitLabel(this._chart, displayUnitLabel);
                            }
                            break;
                        }

                    case "spPr":
                        {
                            if (rdr.IsEmptyElement)
                            {
                                rdr.Skip();
                            }
                            else
                            {
                                this.ReadSpPr(rdr, displayUnitLabel.ShapeProperties);
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadScaling(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Axis ax)
        {
            // Reads axis scaling. A logBase makes the axis logarithmic with that base, and
            // orientation "maxMin" reverses the plot order. max and min set fixed limits.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "logBase":
                        {
                            System.String base_ = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (base_ != null)
                            {
                                ax.IsLogarithmic = (true);
                                ax.LogBase =Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(base_);
                            }
                            break;
                        }

                    case "orientation":
                        {
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (val == "maxMin")
                            {
                                ax.IsPlotOrderReversed = true;
                            }
                            else if (val == "minMax")
                            {
                                ax.IsPlotOrderReversed = false;
                            }
                            break;
                        }

                    case "max":
                        {

                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // max is parsed whatever its val, including a missing one.
                            ax.MaxValue =(Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(val));
                            break;
                        }

                    case "min":
                        {
                          
                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // A min of "-" is read as zero.
                            if (val == "-")
                            {
                                ax.MinValue =(Constants.DoubleZero) ;

                            }
                            else
                            {
                                ax.MinValue =(Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(val));
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
        }

        /// <exception cref="System.Exception"/>
        private void ReadLegendEntry(Aspose.Cells.Xml.XmlTextReader rdr, Aspose.Cells.Charts.Legend legend)
        {
            // Reads one legend entry. idx selects the existing entry of the legend, so it must
            // come before delete and txPr, as it does in the schema. A missing idx throws an
            // InvalidData exception naming legendEntry.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            Aspose.Cells.Charts.LegendEntry entry = null;
            rdr.Read();
            while ((Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr)))
            {
                switch (rdr.LocalName)
                {
                    case "idx":
                        {
                            System.String idx = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            if (idx != null)
                            {
                                int iIdx = Aspose.Cells.OpenXML.OpenXMLUtil.ParseInt(idx);
                                entry = legend.LegendEntries[iIdx];
                            }
                            break;
                        }

                    case "delete":
                        {

                            System.String val = Aspose.Cells.OpenXML.ImpChart.ReadAttrValAndSkip(rdr);
                            // Any delete value except "0", including a missing val, deletes the
                            // entry, but only once an entry has been selected.
                            if (entry != null && val != "0")
                            {
                                entry.IsDeleted =(true);
                            }
                            break;
                        }

                    case "txPr":
                        {
                            Aspose.Cells.OpenXML.DataTx tx = ReadTxPr(rdr, this._chart);
                            if (tx.FontInfo != null && entry != null)
                            {
                                // The entry font inherits missing parts from the chart font before
                                // it is registered.
                                tx.InheritChartFontInfo(this._chart, false);
                                entry.FontIndex = (Aspose.Cells.OpenXML.OpenXMLUtil.AddFont(tx.FontInfo, this._worksheets));
                            }
                            break;
                        }

                    default:
                        {
                            rdr.Skip();
                            break;
                        }
                }
            }
            if (entry == null)
            {
                ThrowMissIdxException("legendEntry");
            }
        }
      

        /// <exception cref="System.Exception"/>
        private void DoPrepare(Aspose.Cells.Xml.XmlTextReader tr)
        {
            // MoveToContent skips the XML declaration, comments and whitespace. The first element
            // must be chartSpace, or an InvalidData exception is thrown. The reader stays on that
            // element so the caller can test IsEmptyElement and read its children.
            tr.MoveToContent();
            if (tr.NodeType != Aspose.Cells.Xml.XmlNodeType.Element || tr.LocalName != "chartSpace")
            {
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, "chartSpace root element eror");
            }
        }
    }
}
