/*
 * Writes one chart as an extended-chart ("chartex") XML part, using the "c" prefix for chart
 * elements, "a" for DrawingML and "r" for relationships. Write is the entry point and runs in this
 * order: interruption check, formula-builder reset, chartData, chart (title, plot area, legend),
 * chart-area shape and text properties, format overrides, then print settings. Series data is
 * written once in chartData under ids 0, 1, 2… in NSeries order. Each plotted series points back
 * to its block by writing the same index as dataId. Every instance helper writes through the
 * writer field that Write assigns, so none of them can run before Write.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Helper;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Utility;
using Aspose.Cells.Xml;
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;
namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Keeps the chart, its workbook and the export context for one export. GetFormula,
    /// ConvertChartData and WriteChartDataLvl are virtual, so a subclass can change how data ranges
    /// and cached levels are written.
    /// </summary>
    internal class ExpChartEx : EntryWriter
    {
        /// <summary>
        /// The chart being exported; the constructor takes it from the export context.
        /// </summary>
        [CXXRawPointerMember]
        private Chart _chart;
        /// <summary>
        /// The workbook that owns the chart, used for its interrupt monitor and for resolving
        /// colors and number formats.
        /// </summary>
        [CXXRawPointerMember]
        private Workbook _workbook;


        /// <summary>
        /// Shared export context: supplies the formula builder, the schema namespace helper and
        /// XlsxRid, the relationship id of an embedded data workbook (null when there is none).
        /// </summary>
        [CXXRawPointerMember]
        internal DataExpChart _expChartData;
        /// <summary>
        /// Returns true when a non-null chart carries the chartex namespace URI, or when the type
        /// is one of the eight listed extended types; otherwise false. A null chart is allowed, and
        /// then only the type decides, e.g. (null, Funnel) gives true and (null, Column) gives
        /// false.
        /// </summary>
        internal static bool IsChartEx2014(Chart chart, ChartType type)
        {
            if (chart != null && chart.URI == "http://schemas.microsoft.com/office/drawing/2014/chartex")
                return true;
            switch (type)
            {
                case ChartType.BoxWhisker:
                case ChartType.Funnel:
                case ChartType.ParetoLine:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Waterfall:
                case ChartType.Histogram:
                case ChartType.Map:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Assigned at the start of Write and used by every instance helper; it stays null until
        /// Write runs.
        /// </summary>
        [CXXRawPointerMember]
        private XmlTextWriter writer = null;
        /// <summary>
        /// Caches the chart and workbook from the context. ExpData is dereferenced here, so the
        /// context must already be attached to an export.
        /// </summary>
        internal ExpChartEx(DataExpChart expChartData)
        {
            this._expChartData = expChartData;
            this._chart = expChartData.Chart;
            this._workbook = expChartData.ExpData.Workbook;
        }
        private void DoPrepare()
        {
        }
        /// <summary>
        /// Returns without writing anything when the workbook's interrupt monitor reports an
        /// interruption, so the output stays empty and is not a partial document.
        /// </summary>
        internal override void Write(XmlTextWriter writer)
        {
            if (_workbook.m_InterruptMonitor.CheckInterrupt())
                return;
            this.writer = writer;
            DoPrepare();
            // The formula builder lives on the shared ExpData and may already have been used for
            // other parts. It is created on first use, and the two reset calls bind it to this
            // chart's worksheet before GetFormula renders any range.
            if (_expChartData.ExpData.FormulaBuilder == null) _expChartData.ExpData.InitFormulaBuilder();
            _expChartData.ExpData.FormulaBuilder.ResetSheet(_chart.Worksheet);
            _expChartData.ExpData.FormulaBuilder.ResetForChart();

            writer.WriteStartDocument(true);
            writer.WriteStartElement("c:chartSpace");
            //relationship
            writer.WriteAttributeString("xmlns", "c", null, "http://schemas.microsoft.com/office/drawing/2014/chartex");
            writer.WriteAttributeString("xmlns", "a", null, this._expChartData.ExpData.SchemasHelper.DrawingmlMain2006);
            writer.WriteAttributeString("xmlns", "r", null, this._expChartData.ExpData.SchemasHelper.Relationships);

            // The calls below emit chartSpace's children in a fixed sequence. Moving a call
            // changes the element order in the output.
            WriteChartData();
            WriteChart();
            // Write ShapeProperties
            WriteSpPr(writer, _chart.ChartArea.ShapeProperties);
            // Write TextProperties
            ExpChart.WriteTxPr(writer, this._chart.ChartArea);
            // Format overrides come before print settings.
            this.WriteFmtOvrs();
            //  Write PRINT SETTINGS
            WritePrintSettings();
            // Closes chartSpace and the document, then Flush pushes any buffered output to the
            // underlying stream.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        /// <summary>
        /// Writes nothing when the override list is null or empty, so no empty fmtOvrs element
        /// appears. Each override becomes an fmtOvr keyed by its Id. When the override has a color,
        /// it is wrapped as spPr/solidFill. When it has no color, only the bare fmtOvr with its idx
        /// is written.
        /// </summary>
        private void WriteFmtOvrs()
        {
            if (_chart.FmtOvrs != null && _chart.FmtOvrs.Count > 0)
            {
                writer.WriteStartElement("c:fmtOvrs");
                foreach (var item in _chart.FmtOvrs)
                {
                    writer.WriteStartElement("c:fmtOvr");
                    writer.WriteAttributeString("idx", OpenXMLUtil.CvtToString(item.Id));
                    if (item.Color != null)
                    {
                        writer.WriteStartElement("c:spPr");
                        writer.WriteStartElement("a:solidFill");
                        ExpShapeFormat.WriteColor(writer, item.Color, -1, _chart.Worksheet.Workbook);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// Emits one c:data block per series, numbered by position in NSeries. WriteSeries writes
        /// the same position as dataId, so both loops must walk the series in the same order or
        /// series will bind to the wrong data.
        /// </summary>
        private void WriteChartData()
        {
            writer.WriteStartElement("c:chartData");
            // With an embedded data workbook, externalData references it by relationship id and
            // sets autoUpdate to 0.
            if (this._expChartData.XlsxRid != null)
            {
                this.writer.WriteStartElement("c:externalData");
                this.writer.WriteAttributeString("r:id", this._expChartData.XlsxRid);
                this.writer.WriteAttributeString("c:autoUpdate", "0");
                this.writer.WriteEndElement();
            }
            int i = 0;
            // The counter advances for every series, including one without category or value data,
            // which yields an empty c:data element but still uses up its id.
            foreach (Series ser in _chart.NSeries)
            {
                writer.WriteStartElement("c:data");
                writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(i));
                //label & category
                if (ser.XValuesParseData != null)
                    WriteChartDataDim("strDim", ser.XValuesParseData, "cat");
                //value
                if (ser.ValuesParseData != null)
                {
                    // The value dimension's type attribute depends on the series type. Sunburst
                    // and treemap use "size", map uses "colorVal", and every other type keeps
                    // "val". For example, a treemap series produces numDim type="size".
                    string type = "val";
                    switch (ser.Type)
                    {
                        case ChartType.Sunburst:
                        case ChartType.Treemap:
                            type = "size";
                            break;
                        case ChartType.Map:
                            type = "colorVal";
                            break;
                    }
                    WriteChartDataDim("numDim", ser.ValuesParseData, type);
                }
                writer.WriteEndElement();
                i++;
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Sets the builder's Owner before asking the data for its expression, so the expression is
        /// resolved against this data object. Returns null when there is no expression. The "=[0]!"
        /// prefix is tested before the plain "=", so the longer prefix is removed whole. For
        /// example, "=Sheet1!$B$2:$B$6" becomes "Sheet1!$B$2:$B$6".
        /// </summary>
        internal virtual string GetFormula(ChartData value)
        {
            _expChartData.ExpData.FormulaBuilder.Owner = value;
            string formula = value.GetExpression(this._expChartData.ExpData.FormulaBuilder);
            if (formula == null)
                return null;
            if (formula.StartsWith("=[0]!"))
                formula = formula.Substring("=[0]!".Length);
            else if (formula.StartsWith("="))
                formula = formula.Substring(1);
            return formula;
        }
        /// <summary>
        /// Identity in this class. The kind argument is 0 for a series name (WriteSeries), 1 for
        /// categories and 2 for any value dimension (WriteChartDataDim).
        /// </summary>
        internal virtual ChartData ConvertChartData(ChartData data, int type)
        {
            return data;
        }
        /// <summary>
        /// Writes a strDim or numDim element with the given type. Inside it goes c:f, holding the
        /// range formula, followed by whatever WriteChartDataLvl adds. A "cat" type asks
        /// ConvertChartData for kind 1, and val, size or colorVal ask for kind 2.
        /// </summary>
        private void WriteChartDataDim(string nodeName, ChartData value0, string type)
        {
            ChartData value = this.ConvertChartData(value0, type == "cat" ? 1 : 2);
            writer.WriteStartElement("c", nodeName, null);
            writer.WriteAttributeString("type", type);
            //WriteFormula
            writer.WriteStartElement("c:f");

            // The formula is assumed to run down a column. Horizontal data is marked with
            // dir="row" so the range is read across.
            if (!value.IsVertical)
                writer.WriteAttributeString("dir", "row");
            string formula = GetFormula(value);
            writer.WriteString(formula);
            writer.WriteEndElement();
            // Level content goes after the closed c:f element, still inside the dimension element.
            this.WriteChartDataLvl(writer, value, type);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Hook for writing cached level values after the formula; it is empty here, so only the
        /// formula is exported.
        /// </summary>
        [JavaThrows(true)]
        internal virtual void WriteChartDataLvl(Aspose.Cells.Xml.XmlTextWriter writer, ChartData chartData, string type)
        {
        }
        #region Chart
        /// <summary>
        /// A title is written only when the chart has an internal title object, and WriteTitle then
        /// also skips it when it is invisible. The plot area and legend follow in that order inside
        /// c:chart.
        /// </summary>
        private void WriteChart()
        {
            writer.WriteStartElement("c:chart");
            //Write Title
            if (_chart.GetInternalTitle() != null)
                WriteTitle(_chart.GetInternalTitle(), true);
            //Write PLOT AREA
            WritePlotArea();
            //Write LEGEND
            WriteLegend();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps a position to a one-letter side code for titles and legends. Corner and any
        /// unlisted value fall back to "t"; for example, Bottom gives "b".
        /// </summary>
        private static string ToTitlePos(LegendPositionType type)
        {
            switch (type)
            {
                case LegendPositionType.Bottom: return "b";
                case LegendPositionType.Left: return "l";
                case LegendPositionType.Right: return "r";
                case LegendPositionType.Top: return "t";
                case LegendPositionType.Corner: return "t";
            }
            return "t";
        }
        /// <summary>
        /// Writes nothing for a missing or invisible title. Only the chart title gets pos, align
        /// and overlay attributes; axis titles, which pass false, get just text and shape
        /// properties.
        /// </summary>
        private void WriteTitle(Title title, bool isChartTitle)
        {
            if (title == null || !title.IsVisible)
                return;
            writer.WriteStartElement("c:title");
            if (isChartTitle)
            {
                writer.WriteAttributeString("pos", ToTitlePos(title.Position));
                writer.WriteAttributeString("align", EnumHelper.FromPosAlignType(title.Position, title.PosAlignType));
                writer.WriteAttributeString("overlay", title.OverLay ? "1" : "0");
            }
            WriteTextFrame(title);
            //ShapeProperties
            WriteSpPr(writer, title.ShapeProperties);

            writer.WriteEndElement();
        }
        /// <summary>
        /// Rich-text path: bodyPr is built from the frame's alignment, rotation, stacking, wrapping
        /// and autofit settings, followed by an empty lstStyle and a single paragraph built from
        /// the frame's character runs. CheckFld is switched on for that paragraph exporter before
        /// it writes.
        /// </summary>
        private void WriteRichTx(ChartTextFrame dLabel)
        {
            writer.WriteStartElement("c:tx");
            writer.WriteStartElement("c:rich");
            ExpChart.WriteBodyPr(writer, dLabel.TextVerticalAlignment, dLabel.IsAutomaticRotation, dLabel.RotationAngle, dLabel.IsStackedText, dLabel.IsEaVert, dLabel.ReadingOrder, dLabel.m_IsTextWrapped, dLabel.IsResizeShapeToFitText, null, dLabel);
            writer.WriteElementString("a:lstStyle", null);
            //FONT
            DataExpParagraph exp = DataExpParagraph.GetDataExpParagraph(dLabel, this._workbook);
            exp.CheckFld = true;
            ExpChart.WriteP(writer, exp, 0);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes tx/txData holding an optional formula (f) and an optional literal value (v), and
        /// writes nothing when both are empty. For example, f null and v "Revenue" gives a txData
        /// that contains only v.
        /// </summary>
        private void WriteSimpleTx(string f, string v)
        {
            if (StringHelper.IsEmpty(f) && StringHelper.IsEmpty(v))
                return;
            writer.WriteStartElement("c:tx");
            writer.WriteStartElement("c:txData");
            if (!StringHelper.IsEmpty(f))
            {
                writer.WriteElementString("c:f", f);
            }
            if (!string.IsNullOrEmpty(v))
            {
                writer.WriteElementString("c:v", v);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        /// <summary>
        /// A frame with automatic text and no display font is skipped entirely. More than one
        /// character run selects the rich-text path, which returns early without a separate txPr.
        /// Otherwise custom text is written as a literal value, followed by txPr for its
        /// formatting.
        /// </summary>
        private void WriteTextFrame(ChartTextFrame textFrame)
        {
            Font font = textFrame.GetDisplayFont();
            if (font == null && textFrame.IsAutoText)
                return;

            if (textFrame.CharsList != null && textFrame.CharsList.Count > 1)
            {
                WriteRichTx(textFrame);
                return;
            }
            if (!textFrame.IsAutoText)
                WriteSimpleTx(null, textFrame.InnerText);
            ExpChart.WriteTxPr(writer, textFrame);
        }
        /// <summary>
        /// Sunburst, treemap and map charts have no axes; every other type does.
        /// </summary>
        private static bool HasAxis(ChartType type)
        {
            switch (type)
            {
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Map:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Axes get ids counting up from 0: the category axis 0, then the value axis 1 unless the
        /// chart is a funnel, then a pareto secondary value axis if one exists. A pareto chart
        /// therefore uses 0, 1 and 2, which matches axisId 1 on its column series and 2 on its
        /// pareto lines. With no series, the plot area holds only an empty plotAreaRegion.
        /// </summary>
        private void WritePlotArea()
        {
            writer.WriteStartElement("c:plotArea");
            this.WritePlotAreaRegion();
            if (_chart.NSeries.Count > 0)
            {
                int axisId = 0;
                //AXIS
                if (HasAxis(this._chart.Type))
                {
                    this.WriteAxis(_chart.CategoryAxis, true, axisId++);
                    if (_chart.Type != ChartType.Funnel)
                        this.WriteAxis(_chart.ValueAxis, false, axisId++);
                }
                if (_chart.Type == ChartType.ParetoLine && _chart.m_SecondValueAxis != null)
                {
                    this.WriteAxis(_chart.m_SecondValueAxis, false, axisId++);
                }
                // Write ShapeProperties
                this.WriteSpPr(writer, _chart.PlotArea.ShapeProperties);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Series are written in index order. For a pareto chart, all the line series are appended
        /// after every column series.
        /// </summary>
        private void WritePlotAreaRegion()
        {
            writer.WriteStartElement("c:plotAreaRegion");
            if (_chart.NSeries.Count > 0)
            {
                //all series
                for (int i = 0; i < _chart.NSeries.Count; i++)
                {
                    Series ser = _chart.NSeries[i];
                    WriteSeries(ser, i);
                }
                if (_chart.Type == ChartType.ParetoLine)
                {
                    WriteParetoLines();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// One pareto line per series, each owned by the series at the same index.
        /// </summary>
        private void WriteParetoLines()
        {
            for (int i = 0; i < _chart.NSeries.Count; i++)
            {
                Series ser = _chart.NSeries[i];
                WriteParetoLine(ser, i);
            }

        }
        /// <summary>
        /// ownerIdx ties the line to its column series, and formatIdx uses odd numbers index*2+1,
        /// so index 0 gets 1 and index 2 gets 5. Shape properties are written only for the first
        /// series, and only when it has a ParetoLine.
        /// </summary>
        private void WriteParetoLine(Series series, int index)
        {
            writer.WriteStartElement("c:series");
            writer.WriteAttributeString("layoutId", "paretoLine");
            writer.WriteAttributeString("ownerIdx", OpenXMLUtil.CvtToString(index));
            var guid = Guid.NewGuid();
            string gid = guid.ToString();
            // Builds uniqueId by joining the version parts without their dots and overwriting that
            // many leading characters of a new lowercase GUID. For example, parts "1", "2", "3"
            // give "123", which replaces the first three GUID characters; the result is wrapped in
            // braces.
            var verison = CellsHelper.GetVersion();
            var versionParts = verison.Split('.');
            string pre = versionParts[0];
            for (int i = 1; i < versionParts.Length; i++)
            {
                pre = pre + versionParts[i];
            }
            //replace the start of the guid with the version digits
            gid = pre + gid.Substring(pre.Length);
            writer.WriteAttributeString("uniqueId", "{" + gid + "}");
            writer.WriteAttributeString("formatIdx", OpenXMLUtil.CvtToString(index * 2 + 1));
            if (index == 0 && series.ParetoLine != null)
            {
               this.WriteSpPr(writer, series.ParetoLineShapeProperties);
            }
            //axisId
            writer.WriteStartElement("c:axisId");
            // Binds the line to axis id 2, the secondary value axis that WritePlotArea numbers
            // third for pareto charts.
            writer.WriteAttributeString("val", "2");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        /// <summary>
        /// Maps a chart type to a layoutId. Column, Histogram and any unlisted type all map to
        /// "clusteredColumn".
        /// </summary>
        private static string ToChartType(ChartType type)
        {
            switch (type)
            {
                case ChartType.BoxWhisker:
                    return "boxWhisker";
                case ChartType.Column:
                    return "clusteredColumn";
                case ChartType.Funnel:
                    return "funnel";
                case ChartType.ParetoLine:
                    return "paretoLine";
                case ChartType.Sunburst:
                    return "sunburst";
                case ChartType.Treemap:
                    return "treemap";
                case ChartType.Waterfall:
                    return "waterfall";
                case ChartType.Histogram:
                    return "clusteredColumn";
                case ChartType.Map:
                    return "regionMap";

            }
            return "clusteredColumn";
        }

        /// <summary>
        /// Builds an uppercase braced GUID with the two parts of the fixed string, split on '.',
        /// spliced in. For a first group "CD58A7C2", it keeps "CD58", adds the second part and
        /// keeps the last two characters "C2". For a last group "29BCF4BB2A77", it keeps "29BC",
        /// adds the first part and keeps "BB2A77". Two-character parts replace exactly two
        /// characters, so the group lengths stay 8 and 12.
        /// </summary>
        internal static string GetGuid1()
        {

            var versionParts = "22.06".Split('.');
            Guid nx = Guid.NewGuid();
            var str = nx.ToString(null, CultureInfo.InvariantCulture);
            str = str.ToUpper(); // like CD58A7C2-A15D-4741-8FE6-29BCF4BB2A77
            var strs = str.Split('-');
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            var strpart = strs[0];
            sb.Append(strpart.Substring(0, strpart.Length - 4));
            sb.Append(versionParts[1]);
            sb.Append(strpart.Substring(strpart.Length - 2, 2));
            sb.Append("-");
            strpart = strs[1];
            sb.Append(strpart);
            sb.Append("-");
            strpart = strs[2];
            sb.Append(strpart);
            sb.Append("-");
            strpart = strs[3];
            sb.Append(strpart);
            sb.Append("-");
            strpart = strs[4];
            sb.Append(strpart.Substring(0, 4));
            sb.Append(versionParts[0]);
            sb.Append(strpart.Substring(6, strpart.Length - 6));
            sb.Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// Returns a new uppercase GUID in braces with nothing spliced in.
        /// </summary>
        internal static string GetGuid()
        {
            Guid nx = Guid.NewGuid();
            var str = nx.ToString(null, CultureInfo.InvariantCulture);
            str = str.ToUpper(); //CD58A7C2-A15D-4741-8FE6-29BCF4BB2A77
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.Append(str);
            sb.Append("}");
            return sb.ToString(); // "{CD58A7C2-A15D-4741-8FE6-29BCF4BB2A77}"
        }
        /// <summary>
        /// A pareto series is written with the clusteredColumn layout; its line part is emitted
        /// separately by WriteParetoLine. The uniqueId is regenerated on every export through
        /// GetGuid1, and formatIdx is omitted when FormatId is -1.
        /// </summary>
        private void WriteSeries(Series series, int index)
        {
            writer.WriteStartElement("c:series");
            if (series.Type == ChartType.ParetoLine)
                writer.WriteAttributeString("layoutId", "clusteredColumn");
            else
                writer.WriteAttributeString("layoutId", ToChartType(series.Type));
            //hidden
            if (series.IsHidden)
                writer.WriteAttributeString("hidden", "1");
            //uniqueId
            writer.WriteAttributeString("uniqueId", GetGuid1());

            //formatIdx
            if (series.FormatId != -1)
            {
                writer.WriteAttributeString("formatIdx", OpenXMLUtil.CvtToString(series.FormatId));
            }

            //tx
            if (series._nameParseData != null)
            {
                // The series name uses converter kind 0. With an embedded data workbook, an empty
                // text and a non-empty number list, the first number is written as invariant text;
                // for example, 2024.5 becomes "2024.5".
                var v = this.ConvertChartData(series._nameParseData, 0);
                var simpleText = v.SimpleText;
                if (this._expChartData.XlsxRid != null && string.IsNullOrEmpty(simpleText) && v.NumberList != null
                    && v.NumberList.Count > 0)
                {
                    simpleText = Convert.ToString(v.NumberList[0], CultureInfo.InvariantCulture);
                }
                this.WriteSimpleTx(GetFormula(v), simpleText);
            }
            //spPr
            this.WriteSpPr(writer, series.ShapeProperties);
            // When every stored point's shape properties equal the series' own, the dataPt
            // elements below are written with only their idx, so the series formatting is not
            // repeated per point.
            bool spOfSerEqualSpOfChartPoints = true;
            if (series.GetInternalPoints() != null)
            {
                ChartPointCollection points = series.Points;
                spOfSerEqualSpOfChartPoints = IsSpOfSeriesSameSpOfChartPoints(series);
            }
            //pt 
            if (series.GetInternalPoints() != null)
            {
                ChartPointCollection points = series.Points;
                // Only points with non-automatic formatting get a dataPt element; automatic points
                // inherit from the series.
                for (int i = 0; i < points.CountOfPointObjects; i++)
                {
                    ChartPoint point = points.GetPointByIndex(i);
                    if (point.IsAuto)
                        continue;
                    writer.WriteStartElement("c:dataPt");
                    writer.WriteAttributeString("idx", OpenXMLUtil.CvtToString(point.Index));
                    if (!spOfSerEqualSpOfChartPoints)
                        WriteSpPr(writer, point.ShapeProperties);
                    writer.WriteEndElement();
                }
            }
            //DATALABELS
            if (HasDataLabels(series))
                WriteDataLabels(series.dataLabels, series);
            //dataId
            if (series.ValuesParseData != null || series.XValuesParseData != null)
            {
                writer.WriteStartElement("c:dataId");
                writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(index));
                writer.WriteEndElement();
            }
            // A pareto column series is bound to value axis id 1; its lines use id 2.
            if (series.Type == ChartType.ParetoLine)
            {
                writer.WriteStartElement("c:axisId");
                writer.WriteAttributeString("val", "1");
                writer.WriteEndElement();
            }
            this.WriteLayoutPr(series);
            // Value colors apply only to map series that have a value-color object.
            if (series.Type == ChartType.Map && series._valueColor != null)
            {
                WriteValueColors(series);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Returns true when there are no stored points or when every point's shape properties
        /// match the series' own; the first mismatch returns false.
        /// </summary>
        private bool IsSpOfSeriesSameSpOfChartPoints(Series ser)
        {
            if (ser.GetInternalPoints() != null)
            {
                ShapePropertyCollection spOfSeries = ser.ShapeProperties;
                ChartPointCollection points = ser.GetInternalPoints();
                for (int i = 0, count = points.Count; i < count; i++)
                {
                    ChartPoint point = points[i];
                    if (!(point.ShapeProperties.IsSame(spOfSeries, null)))
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The layoutPr element is always written, and it stays empty for types without layout
        /// settings (the default case).
        /// </summary>
        private void WriteLayoutPr(Series series)
        {
            writer.WriteStartElement("c:layoutPr");
            SeriesLayoutProperties layout = series.LayoutProperties;
            switch (series.Type)
            {
                case ChartType.Waterfall:
                    // Write Connector Lines visibility setting
                    if (!layout.ShowConnectorLines)
                    {
                        // Connector lines are visible by default, so a visibility element is
                        // written only when they are turned off.
                        ExpChartEx.WriteElmWithAttrVal(writer, "c:visibility", "connectorLines", "0");
                    }
                    // Write Subtotals settings
                    if (layout.Subtotals.Length > 0)
                    {
                        writer.WriteStartElement("c:subtotals");
                        for (int i = 0; i < layout.Subtotals.Length; i++)
                        {
                            ExpChartEx.WriteElmWithAttrVal(writer, "c:idx", "val", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(layout.Subtotals[i]));
                        }
                        writer.WriteEndElement();
                    }
                    else
                    {
                        writer.WriteRaw("<c:subtotals/>");
                    }
                    break;
                case ChartType.Sunburst:
                    // Write Parent LabelLayout setting
                    if (layout.IsSet(64))
                    {
                        string val = "overlapping";
                        switch (layout.LabelOptions)
                        {
                            case ParentLabelLayoutType.None:
                                val = "none";
                                break;
                            case ParentLabelLayoutType.Banner:
                                val = "banner";
                                break;

                        }
                        ExpChartEx.WriteElmWithAttrVal(writer, "c:parentLabelLayout", "val", val);
                    }
                    break;
                case ChartType.BoxWhisker:
                    // Box-whisker charts always write all four visibility flags and the quartile
                    // method; any calculation type other than Inclusive is written as "exclusive".
                    writer.WriteStartElement("c:visibility");
                    writer.WriteAttributeString("meanLine", layout.ShowMeanLine ? "1" : "0");
                    writer.WriteAttributeString("meanMarker", layout.ShowMeanMarker ? "1" : "0");
                    writer.WriteAttributeString("nonoutliers", layout.ShowInnerPoints ? "1" : "0");
                    writer.WriteAttributeString("outliers", layout.ShowOutlierPoints ?
                        "1" : "0");
                    writer.WriteEndElement();
                    ExpChartEx.WriteElmWithAttrVal(writer, "c:statistics", "quartileMethod",
                        (layout.QuartileCalculation == QuartileCalculationType.Inclusive) ?
                        "inclusive" : "exclusive");
                    break;
                case ChartType.ParetoLine:
                case ChartType.Histogram:
                    // With aggregation selected, the aggregation element replaces binning
                    // entirely.
                    if (layout.LabelOptions == ParentLabelLayoutType.Aggregation)
                    {
                        writer.WriteElementString("c:aggregation", null);
                        break;
                    }
                    AxisBins bins = layout.Bins;
                    writer.WriteStartElement("c:binning");
                    // Without a bins object, binning carries only intervalClosed="l" when
                    // left-closed intervals are set. Bins grouped by category produce an empty
                    // binning element.
                    if (bins == null)
                    {
                        if (layout.IsIntervalLeftClosed)
                        {
                            writer.WriteAttributeString("intervalClosed", "l");
                        }
                    }
                    else if (bins != null && !bins.IsByCategory)
                    {
                        // Overflow and underflow are written as "auto" or as the numeric limit,
                        // and only when enabled. Bin count and bin size appear only when not
                        // automatic.
                        if (bins.IsOverflowEnabled)
                        {
                            writer.WriteAttributeString("overflow", bins.AutoOverflow ? "auto" : OpenXMLUtil.CvtToString(bins.Overflow));
                        }
                        if (bins.IsUnderflowEnabled)
                        {
                            writer.WriteAttributeString("underflow", bins.AutoUnderflow ? "auto" : OpenXMLUtil.CvtToString(bins.Underflow));
                        }
                        if (!bins.AutoCount)
                        {
                            writer.WriteStartElement("c:binCount");
                            writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(bins.Count));
                            writer.WriteEndElement();
                        }

                        if (!bins.AutoWidth)
                        {
                            writer.WriteStartElement("c:binSize");
                            writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(bins.Width));
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                    break;
                case ChartType.Map:
                    // Map charts write the region label layout and then the geography block.
                    writer.WriteStartElement("c:regionLabelLayout");
                    writer.WriteAttributeString("val", ToRegionLabelLayout(layout.MapLabelLayout));
                    writer.WriteEndElement();
                    this.WriteGeography(layout);
                    break;
                default:
                    // Do Nothing
                    break;
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Unlisted projections map to "automatic", though WriteGeography never writes the
        /// Automatic value.
        /// </summary>
        private static string ToProjectionType(MapChartProjectionType val)
        {
            switch (val)
            {
                case MapChartProjectionType.Albers: return "albers";
                case MapChartProjectionType.Miller: return "miller";
                case MapChartProjectionType.Mercator: return "mercator";
            }
            return "automatic";
        }
        /// <summary>
        /// Unlisted region types map to "automatic"; WriteGeography skips the Automatic value.
        /// </summary>
        private static string ToRegionType(MapChartRegionType val)
        {
            switch (val)
            {
                case MapChartRegionType.DataOnly: return "dataOnly";
                case MapChartRegionType.CountryRegionList: return "countryRegionList";
                case MapChartRegionType.World: return "world";
            }
            return "automatic";
        }
        /// <summary>
        /// The projection and region attributes are written only when not automatic. The culture
        /// and attribution attributes go out only together with a cached geography, and they must
        /// be written before the raw cache because attributes cannot follow child content. The
        /// cache is stored with the cx: prefix, which is rewritten to c: (e.g. "&lt;cx:geoCache"
        /// becomes "&lt;c:geoCache").
        /// </summary>
        private void WriteGeography(SeriesLayoutProperties layout)
        {
            this.writer.WriteStartElement("c:geography");
            if (layout.MapChartProjectionType != MapChartProjectionType.Automatic)
            {
                this.writer.WriteAttributeString("projectionType", ToProjectionType(layout.MapChartProjectionType));
            }
            if (layout.MapChartRegionType != MapChartRegionType.Automatic)
            {
                this.writer.WriteAttributeString("viewedRegionType", ToRegionType(layout.MapChartRegionType));
            }

            if (layout._geoCache != null)
            {
                this.writer.WriteAttributeString("cultureLanguage", layout._MapCultureLanguage);
                this.writer.WriteAttributeString("cultureRegion", layout._MapCultureRegion);
                this.writer.WriteAttributeString("attribution", layout._MapAttribution);
                this.writer.WriteRaw(layout._geoCache.Replace("cx:", "c:"));
            }
            this.writer.WriteEndElement();
        }
        /// <summary>
        /// The valueColors wrapper is opened lazily by the first of min, mid and max that has a
        /// color, so it appears only when at least one color exists. valueColorPositions always
        /// follows, with count taken from the color object. Each min, mid or max entry is written
        /// only when its value type is not None.
        /// </summary>
        private void WriteValueColors(Series ser)
        {
            SeriesValueColor color = ser._valueColor;
            if (color == null)
            {
                this.writer.WriteStartElement("c:valueColorPositions");
                writer.WriteAttributeString("count", "2");
                writer.WriteEndElement();
                return;
            }
            bool hasValueColors = false;
            if (color._minColorPosition != null && color._minColorPosition.Color != null)
            {
                if (!hasValueColors)
                {
                    writer.WriteStartElement("c:valueColors");
                    hasValueColors = true;
                }
                writer.WriteStartElement("c:minColor");
                ExpShapeFormat.WriteColor(writer, color._minColorPosition.Color, this._workbook, false);
                writer.WriteEndElement();
            }
            if (color._middleColorPosition != null && color._middleColorPosition.Color != null)
            {
                if (!hasValueColors)
                {
                    writer.WriteStartElement("c:valueColors");
                    hasValueColors = true;
                }
                writer.WriteStartElement("c:midColor");
                ExpShapeFormat.WriteColor(writer, color._middleColorPosition.Color, this._workbook, false);
                writer.WriteEndElement();
            }
            if (color._maxColorPosition != null && color._maxColorPosition.Color != null)
            {
                if (!hasValueColors)
                {
                    writer.WriteStartElement("c:valueColors");
                    hasValueColors = true;
                }
                writer.WriteStartElement("c:maxColor");
                ExpShapeFormat.WriteColor(writer, color._maxColorPosition.Color, this._workbook, false);
                writer.WriteEndElement();
            }
            if (hasValueColors)
            {
                writer.WriteEndElement();
            }
            this.writer.WriteStartElement("c:valueColorPositions");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(color.Count));
            if (color._minColorPosition != null && color._minColorPosition.ValueType != SeriesColorValueType.None)
            {
                writer.WriteStartElement("c:minPosition");
                this.WriteValueColorPositionValue(color._minColorPosition);
                writer.WriteEndElement();
            }
            if (color._middleColorPosition != null && color._middleColorPosition.ValueType != SeriesColorValueType.None)
            {
                writer.WriteStartElement("c:midPosition");
                this.WriteValueColorPositionValue(color._middleColorPosition);
                writer.WriteEndElement();
            }
            if (color._maxColorPosition != null && color._maxColorPosition.ValueType != SeriesColorValueType.None)
            {
                writer.WriteStartElement("c:maxPosition");
                this.WriteValueColorPositionValue(color._maxColorPosition);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// The Number value type is written as c:number, and any other type as c:percent; both
        /// carry the value in val.
        /// </summary>
        private void WriteValueColorPositionValue(SeriesValueColorPosition position)
        {
            if (position.ValueType == SeriesColorValueType.Number)
                writer.WriteStartElement("c:number");
            else
                writer.WriteStartElement("c:percent");

            writer.WriteAttributeString("val", OpenXMLUtil.CvtToString(position.Value));
            writer.WriteEndElement();
        }
        /// <summary>
        /// Unlisted layouts fall back to "bestFitOnly".
        /// </summary>
        private static string ToRegionLabelLayout(MapChartLabelLayout type)
        {
            switch (type)
            {
                case MapChartLabelLayout.None: return "none";
                case MapChartLabelLayout.ShowAll: return "showAll";
                default: return "bestFitOnly";
            }
        }
        /// <summary>
        /// True when the series has labels, or when any stored point has its own labels object; the
        /// loop stops at the first such point.
        /// </summary>
        private bool HasDataLabels(Series series)
        {
            if (series.dataLabels != null)
            {
                return true;
            }
            ChartPointCollection points = series.Points;
            for (int i = 0; i < points.CountOfPointObjects; i++)
            {
                ChartPoint point = points.GetPointByIndex(i);
                DataLabels labels = point.GetInternalDataLabels();
                if (labels == null)
                {
                    continue;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Series-level labels are written as attributes and children directly on dataLabels, as
        /// defaults. A point's labels are skipped when they equal the series labels, keep automatic
        /// position, have no absolute position and no custom text. Deleted point labels become
        /// dataLabelHidden entries carrying the point index.
        /// </summary>
        private void WriteDataLabels(DataLabels labels, Series series)
        {
            writer.WriteStartElement("c:dataLabels");
            if (labels != null)
            {
                WriteDataLabel(labels, series, null);
            }
            ChartPointCollection points = series.Points;
            for (int i = 0; i < points.CountOfPointObjects; i++)
            {
                ChartPoint point = points.GetPointByIndex(i);
                DataLabels pointLabels = point.GetInternalDataLabels();
                if (pointLabels == null)
                {
                    continue;
                }
                if (pointLabels.IsSame(labels) && pointLabels.IsAutoPos && !pointLabels.IsAbsolutePosBeSet
                     && StringHelper.IsEmpty(pointLabels.GetInternalText()))
                {
                    continue;
                }
                if (pointLabels.IsDeleted)
                {
                    writer.WriteStartElement("c:dataLabelHidden");
                    writer.WriteAttributeString("idx", OpenXMLUtil.CvtToString(point.Index));
                    writer.WriteEndElement();
                }
                else
                {
                    WriteDataLabel(pointLabels, series, point);
                }
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes nothing when the format is source-linked and has no code. Otherwise numFmt gets
        /// the code if there is one, plus sourceLinked as 1 or 0.
        /// </summary>
        private void WriteNumberFormat(string fmtCode, bool isLinked)
        {
            if ((String.IsNullOrEmpty(fmtCode)) && (isLinked))
            {
                return;
            }
            writer.WriteStartElement("c:numFmt");
            if (!string.IsNullOrEmpty(fmtCode))
            {
                writer.WriteAttributeString("formatCode", fmtCode);
            }
            writer.WriteAttributeString("sourceLinked", (isLinked == true) ? "1" : "0");
            writer.WriteEndElement();
        }

        /// <summary>
        /// With a point, a dataLabel element carrying the point's idx wraps the output. Without a
        /// point, pos is written as an attribute on the dataLabels element the caller opened, so
        /// this call must come before any child of that element.
        /// </summary>
        private void WriteDataLabel(DataLabels labels, Series series, ChartPoint point)
        {
            if (point != null)
            {

                writer.WriteStartElement("c:dataLabel");
                writer.WriteAttributeString("idx", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(point.Index));
            }
            string pos = OpenXMLUtil.LabelPositionTypeToChartDLblPosString(labels.Position, series.Type);
            if (pos != null)
            {
                writer.WriteAttributeString("pos", pos);
            }
            if (labels.IsNumberSet)
            {
                var fmtCode = ExpChart.GetFormatCode(this._workbook, labels);
                WriteNumberFormat(fmtCode, labels.GetInnerNumberFormatLinked());
            }

            // Write ShapeProperties
            if (!WriteSpPr(writer, labels.ShapeProperties) && !labels.IsAutomaticRotation)
            {
                writer.WriteElementString("c:spPr", null);
            }
            ExpChart.WriteTxPr(writer, labels);
            WriteDataLabelsVisibility(labels);
            if (labels.IsSetSeparator)
            {
                writer.WriteElementString("c:separator", labels.SeparatorValue);
            }
            if (point != null)
            {
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Omitted when series name, category name and value are all hidden; otherwise all three
        /// flags are written.
        /// </summary>
        private void WriteDataLabelsVisibility(DataLabels labels)
        {
            if (!labels.ShowSeriesName && !labels.ShowCategoryName && !labels.ShowValue)
            {
                return;
            }
            writer.WriteStartElement("c:visibility");
            writer.WriteAttributeString("seriesName", labels.ShowSeriesName ? "1" : "0");
            writer.WriteAttributeString("categoryName", labels.ShowCategoryName ? "1" : "0");
            writer.WriteAttributeString("value", labels.ShowValue ? "1" : "0");
            writer.WriteEndElement();
        }
        /// <summary>
        /// Order inside the axis: scaling, title, units, gridlines, tick marks, tick labels, number
        /// format, shape properties, text properties.
        /// </summary>
        private void WriteAxis(Axis axis, bool isCat, int id)
        {

            writer.WriteStartElement("c:axis");
            writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(id));

            if (!axis.IsVisible)
                writer.WriteAttributeString("hidden", "1");
            if (isCat)
                this.WriteCatScaling(axis);
            else
                this.WriteValScaling(axis);
            WriteTitle(axis.GetInternalTitle(), false);
            WriteAxisUnits(axis);
            // Major gridlines are also written for radar chart types even without a gridlines
            // object. Their spPr is written only when shape properties exist or the formatting is
            // not automatic.
            if (axis.GetInternalMajorGridLines() != null || ChartObjUtil.IsRadar(this._chart.Type))
            {
                writer.WriteStartElement("c:majorGridlines");
                if (axis.GetInternalMajorGridLinesShapeProperties() != null || axis.MajorGridLines.FormattingType != ChartLineFormattingType.Automatic)
                    this.WriteSpPr(writer, axis.MajorGridLinesShapeProperties);
                writer.WriteEndElement();
            }
            if (axis.GetInternalMinorGridLines() != null)
            {
                writer.WriteStartElement("c:minorGridlines");
                if (axis.GetInternalMinorGridLinesShapeProperties() != null || axis.MinorGridLines.FormattingType != ChartLineFormattingType.Automatic)
                    this.WriteSpPr(writer, axis.MinorGridLinesShapeProperties);
                writer.WriteEndElement();

            }
            if (axis.MajorTickMark != TickMarkType.None)
            {
                string type = OpenXMLUtil.TickMarkTypeToString(axis.MajorTickMark);
                WriteElmWithAttrVal(writer, "c:majorTickMarks", "type", type);
            }
            if (axis.MinorTickMark != TickMarkType.None)
            {
                string type = OpenXMLUtil.TickMarkTypeToString(axis.MinorTickMark);
                WriteElmWithAttrVal(writer, "c:minorTickMarks", "type", type);
            }
            //Write tickLbl (TICKLABELS)
            if (axis.TickLabels.IsVisible)
            {
                writer.WriteRaw("<c:tickLabels/>");
            }
            // No numFmt is written for a pareto percentage axis whose unlinked tick-label format
            // is exactly "0%". Linked formats pass no code, so WriteNumberFormat may write nothing
            // for them.
            if (!(axis.Chart.Type == ChartType.ParetoLine && axis.DisplayUnit == DisplayUnitType.Percentage
                                && axis.GetInternalTickLabels() != null && axis.tickLabels.numberFormat == "0%" && !axis.tickLabels.NumberFormatLinked))
            {
                string fmtCode = null;
                bool fmtLinked = axis.TickLabels.NumberFormatLinked;
                if (!fmtLinked)
                {
                    fmtCode = ExpChart.GetFormatCode(this._workbook, axis.TickLabels);
                }
                this.WriteNumberFormat(fmtCode, fmtLinked);
            }
            if (axis.m_SpPr != null)
            {
                WriteSpPr(writer, axis.ShapeProperties);
            }

            // txPr is written when the tick-label font differs from the chart-area font, when
            // rotation is not automatic, or when the direction is not horizontal. Without a
            // display font, a custom rotation or direction falls back to the tick labels' Font.
            if (!ExpChart.IsSameAsChildFont(_chart.ChartArea.GetDisplayFont(), axis.TickLabels.GetDisplayFont()) || !axis.TickLabels.IsAutomaticRotation || axis.tickLabels.DirectionType != ChartTextDirectionType.Horizontal)
            // Write TextProperties
            {
                Font font = axis.TickLabels.GetDisplayFont();
                if (font == null && (!axis.TickLabels.IsAutomaticRotation || axis.tickLabels.DirectionType != ChartTextDirectionType.Horizontal))
                {
                    font = axis.TickLabels.Font;
                }
                ExpChart.WriteTxPr(writer, _workbook, font, axis.TickLabels.IsAutomaticRotation, axis.TickLabels.RotationAngle, axis, axis.TickLabels.IsStackedText, axis.TickLabels.IsEaVert, axis.TickLabels.ReadingOrder);

            }

            writer.WriteEndElement();
        }
        [JavaThrows(true)]
        private static void WriteElmWithAttrVal(XmlTextWriter writer, string elmName, string val)
        {
            writer.WriteStartElement("c:" + elmName);
            writer.WriteAttributeString("val", val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes an empty element with a single attribute, e.g. &lt;c:idx val="3"/&gt;.
        /// </summary>
        private static void WriteElmWithAttrVal(XmlTextWriter writer, string elmName, string attrName, string val)
        {
            writer.WriteStartElement(elmName);
            writer.WriteAttributeString(attrName, val);
            writer.WriteEndElement();
        }
        /// <summary>
        /// A None unit writes nothing. A Custom unit writes c:units without a unit attribute. The
        /// label is added only when it exists and is shown.
        /// </summary>
        private void WriteAxisUnits(Axis axis)
        {
            if (axis.DisplayUnit == DisplayUnitType.None)
            {
                return;
            }
            writer.WriteStartElement("c:units");
            if (axis.DisplayUnit != DisplayUnitType.Custom)
            {
                writer.WriteAttributeString("unit", OpenXMLUtil.DisplayUnitTypeToString(axis.DisplayUnit));
            }
            if (axis.GetInternalDisplayUnitLabel() != null && axis.IsDisplayUnitLabelShown)
            {
                this.WriteAxisUnitsLabel(axis.DisplayUnitLabel);
            }
            writer.WriteEndElement();
        }
        private void WriteAxisUnitsLabel(DisplayUnitLabel label)
        {
            writer.WriteStartElement("c:unitsLabel");
            WriteTextFrame(label);
            writer.WriteEndElement();
        }
        /// <summary>
        /// The gap width comes from the first series, which WritePlotArea guarantees exists. It is
        /// written only when it differs from the default (33 for funnel, 50 otherwise), and it is
        /// converted from percent to a fraction, e.g. 150 becomes 1.5.
        /// </summary>
        private void WriteCatScaling(Axis axis)
        {
            writer.WriteStartElement("c:catScaling");
            int gapWidths = -1;
            //Write GapWidth
            var ser = this._chart.NSeries[0];
            switch (ser.Type)
            {
                case ChartType.Funnel:
                    if (ser.GapWidth != 33)
                    {
                        gapWidths = ser.GapWidth;
                    }
                    break;
                default:
                    if (ser.GapWidth != 50)
                    {
                        gapWidths = ser.GapWidth;
                    }
                    break;
            }
            if (gapWidths != -1)
            {
                writer.WriteAttributeString("gapWidth", OpenXMLUtil.CvtToString((double)gapWidths / 100.0));
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Only the bounds and units set by the user are written; automatic ones are left for the
        /// consumer to compute.
        /// </summary>
        private void WriteValScaling(Axis axis)
        {
            writer.WriteStartElement("c:valScaling");

            if (!axis.IsAutomaticMaxValue)
            {
                string maxVal = ExpChart.ScalingMaxMinValToString(axis.maxValue, false);
                writer.WriteAttributeString("max", maxVal);
            }
            if (!axis.IsAutomaticMinValue)
            {
                string minVal = ExpChart.ScalingMaxMinValToString(axis.minValue, false);
                writer.WriteAttributeString("min", minVal);
            }

            if (!axis.IsAutomaticMajorUnit)
            {
                string majorUnit = OpenXMLUtil.CvtToString(axis.MajorUnit); ;
                writer.WriteAttributeString("majorUnit", majorUnit);
            }
            if (!axis.IsAutomaticMinorUnit)
            {
                string minorUnit = OpenXMLUtil.CvtToString(axis.MinorUnit);
                writer.WriteAttributeString("minorUnit", minorUnit);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Nothing is written when the legend is hidden or has no internal object. A corner legend
        /// maps to "r" with Min alignment and to "t" otherwise; every other position uses
        /// ToTitlePos.
        /// </summary>
        private void WriteLegend()
        {
            if (!this._chart.ShowLegend)
            {
                return;
            }
            Legend legend = this._chart.GetInternalLegend();
            if (legend == null)
                return;
            writer.WriteStartElement("c:legend");

            if (legend.Position == LegendPositionType.Corner)
            {
                if (legend.PosAlignType == PosAlignType.Min)
                {
                    writer.WriteAttributeString("pos", "r");
                }
                else
                {
                    writer.WriteAttributeString("pos", "t");
                }
            }
            else
            {
                writer.WriteAttributeString("pos", ToTitlePos(legend.Position));
            }
            writer.WriteAttributeString("align", EnumHelper.FromPosAlignType(legend.Position, legend.PosAlignType));
            writer.WriteAttributeString("overlay", legend.IsOverLay ? "1" : "0");
            ExpChart.WriteTxPr(writer, legend);
            WriteSpPr(writer, legend.ShapeProperties);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Returns false for null shape properties, and otherwise whatever ExpDrawingSpPr.Write
        /// reports. WriteDataLabel uses that result to decide whether to add an empty spPr.
        /// </summary>
        private bool WriteSpPr(XmlTextWriter writer, ShapePropertyCollection spPr)
        {
            if (spPr == null)
                return false;
            return ExpDrawingSpPr.Write(writer, this._expChartData, spPr);
        }
        #endregion
        #region printOptions
        /// <summary>
        /// Written only when the chart has its own page setup, with headerFooter, pageMargins and
        /// pageSetup in that order.
        /// </summary>
        private void WritePrintSettings()
        {
            PageSetup pgSetup = this._chart.m_pageSetup;
            if (pgSetup == null)
                return;

            writer.WriteStartElement("c:printSettings");
            ExpChartSheet.WriteHeaderFooter(writer, pgSetup, "c");
            WritePageMargins(writer, pgSetup, "c");
            WritePageSetups(writer, pgSetup, "c");
            writer.WriteEndElement();
        }
        /// <summary>
        /// All six margins are written in inches as attributes, whatever their values.
        /// </summary>
        private static void WritePageMargins(XmlTextWriter writer, PageSetup pgSetup, string prefix)
        {
            writer.WriteStartElement(prefix, "pageMargins", null);
            writer.WriteAttributeString("l", OpenXMLUtil.CvtToString(pgSetup.LeftMarginInch));
            writer.WriteAttributeString("r", OpenXMLUtil.CvtToString(pgSetup.RightMarginInch));
            writer.WriteAttributeString("t", OpenXMLUtil.CvtToString(pgSetup.TopMarginInch));
            writer.WriteAttributeString("b", OpenXMLUtil.CvtToString(pgSetup.BottomMarginInch));
            writer.WriteAttributeString("header", OpenXMLUtil.CvtToString(pgSetup.HeaderMarginInch));
            writer.WriteAttributeString("footer", OpenXMLUtil.CvtToString(pgSetup.FooterMarginInch));
            writer.WriteEndElement();
        }
        /// <summary>
        /// Skipped unless IsFirstInit is set on the setup. Paper size and first page number are
        /// written only when not automatic. Print quality is written to both DPI attributes only
        /// when it is positive and not 600, and copies only when they are not 1.
        /// </summary>
        private static void WritePageSetups(XmlTextWriter writer, PageSetup pgSetup, string prefix)
        {
            if (pgSetup == null || !pgSetup.IsFirstInit)
                return;

            writer.WriteStartElement(prefix, "pageSetup", null);
            if (!pgSetup.IsAutoPaperSize)
            {
                writer.WriteAttributeString("paperSize", OpenXMLUtil.CvtToString((int)pgSetup.InnerPaperSize));
            }
            if (!pgSetup.IsAutoFirstPageNumber)
            {
                writer.WriteAttributeString("firstPageNumber", OpenXMLUtil.CvtToString(pgSetup.FirstPageNumber));
                writer.WriteAttributeString("useFirstPageNumber", "1");
            }
            writer.WriteAttributeString("orientation", OpenXMLUtil.PageOrientationTypeToString(pgSetup.Orientation));
            if (pgSetup.BlackAndWhite)
                writer.WriteAttributeString("blackAndWhite", "1");
            if (pgSetup.PrintDraft)
                writer.WriteAttributeString("draft", "1");
            if (pgSetup.PrintQuality > 0 && pgSetup.PrintQuality != 600)
            {
                writer.WriteAttributeString("horizontalDpi", OpenXMLUtil.CvtToString(pgSetup.PrintQuality));
                writer.WriteAttributeString("verticalDpi", OpenXMLUtil.CvtToString(pgSetup.PrintQuality));
            }
            if (pgSetup.PrintCopies != 1)
                writer.WriteAttributeString("copies", OpenXMLUtil.CvtToString(pgSetup.PrintCopies));

            writer.WriteEndElement();
        }
        #endregion
    }
}
