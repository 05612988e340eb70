/*
 * Copies chart series data into the first worksheet of an embedded workbook and points the chart's
 * references at those cells. Each series is placed in a column layout. Categories go down column A
 * from row 2, and each series' name and values share one column starting at column B.
 * ConvertChartData routes each part to ToChartData, which fills the cells and builds the new
 * ChartData. WriteChartDataLvl later writes the collected lists as c:lvl point elements.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using System.Collections.Generic;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Words.Docx
{
	internal class ExpDocChartEx : ExpChartEx
	{

		#region 变量
		/// <summary>
		/// Pairs of ChartData, where element 0 is a source and element 1 is its converted copy;
		/// Check reads them to reuse a conversion.
		/// </summary>
		List<ChartData[]> sourceMap;
		private bool _mIsPivotChart;
		Workbook embeddedWorkbook;
        Cells cells;
        /// <summary>
        /// Zero-based row where category and value data begin; row 0 is left for series names.
        /// </summary>
        int _dataStartRow;
        /// <summary>
        /// Zero-based column for the current series; it starts at 1 because column 0 holds the
        /// categories.
        /// </summary>
        int _col;
		#endregion


		#region 构造函数
		internal ExpDocChartEx(Workbook w, DataExpChart expChartData)
			: base(expChartData)
		{
            this.embeddedWorkbook = w;
            // The embedded workbook takes the source's 1904 date setting so that date serials
            // written into its cells keep their meaning.
            embeddedWorkbook.Settings.Date1904 = expChartData.ExpWorksheet.Workbook.Settings.Date1904;
            this.cells = embeddedWorkbook.Worksheets[0].Cells;
            this.sourceMap = new List<ChartData[]>();
            this._dataStartRow = 1;
            this._col = 1;
		}
		
		#endregion

		#region 方法
		internal override string GetFormula(ChartData value)
		{            
			return value.Values;
		}

        /// <summary>
        /// Type 0 places the series name in row 0 of the current column, type 1 places the
        /// categories in column 0, and type 2 places the values and then moves to the next column.
        /// A series' name must therefore be converted before its values. For example, the first
        /// series takes B1 for its name, A2:A4 for three categories and B2:B4 for its values, and
        /// the next series uses column C.
        /// </summary>
        internal override ChartData ConvertChartData(ChartData data, int type)
        {
            ChartData cd = data == null ? null : Check(data);
            if (cd != null) return cd;
            switch (type) 
            {
                case 0:
                    cd = ToChartData(data, 0, this._col, true);
                    break;
                case 1:
                    cd = ToChartData(data, this._dataStartRow, 0, true);
                    break;
                case 2:
                    cd = ToChartData(data, this._dataStartRow, this._col, false);
                    this._col++;
                    break;
            }
            return cd;
        }

        private ChartData ToChartData(ChartData data, int startRow, int column, bool isStrDim)
        {
            if (data == null) return null;

            bool b = false;
            ArrayList vals = data.ToDataValuesList(data.IsVertical, this._mIsPivotChart, ref b,false);
            // The area is a single column, so three values starting at row 1 in column 1 span rows
            // 1 to 3.
            CellArea area = CellArea.CreateCellArea(startRow, column, startRow + vals.Count - 1, column);
            
            ChartData cd = new ChartData(_expChartData.Chart, "=Sheet1!" + area.ToRefTo(), null);
            cd.FormatCode = data.FormatCode;
            
            cd.NumberList = new ArrayList();
            int counter = startRow;
            foreach (ChartDataValue dv in vals)
            {
                Cell cell = cells[counter, column];
                // A null value leaves the cell empty, but it still takes up a row because counter
                // advances for it.
                if (dv.CellValueType != CellValueType.IsNull)
                {
                    cell.PutValue(dv.DataValue);
                }
                if (String.Equals("general", dv.NumberFormat, StringComparison.OrdinalIgnoreCase))
                {
                    Style s = cell.GetStyle();
                    s.Custom = dv.NumberFormat;
                    cell.SetReadStyle(s);
                }
                else if(dv.Number != 0)
                {
                    Style s = cell.GetStyle();
                    s.Number = dv.Number;
                    cell.SetReadStyle(s);
                }

                // String dimensions store the cell's formatted text, so categories carry their
                // displayed form; numeric data keeps the raw value.
                if (isStrDim)
                {
                    cd.NumberList.Add(cell.StringValue);
                }
                else
                {
                    cd.NumberList.Add(dv.DataValue);
                }
                counter++;
            }
            return cd;
        }

        

        /// <summary>
        /// Returns a stored conversion whose source bytes match, either by reference or by content.
        /// A null entry, or a first same-length entry that differs, returns null at once.
        /// </summary>
        private ChartData Check(ChartData data)
        {
            if(data.ByteValues == null)
            {
                return null;
            }
            for(int i=0; i<sourceMap.Count; i++)
            {
                ChartData[] cs = sourceMap[i];
                if (cs[0].ByteValues == null)
                {
                    return null;
                }
                if (cs[0].ByteValues == data.ByteValues)
                {
                    return cs[1];
                }
                else if(cs[0].ByteValues.Length == data.ByteValues.Length)
                {
                    for (int len = 0; len < cs[0].ByteValues.Length; len++)
                    {
                        if (cs[0].ByteValues[len] != data.ByteValues[len]) return null;
                    }
                    return cs[1];
                }
            }
            return null;
        }


        internal override void WriteChartDataLvl(XmlTextWriter writer, ChartData chartData, string type)
        {
            bool isCat = type == "cat";
            writer.WriteStartElement("c:lvl");
            // The point count includes null entries, so skipped points keep their positions.
            writer.WriteAttributeString("ptCount", PalFormatter.IntToStr(chartData.NumberList.Count));
            if (!isCat)
            {
                // Only non-category levels carry a format code, which falls back to "General" when
                // none is set.
                writer.WriteAttributeString("formatCode", string.IsNullOrEmpty(chartData.FormatCode) ? "General" : chartData.FormatCode);
            }
            int idx = -1;
            foreach (object value1 in chartData.NumberList)
            {
                idx++;
                // An empty cell gets no point; its index is left out.
                if (value1 == null)
                    continue;
                writer.WriteStartElement("c:pt");
                string str = null;
                if(value1 is double)
                {
                    double dValue = (double)value1;
                    str = (PalFormatter.DoubleToStrG(dValue));
                }
                else
                {
                    str = value1.ToString();
                }
                writer.WriteAttributeString("idx", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(idx));
                writer.WriteString(str);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
		#endregion
	}	
}
