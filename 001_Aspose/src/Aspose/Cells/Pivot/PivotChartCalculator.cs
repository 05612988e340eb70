/*
 * Rebuilds a chart's series from a pivot table whose rows, columns and data body are already laid
 * out on the sheet. The constructor snapshots the table's row and column line lists, its field
 * counts, the data pseudo-field's position and the localized name for blank items.
 * RefreshChartData makes one series per qualifying column line. Each series' values reference one
 * column of the data body and cache the numbers currently in those cells. Its name references the
 * column header and caches text built from the column items. Finally, every series gets the same
 * category reference and its own copy of the labels from GetChartXValuesParseData.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.Format;

namespace Aspose.Cells.Pivot
{
	internal class PivotChartCalculator
	{
		private PivotTable m_PivotTable;
		private List<PivotLine> rowSxLiNodes;
		private List<PivotLine> columnSxLiNodes;
		private WorksheetCollection sheets;
		private Cells cells;
		private int dataFieldsCount;
		private int rowFieldsCount;
		/// <summary>
		/// -1 when the table has no data pseudo-field; otherwise that field's position in its
		/// region, used to find the row-field level that holds data field names.
		/// </summary>
		private int multiDataLevel = -1;
		internal PivotFieldType multiDataType = PivotFieldType.Undefined;
        /// <summary>
        /// Label used for null item values; the constructor replaces it with the workbook's
        /// localized empty-data name.
        /// </summary>
        private string blankValue = "(blank)";
		internal PivotChartCalculator(PivotTable pt)
		{
			m_PivotTable = pt;
			sheets = pt.Workbook.Worksheets;
			cells = pt.Worksheet.Cells;
			rowSxLiNodes = pt._rowSxLi;
			columnSxLiNodes = pt._columnSxLi;
			dataFieldsCount = pt.DataFields.Count;
			rowFieldsCount = pt.RowFields.Count;
			if (m_PivotTable._dataPivotField != null)
			{
				// Position is copied into InnerPositionInRegion before multiDataLevel reads it, so
				// the level follows the field's current position.
				m_PivotTable._dataPivotField.InnerPositionInRegion = m_PivotTable._dataPivotField.Position;
				this.multiDataType = m_PivotTable._dataPivotField._fieldType;
				multiDataLevel = m_PivotTable._dataPivotField.InnerPositionInRegion;
			}
            GlobalizationSettings settings = sheets.Workbook.Settings.GlobalizationSettings;
            blankValue = settings.GetEmptyDataName();
		}

		/// <summary>
		/// With no column lines the chart is emptied. Otherwise existing series are reused in
		/// series-index order, surplus ones are removed and missing ones are added.
		/// </summary>
		internal void RefreshChartData(Chart chart, string sheetName)
		{
			if (this.columnSxLiNodes == null)
			{
				chart.NSeries.Clear();
				return;
			}

			int colNum = m_PivotTable.ColumnFields.Count;
			int dataNum = m_PivotTable.DataFields.Count;
			CellArea rowArea = m_PivotTable.RowRange;
			CellArea dataArea = m_PivotTable.DataBodyRange;
			CellArea columnArea = m_PivotTable.ColumnRange;
			int dataSeriesCount = 0;

			int startColumn = columnArea.StartColumn;
			int repeatedCount = 0;
			{
				// Column lines whose third entry is positive and second entry is zero are counted;
				// if there are none, every column line gets a series.
				for (int i = 0; i < columnSxLiNodes.Count; i++)
				{
					PivotLine pn = columnSxLiNodes[i];
					int[] sxli = pn._sxli;
					if (sxli[2] > 0 && sxli[1] == 0)
					{
						repeatedCount++;
					}
				}
			}
			if (repeatedCount == 0)
			{
				repeatedCount = columnSxLiNodes.Count;
			}
			// Removes series from the end so the reused ones keep their places; e.g. 5 existing
			// series and 3 needed leaves the first 3.
			while (chart.NSeries.Count > repeatedCount)
			{
				chart.NSeries.RemoveAt(chart.NSeries.Count - 1);
			}
			ArrayList seriesList = chart.NSeries.GetSeriesListBySeriesIndex();
			for (int i = 0; i < columnSxLiNodes.Count; i++)
			{
				ArrayList list = new ArrayList();
				PivotLine pn = columnSxLiNodes[i];
				int[] sxli = pn._sxli;
				// With column fields, only lines matching the test above make series. i still
				// picks the data body column, so skipped lines leave gaps in column offsets but
				// not in series order.
				if (!(sxli[2] > 0 && sxli[1] == 0) && colNum != 0)
				{
					continue;
				}
				Series ns = null;
				// Values reference column i of the data body over all its rows, as
				// "=sheet!start:end".
				string name = CreateRef(true, sheetName, dataArea.StartRow, dataArea.StartColumn + i, dataArea.EndRow, dataArea.StartColumn + i);
				if (dataSeriesCount >= chart.NSeries.Count)
				{
					chart.NSeries.Add(name, true);
					ns = chart.NSeries[dataSeriesCount];
				}
				else
				{
					ns = ((CompareSeriesForSeriesIndex)seriesList[dataSeriesCount]).Series;
					ns.Values = name;
				}
				dataSeriesCount++;

				if (this.rowSxLiNodes != null)
				{
					for (int y = 0; y < rowSxLiNodes.Count; y++)
					{
						PivotLine pll = rowSxLiNodes[y];
						// With row fields, only data-item rows that are neither empty rows nor
						// totals add a cached value; with no row fields every row line does.
						if (m_PivotTable.RowFields.Count != 0 && (!(pll.Type != SxLiItemType.EmptyRow && pll.IsDataItem(m_PivotTable.RowFields)) || pll.IsTotal))
						{
							continue;
						}

						PivotLine pcl = columnSxLiNodes[i];
						PivotField pf = PivotCalculator.GetDataField(m_PivotTable, pll, pcl);
						// Rows where no data field resolves add nothing, so the cached list can be
						// shorter than the referenced range.
						if (pf != null)
						{
							// The format code is set only while empty, from the first resolved
							// data field: its custom format, else its built-in number format.
							if (string.IsNullOrEmpty(ns.ValuesParseData.FormatCode))
							{
								if (!string.IsNullOrEmpty(pf.NumberFormat))
								{
									ns.ValuesParseData.FormatCode = pf.NumberFormat;
								}
								else if (pf.Number != 0)
								{
									ns.ValuesParseData.FormatCode = sheets.Workbook.Settings.FormatRelInfo.GetBuiltInFormat(pf.Number);
								}
							}

							Cell cell = cells[dataArea.StartRow + y, dataArea.StartColumn + i];
							// Non-numeric cells are cached as null so positions stay aligned with
							// rows.
							if (cell.Type == CellValueType.IsNumeric
								|| cell.Type == CellValueType.IsDateTime)
							{
								list.Add(cell.DoubleValue);
							}
							else
							{
								list.Add(null);
							}
						}
					}
				}
				ns.ValuesParseData.NumberList = list;

				ns.Name = CreateRef(true, sheetName, columnArea.StartRow, columnArea.StartColumn + i, columnArea.EndRow, columnArea.StartColumn + i);
				// But here essernsialy this is the column data of PivotTable. There should be column name in column titlebar range. here it is "Total" because no column names provided in column area.

				if (colNum == 0)
				{
					ns._nameParseData.AddReadText(sheets.Workbook.Settings.GlobalizationSettings.PivotSettings.GetTextOfTotal(), true);
				}
				else
				{
                    StringBuilder nameStr = new StringBuilder();
                    // Joins each column item with " - ", rendering dates or styled items through
                    // their format. A null item value appends the matching data field's display
                    // name instead. E.g. items East and Apples give "East - Apples".
                    for (int ii = 0; ii < pn.ItemCount; ii++)
                    {
                        int ii_ = pn[ii];
                        PivotItem pi = m_PivotTable.ColumnFields[ii].PivotItems[ii_];
                        object o = pi.Value;
                        if (o != null)
                        {
                            Style cellStyle = PivotCalculator.GetDateTimeStyle(sheets, m_PivotTable.ColumnFields[ii], pi);
                            if (!(o is DateTime) && cellStyle.InnerCustom.Equals("") && cellStyle.Number == 0)//不为日期
                            {
                                nameStr.Append(o.ToString());
                            }
                            else//为日期
                            {
                                FormatRelInfo fri = sheets.Workbook.Settings.FormatRelInfo;
                                string fmt = (cellStyle.Number != 0) ? fri.GetBuiltInFormat(cellStyle.Number) : cellStyle.InnerCustom;
                                string strD = CellStringConverterChart.GetConvertedString(fri, o, fmt);
                                nameStr.Append(strD);
                            }
                            if (pn.ItemCount > 0 && !(ii == (pn.ItemCount - 1)))
                            {
                                nameStr.Append(" - ");
                            }
                        }
                        else
                        {
                            if (pi._dataField != null && pi._dataField._IndexInSourceFields < dataNum)
                            {
                                nameStr.Append(m_PivotTable.DataFields[pi._dataField._IndexInSourceFields].DisplayName);
                            }
                        }
                    }
                    ns._nameParseData.AddReadText(nameStr.ToString(), true);
				}
			}
      
			string seriesXValues = null;
			// The whole row area is used when there are no row fields, when the single column
			// field has source index -2, or when the data field lies in rows. Otherwise the first
			// row of the row area is dropped, but the range never starts below the data body's
			// first row.
			if (rowFieldsCount == 0
				|| (colNum == 1 && m_PivotTable.ColumnFields[0]._IndexInSourceFields == -2)
				|| (rowFieldsCount > 0 && m_PivotTable.DataField != null && m_PivotTable.DataField._fieldType == PivotFieldType.Row))//有-2字段,
			{
				seriesXValues = CreateRef(true, sheetName, rowArea.StartRow, rowArea.StartColumn, rowArea.EndRow, rowArea.EndColumn);
			}
			else
			{
                int startXRow = rowArea.StartRow + 1;
                if (startXRow > dataArea.StartRow)
                    startXRow = dataArea.StartRow;

				seriesXValues = CreateRef(true, sheetName, startXRow, rowArea.StartColumn, rowArea.EndRow, rowArea.EndColumn);
			}

			string valueFormat;
			ArrayList array = GetChartXValuesParseData(out valueFormat);

			// Each series gets its own copy of the labels so the lists are not shared.
			foreach (Series ser in chart.NSeries)
			{
				ArrayList tempArray = new ArrayList();
				tempArray.AddRange(array);
				ser.XValues = seriesXValues;
				ser.XValuesParseData.NumberList = tempArray;
				ser.XValuesParseData.FormatCode = valueFormat;
			}
		}

		/// <summary>
		/// Builds one category label per row line that is neither a subtotal nor a grand total.
		/// Each line's items from RepeatCount on are collected, then joined innermost-first with
		/// newlines when the next line starts. E.g. items East, Apples give "Apples\nEast". If the
		/// pending line's repeat count exceeds the earliest one seen, its text is prefixed onto the
		/// previous label. The format comes from the first field that supplies one.
		/// </summary>
		private ArrayList GetChartXValuesParseData(out string numberFormat)
		{
			numberFormat = "";
			if (m_PivotTable._rowSxLi == null)
			{
				return new ArrayList();
			}
			StringBuilder joinString = new StringBuilder();
			StringBuilder testString = new StringBuilder();
			ArrayList recordedIndexList = new ArrayList();
			ArrayList recordValueList = new ArrayList();
			object nodeValue = null;
			int firstIndex = -1;
			int lastIndex = -1;
			for (int ii = 0; ii < m_PivotTable._rowSxLi.Count; ii++)
			{
				// Items from the previous line are still pending here and are flushed into a label
				// before the next line is read.
				if (recordedIndexList.Count > 0)
				{
					testString = new StringBuilder();

					if (recordedIndexList.Count == 1)
					{
						if (firstIndex != lastIndex && lastIndex > firstIndex)
						{
							recordValueList[recordValueList.Count - 1] = recordedIndexList[0].ToString() + "\n" + recordValueList[recordValueList.Count - 1].ToString();
							firstIndex = lastIndex;
						}
						else
						{
							recordValueList.Add(recordedIndexList[0]);
						}
					}
					else
					{
						for (int j = recordedIndexList.Count - 1; j > 0; j--)
						{
							testString.Append(recordedIndexList[j]);
							testString.Append("\n");
						}
						testString.Append(recordedIndexList[0]);
						if (firstIndex != lastIndex && lastIndex > firstIndex)
						{
							recordValueList[recordValueList.Count - 1] = testString.ToString() + "\n" + recordValueList[recordValueList.Count - 1].ToString();
							firstIndex = -1;
						}
						else
						{
							recordValueList.Add(testString.ToString());
							firstIndex = -1;
						}
					}
					recordedIndexList = new ArrayList();
				}

				PivotLine pn = m_PivotTable._rowSxLi[ii];
				if (pn.IsSubtotal || pn.IsGrand || pn.Type == SxLiItemType.GrandTotal)
				{
				}
				else if (pn.ItemCount == 0 && m_PivotTable.RowFields.Count == 0)
				{
					recordValueList.Add(sheets.Workbook.Settings.GlobalizationSettings.PivotSettings.GetTextOfTotal());
				}
				else
				{
					if (firstIndex == -1 || firstIndex > pn.RepeatCount)
					{
						firstIndex = pn.RepeatCount;
					}
					lastIndex = pn.RepeatCount;
					for (int j = pn.RepeatCount; j < pn.ItemCount; j++)
					{
						int nodeIndex = pn[j];
						if (nodeIndex == 32767)
						{
							continue;
						}

						PivotItem symbol = m_PivotTable.RowFields[j].PivotItems[nodeIndex];
						// At the data pseudo-field's level the label is the data field's display
						// name and the format comes from that data field.
						if (m_PivotTable.DataField != null && m_PivotTable.DataField._fieldType == PivotFieldType.Row && multiDataLevel >= 0
							&& j == multiDataLevel)
						{
							int dataIndex = pn.DataItemIndex;
							if (dataIndex < dataFieldsCount)
							{
								if (numberFormat == "")
								{
									if (!string.IsNullOrEmpty(m_PivotTable.DataFields[dataIndex].NumberFormat))
									{
										numberFormat = m_PivotTable.DataFields[dataIndex].NumberFormat;
									}
									else
									{
										if (m_PivotTable.DataFields[dataIndex].Number != 0)
										{
											numberFormat = sheets.Workbook.Settings.FormatRelInfo.GetBuiltInFormat(m_PivotTable.DataFields[dataIndex].Number);
										}
									}
								}
								nodeValue = m_PivotTable.DataFields[dataIndex].DisplayName;
								if (nodeValue == null)
								{
									recordedIndexList.Add((object)this.blankValue);
								}
								else
								{
									recordedIndexList.Add(nodeValue);
								}
							}
						}
						else
						{
							// The format is set once: row field custom format, else built-in
							// number, else the cache field's format id, else a built-in format for
							// date items.
							if (numberFormat == "")
							{
								if (!string.IsNullOrEmpty(m_PivotTable.RowFields[j].NumberFormat))
								{
									numberFormat = m_PivotTable.RowFields[j].NumberFormat;
								}
								else
								{
									if (m_PivotTable.RowFields[j].Number != 0)
									{
										numberFormat = sheets.Workbook.Settings.FormatRelInfo.GetBuiltInFormat(m_PivotTable.RowFields[j].Number);
									}
									else
									{
										numberFormat = sheets.Workbook.Worksheets.GetFormatString(m_PivotTable.RowFields[j]._PivotCacheField._numFmtId);
										if (numberFormat == "" && symbol != null)
										{
											if (symbol.ValueType == SharedItemType.DateTimeValue)
											{
												numberFormat = sheets.Workbook.Settings.FormatRelInfo.GetBuiltInFormat(14);
											}
										}
									}
								}
							}
							nodeValue = symbol.Value;
							if (nodeValue == null)
							{
								recordedIndexList.Add((object)this.blankValue);
							}
							else
							{
								recordedIndexList.Add(nodeValue);
							}
						}
					}
				}
			}

			// last grand total
			if (recordValueList.Count < m_PivotTable._rowSxLi.Count && recordedIndexList.Count > 0)
			{
				testString = new StringBuilder();
				if (recordedIndexList.Count == 1)
				{
					if (firstIndex != lastIndex && lastIndex > firstIndex)
					{
						recordValueList[recordValueList.Count - 1] = recordedIndexList[0].ToString() + "\n" + recordValueList[recordValueList.Count - 1].ToString();
						firstIndex = -1;
					}
					else
					{
						recordValueList.Add(recordedIndexList[0]);
					}
				}
				else
				{
					for (int j = recordedIndexList.Count - 1; j > 0; j--)
					{
						testString.Append(recordedIndexList[j]);
						testString.Append("\n");
					}
					testString.Append(recordedIndexList[0]);
					if (firstIndex != lastIndex && lastIndex > firstIndex)
					{
						recordValueList[recordValueList.Count - 1] = testString.ToString() + "\n" + recordValueList[recordValueList.Count - 1].ToString();
						firstIndex = -1;
					}
					else
					{
						recordValueList.Add(testString.ToString());
					}
				}
			}
			return recordValueList;
		}

		/// <summary>
		/// Produces "=" + sheetName + "!" + start cell, plus ":" + end cell; a single-cell range
		/// drops the end even when isRange is true. sheetName is inserted as given.
		/// </summary>
		private string CreateRef(bool isRange, string sheetName, int startRow, int startColumn, int endRow, int endColumn)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('=');
			sb.Append(sheetName);
			sb.Append('!');
			CellsHelper.CellIndexToName(sb, startRow, startColumn);
			if (startRow == endRow && startColumn == endColumn)
			{
				isRange = false;
			}
			if (isRange)
			{
				sb.Append(':');
				CellsHelper.CellIndexToName(sb, endRow, endColumn);
			}
			return sb.ToString();
		}
	}
}
