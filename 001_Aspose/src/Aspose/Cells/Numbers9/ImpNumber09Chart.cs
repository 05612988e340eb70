/*
 * Builds one chart on a worksheet from a Numbers 09 chart element and links it to the shared shape
 * data. Read adds a placeholder chart whose type comes from the chart-type attribute, then walks
 * the child elements: geometry places the chart, and the model element leads into the formula
 * chart model. That model creates one series per data formula and, after its loop, sets the
 * category data and the series names. Range formulas pass through the NumbersData sheet-name
 * mapping and are resolved against the worksheet captured in the constructor. Each reader method
 * starts on an element and skips children it does not use.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Numbers;
using Aspose.Cells.Numbers9;
using Aspose.Cells.Numbers9.ChartData;
using Aspose.Cells.Xml;
using System;
using System.Collections.Generic;
using System.Text;

namespace Aspose.Cells.Numbers9
{
    /// <summary>
    /// 导入Numbers9Chart
    /// </summary>
    class ImpNumber09Chart
    {
        [CXXRawPointerMember]
        private Worksheet sheet;

        [CXXRawPointerMember]
        private Number9ShapeData shapeData;

        [CXXRawPointerMember]
        private Chart chart;

        private Int32 sheetIndex;

        [CXXRawPointerMember]
        private NumbersData _numbersData = null;

        /// <summary>
        /// 主构造函数
        /// </summary>
        internal ImpNumber09Chart(NumbersData _numbersData, Worksheet sheet, Number9ShapeData shapeData)
        {
            this._numbersData = _numbersData;
            this.sheet = sheet;
            this.shapeData = shapeData;
            // The sheet index is cached so MergeRange can resolve formulas relative to this
            // worksheet.
            this.sheetIndex = sheet.Index;
        }

        /// <summary>
        /// 根据type判断Chart的创建类型
        /// </summary>
        private static ChartType ToChart(string type)
        {
            // Only "2" maps to Column and "13" to Line; null and every other code fall back to
            // Column, so an unrecognised type still yields a chart.
            if (type == null)
            {
                return ChartType.Column;
            }
            switch (type)
            {
                case "2": return ChartType.Column;
                case "13": return ChartType.Line;
            }
            return ChartType.Column;
        }

        /// <summary>
        /// 读取Chart
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            // An empty chart element creates no chart at all; Skip only moves the reader past it.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            //chart-type
            int csIndex = sheet.m_Charts.Add(ToChart(rdr.GetAttribute("chart-type", null)), 0, 0, 0, 0, 100, 100);
            this.chart = sheet.m_Charts[csIndex];
            // Linking the chart object into shapeData lets the caller treat this shape as a chart.
            this.shapeData.Shape = chart.ChartObject;
            this.shapeData.type = MsoDrawingType.Chart;

            // Stepping into the element lets MoveToNextElement visit each child in turn.
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "geometry":
                        // Geometry arrives in points; each value is converted to pixels at
                        // UnitHelper.DPI before the chart is given a free-floating location.
                        ImpNumbersIndex.ReadMediaGeometry(rdr, shapeData);
                        chart.ChartObject.SetLocation(PlacementType.FreeFloating, false,
                            UnitHelper.PtToPx(shapeData.X, UnitHelper.DPI),
                            UnitHelper.PtToPx(shapeData.Y, UnitHelper.DPI),
                            UnitHelper.PtToPx(shapeData.Width, UnitHelper.DPI),
                            UnitHelper.PtToPx(shapeData.Height, UnitHelper.DPI));
                        break;
                    case "chart-model-object":
                        ReadChartModelObject(rdr);
                        break;
                    // Legend information is read past without being applied.
                    case "chart-legendInfo":
                        rdr.Skip();
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// 如果可读，读取chartModel
        /// </summary>
        private void ReadChartModelObject(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();
            // Only consecutive formula-chart-model children are handled; the first other element
            // ends the method without skipping it, which leaves the reader on that element.
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "formula-chart-model")
                {
                    ReadFomulaChartModel(rdr);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 读取FormulaChartModel
        /// </summary>
        private void ReadFomulaChartModel(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            // These lists stay null when their element is missing or empty, and a null list
            // selects the fallbacks after the loop.
            List<String> columnName = null;
            List<String> rowName = null;
            List<String> labelFomula = null;
            List<String> columnLabel = null;
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "geometry":
                        // Geometry can also appear inside the model, and it re-places the chart
                        // the same way Read does.
                        ImpNumbersIndex.ReadMediaGeometry(rdr, shapeData);
                        chart.ChartObject.SetLocation(PlacementType.FreeFloating, false,
                            UnitHelper.PtToPx(shapeData.X, UnitHelper.DPI),
                            UnitHelper.PtToPx(shapeData.Y, UnitHelper.DPI),
                            UnitHelper.PtToPx(shapeData.Width, UnitHelper.DPI),
                            UnitHelper.PtToPx(shapeData.Height, UnitHelper.DPI));
                        break;
                    case "chart-column_names":
                        columnName = ReadNames(rdr);
                        break;
                    case "chart-row_names":
                        rowName = ReadNames(rdr);
                        break;
                    case "chart-name":
                        rdr.Skip();
                        break;
                    case "value-title":
                        rdr.Skip();
                        break;
                    case "category-title":
                        rdr.Skip();
                        break;
                    case "data-formulas":
                        // Every formula becomes a new series in the first chart group, with the
                        // formula as its values; the collection count at creation numbers the
                        // series, and these series are the ones named after the loop.
                        List<String> valueList = ReadFormulas(rdr);
                        if (valueList != null)
                        foreach (String value in valueList)
                        {
                            Series series = new Series(chart.NSeries, chart.NSeries.Count);
                            series.ChartGroup = chart.chartGroups[0];
                            chart.NSeries.AddReadSeries(series);
                            series.Values = value;
                        }
                        break;
                    case "row-label-formulas":
                        labelFomula = ReadFormulas(rdr);
                        break;
                    case "column-label-formulas":
                        columnLabel = ReadFormulas(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            //Set Column Name
            Range rangeColumn = MergeRange(labelFomula);
            if (rangeColumn != null)
            {
                chart.NSeries.CategoryData = rangeColumn.RefersTo;
            }
            else
            {
                if (rowName != null)
                {
                    StringBuilder fomula = new StringBuilder();
                    fomula.Append('{');
                    foreach (String name in rowName)
                    {
                        fomula.Append(name);
                        fomula.Append(',');
                    }
                    // Removes the trailing comma left by the loop.
                    fomula.Remove(fomula.Length - 1, 1);
                    fomula.Append('}');
                    chart.NSeries.CategoryData = fomula.ToString();
                }
            }

            //Set row name
            Range rangeRow = MergeRange(columnLabel);
            if (rangeRow != null)
            {
                // Collapses the range to its last row before it is used for the series names, e.g.
                // A1:C2 becomes A2:C2.
                rangeRow.m_Area.StartRow = rangeRow.m_Area.EndRow;
                chart.NSeries.SetSeriesNames(0, rangeRow.RefersTo, true);
            }
            else
            {
                if (columnName != null)
                {
                    // Stops at the shorter of the two lists, so extra names or extra series are
                    // left unchanged.
                    for (int i = 0; i < chart.NSeries.Count && i < columnName.Count; i++)
                    {
                        chart.NSeries[i].Name = columnName[i];
                    }
                }
            }
        }

        /// <summary>
        /// Unions the range of every formula and returns a range only when the result is exactly
        /// one range; a null list, an empty list or a split result gives null, so the caller uses
        /// its fallback.
        /// </summary>
        private Range MergeRange(List<String> list)
        {
            if (list == null)
            {
                return null;
            }
            UnionRange unionRange = null;
            for (int i = 0; i < list.Count; i++)
            {
                String fomula = list[i];
                // Each formula is parsed relative to this chart's worksheet index.
                UnionRange dataRange = _numbersData.Workbook.Worksheets.CreateUnionRange(fomula, sheetIndex);
                if (unionRange == null)
                {
                    unionRange = dataRange;
                }
                else
                {
                    unionRange = unionRange.Union(dataRange);
                }
            }
            if (unionRange != null && unionRange.RangeCount == 1)
            {
                return unionRange.Ranges[0];
            }
            return null;
        }

        private List<String> ReadFormulas(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            List<String> formulas = new List<String>();
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "fo")
                {
                    // The fs attribute has its spaces removed and its last character dropped, and
                    // its sheet names are then mapped through NumbersData.
                    String fs = rdr.GetAttribute("fs", null);
                    fs = fs.Replace(" ", "");
                    fs = fs.Substring(0, fs.Length - 1);
                    fs = _numbersData.MapChartFormulaSheet(fs);
                    formulas.Add(fs);
                }
                // Skip runs for every child, so non-fo elements are passed over and no element is
                // read twice.
                rdr.Skip();
            }

            return formulas;
        }

        private List<String> ReadNames(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return null;
            }
            List<String> names = new List<String>();
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "string")
                {
                    // Each string child contributes its string attribute, and other children are
                    // skipped.
                    names.Add(rdr.GetAttribute("string", null));
                }
                rdr.Skip();
            }

            return names;
        }
    }
}
