/*
 * Exports a chart for DOCX by writing its data into the first sheet of an embedded workbook. The
 * chart's ranges are pointed at that sheet with "=Sheet1!" references. Category values fill
 * columns from column 0 at row 1. Each series' values then go into the next free column through
 * ConvertChartData, which advances _col after every value series. Check returns an already
 * converted ChartData when sourceMap holds one whose ByteValues match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Charts;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Xls;
using Aspose.Cells.Parsing;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Words.Docx
{
    internal class ExpDocChart : ExpChart
	{	
		private List<ChartData[]> sourceMap;
        private bool _mIsPivotChart;
	    private Workbook embeddedWorkbook;
        private Cells cells;
        private int _dataStartRow;
        private int _col;

        private ChartData _catData;

        /// <summary>
        /// Copies the source workbook's Date1904 flag so date serials written into the embedded
        /// sheet mean the same dates. _col starts at 1, but ToCategoryChartData overwrites it with
        /// the number of category columns when categories exist.
        /// </summary>
        internal ExpDocChart(Workbook w, DataExpChart expChartData)
            : base(expChartData)
        {
            embeddedWorkbook = w;
            embeddedWorkbook.Settings.Date1904 = expChartData.ExpWorksheet.Workbook.Settings.Date1904;
            this.cells = embeddedWorkbook.Worksheets[0].Cells;
            sourceMap = new List<ChartData[]>();
            _dataStartRow = 1;
            _col = 1;
            _catData = ToCategoryChartData(expChartData);
        }

        internal override void WriteDate1904(XmlTextWriter writer)
        {
            // Writes the flag of the embedded workbook, which the constructor copied from the
            // source.
            String temp = "<c:date1904 val=\"" + (embeddedWorkbook.Settings.Date1904 ? "1" : "0") + "\"/>";
            writer.WriteRaw(temp);
        }

        internal override string GetChartDataFormula(DataExpChart _expChartData, ChartData cData)
        {
            return cData.Values;
        }

		/// <summary>
		/// Type 0 writes at row 0 of the current column without advancing it. Type 1 returns the
		/// category data built in the constructor. Type 2 writes from row 1 down the current
		/// column, then moves to the next column. Any other type returns null. For example, with
		/// one category column, a series' type 2 data lands in column 1 and the next series uses
		/// column 2.
		/// </summary>
		internal override ChartData ConvertChartData(ChartData data, int type)
		{
            ChartData cData = data == null ? null : Check(data);
			if (cData != null)
				return cData;

			switch (type)
			{
				case 0:
                    cData = ToChartData(data, 0, _col);
					break;
                case 1:
                    cData = _catData;
                    break;
                case 2:
                    cData = ToChartData(data, _dataStartRow, _col);
                    ++_col;
                    break;

			}

            return cData;
		}

        private ChartData ToCategoryChartData(DataExpChart expChartData)
        {
            Chart chart = expChartData.Chart;
            this._mIsPivotChart = chart.IsPivotChart;

            // No categories are written when the chart has no series or ChartObjUtil.HasXValues is
            // true for its type. _col then keeps its starting value 1.
            if (chart.NSeries.Count == 0 || ChartObjUtil.HasXValues(chart.Type))
            {
                return null;
            }
			
            ChartData chartData = chart.NSeries[0].XValuesParseData;
            int gapCol= 1;
            bool ignore = false;
            if (chartData != null && !chartData.IsEmpty)
            {
				

                // gapCol returns the number of category columns. When it is above 1, valueList
                // holds one list per column, and rowCount is taken from the first column.
                ArrayList valueList = chartData.ToCategoryDataValuesList(chartData.IsVertical, this._mIsPivotChart, chart.PlotVisibleCellsOnly,ref gapCol,ref ignore);
                this._col = gapCol;
                int rowCount = valueList.Count;
                
                
                
                ArrayList objectArrayList = (ArrayList)valueList;
                if (gapCol > 1)
                {
                  
                    ArrayList col = (ArrayList)valueList[0];
                    rowCount = col.Count;
                }
                else
                {
                    objectArrayList = new ArrayList();
                    objectArrayList.Add(valueList);
                }
                // Rows run from 1 to rowCount and columns from 0 to gapCol - 1. For example, 3
                // categories in one column span rows 1–3 of column 0.
                CellArea cellArea = CellArea.CreateCellArea(this._dataStartRow, 0, this._dataStartRow + rowCount - 1, gapCol-1);

                ChartData result = new ChartData(this._expChartData.Chart, "=Sheet1!" + cellArea.ToRefTo(), null);

                result.FormatCode = chartData.FormatCode;

                result.NumberList = new ArrayList();

               
                    for (int i = 0; i < objectArrayList.Count; i++)
                    {
                        int _row = 1;
                        int id2 = 0;
                        foreach (ChartDataValue v in (ArrayList)objectArrayList[i]) {
                            Cell cell = this.cells[_row, i];
                            cell.PutValue(v.DataValue);
                            // A "general" format is stored as a custom format string. Otherwise
                            // only a nonzero built-in number is applied, so values with number 0
                            // keep the cell's default style.
                            if (PalString.EqualsIgnoreCase("general", v.NumberFormat))
                            {
                                Style style = cell.GetStyle();
                                style.Custom = v.NumberFormat;
                                cell.SetReadStyle(style);
                            }
                            else if (v.Number != 0)
                            {
                                Style style = cell.GetStyle();
                                style.Number = v.Number;
                                cell.SetReadStyle(style);
                            }
                            // The first column fills NumberList. Each later column prefixes its
                            // text and a newline to the entry at the same index, so "North" over
                            // "Q1" becomes "North\nQ1". Later columns must not be longer than the
                            // first.
                            if (i == 0)
                                result.NumberList.Add(v.DataValue);
                            else
                            {
                                result.NumberList[id2] = (v.StringValue + "\n" + result.NumberList[id2]);
                            }
                            ++_row;
                            ++id2;
                        }
                    }
                    

                return result;
            }
            return null;
        }

        private void WriteAColumn()
        {
         
        }

        /// <summary>
        /// Returns null for null data. Otherwise it writes each value down the given column from
        /// startRow and returns a ChartData referring to exactly those rows. Null-type values leave
        /// their cell empty but still take a row and a NumberList slot.
        /// </summary>
        private ChartData ToChartData(ChartData data, int startRow, int column)
		{
			if (data == null)
				return null;
			bool ignored = false;
			ArrayList valueList = data.ToDataValuesList(data.IsVertical,this._mIsPivotChart, ref ignored,false);

			CellArea dataSource = CellArea.CreateCellArea(startRow, column, startRow + valueList.Count - 1, column);

			ChartData result = new ChartData(this._expChartData.Chart, "=Sheet1!" + dataSource.ToRefTo(), null);
			
			result.FormatCode = data.FormatCode;

			result.NumberList = new ArrayList();

			int i = startRow;

				foreach (ChartDataValue v in valueList)
				{
					Cell cell = this.cells[i,column];
						if (v.CellValueType != CellValueType.IsNull)
							cell.PutValue(v.DataValue);
						if (PalString.EqualsIgnoreCase("general",v.NumberFormat))
						{
							Style style = cell.GetStyle();
							style.Custom = v.NumberFormat;
							cell.SetReadStyle(style);
						}
						else if (v.Number != 0)
						{
							Style style = cell.GetStyle();
							style.Number = v.Number;
							cell.SetReadStyle(style);
						}
					result.NumberList.Add(v.DataValue);
					++i;
				}
			return result;
		}

		/// <summary>
		/// sourceMap pairs hold the source ChartData first and its converted form second. A match
		/// returns the converted one, either when it is the same ByteValues array or when the
		/// arrays have equal length and equal bytes. The search stops with null at the first pair
		/// whose source has no ByteValues, and at the first same-length pair that differs in any
		/// byte.
		/// </summary>
		private ChartData Check(ChartData data)
		{
			if (data.ByteValues == null)
			{
				return null;
			}
			for (int i = 0; i < this.sourceMap.Count; i++)
			{
				ChartData[] lineString = this.sourceMap[i];
				if (lineString[0].ByteValues == null)
				{
					return null;
				}
				if (lineString[0].ByteValues == data.ByteValues)
				{					
					return lineString[1];
					
				}
				if (lineString[0].ByteValues.Length == data.ByteValues.Length)
				{
					for (int j = 0; j < lineString[0].ByteValues.Length; j++)
					{
						if (lineString[0].ByteValues[j]!=data.ByteValues[j])
							return null;
					}
					return lineString[1];
				}
			}
			return null;
		}
	}
}
