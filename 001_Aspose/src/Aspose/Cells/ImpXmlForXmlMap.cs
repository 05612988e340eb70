/*
 * Imports an XML stream into a workbook through its XML maps. The constructor parses the stream
 * against the workbook's selection namespace maps. ImportXml then counts the existing maps whose
 * root element prefix name matches the document. With none, it creates a new map and a new table
 * at the target cell. With one, it refreshes that map. With several, it refreshes the map bound to
 * a table or single cell at the target cell. PrepareData must run before any data is written,
 * because the attribute map (element path to MapAttribute list) and the index map (element path to
 * document order) that it fills feed every later step. A refresh rewrites every table and single
 * cell in the workbook that is bound to the chosen map, converting each value by the column's XML
 * data type.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;

using Aspose.Cells.Tables;
using Aspose.Cells.Internal.Ref;
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Ref.Collections;
namespace Aspose.Cells
{
	internal class ImpXmlForXmlMap
	{
		/// <summary>
		/// Key used as the attribute name for an element's own text. A bound path with no "/@"
		/// segment is looked up under this name.
		/// </summary>
		static readonly string gNameForXmlText = XmlDataForXmlMap.gNameForXmlText;
		[CXXRawPointerMember]
		Workbook mWorkbook;
		[CXXRawPointerMember]
		Worksheet mTargetSheet;
		/// <summary>
		/// Top-left cell of a table created by OpenXml. The header goes in this row and data starts
		/// one row below it.
		/// </summary>
		int mTargetCellRow;
		int mTargetCellCol;
		[CXXRawPointerMember]
		XmlMapCollection mXmlMaps;
		XmlDataForXmlMap mXmlData;
		internal ImpXmlForXmlMap(Stream stream, 
		    Workbook workbook,
		    Worksheet targetSheet, int targeCellRow, int targeCellCol)
		{
			this.mWorkbook = workbook;
			this.mTargetSheet = targetSheet;
			this.mTargetCellRow = targeCellRow;
			this.mTargetCellCol = targeCellCol;
			this.mXmlMaps = workbook.Worksheets.XmlMaps;
			this.mXmlData = new XmlDataForXmlMap(stream, 
				mXmlMaps.SelectionNsMaps);
		}

		/// <summary>
		/// Returns without changes when the parsed XML has no element. If several maps match and
		/// none is bound to a table or single cell at the target cell, nothing is imported.
		/// </summary>
		public void ImportXml(string url)
		{
			if (!mXmlData.HasElement)
			{
				return;
			}

			string prefixName = mXmlData.GetPrefixName();
			System.Collections.ArrayList matchedMaps = new System.Collections.ArrayList();
			foreach (XmlMap xmlMap in mXmlMaps)
			{
				if (xmlMap.RootElementPrefixName.Equals(prefixName))
				{
					matchedMaps.Add(xmlMap);
				}
			}

			PrepareData();

			if (matchedMaps.Count == 0)
			{
				OpenXml(url);
			}
			else if (matchedMaps.Count == 1)
			{
				MapXml((XmlMap)matchedMaps[0], url);
			}
			else
			{
				XmlMap map = GetMatchedMapByCell(matchedMaps, mTargetSheet, mTargetCellRow, mTargetCellCol);
				if (map != null)
				{
					MapXml(map, url);
				}
			}
		}
		/// <summary>
		/// Both stay null until PrepareData runs. AddXmlDataToTargetSheet and the refresh methods
		/// read them, so they rely on ImportXml having called it first.
		/// </summary>
		Hashtable mAttMap = null;
		Hashtable mIndexMap = null;
		private void PrepareData()
		{
			mAttMap = mXmlData.GetAttributeMap();
			mIndexMap = mXmlData.GetIndexMap();
		}
		
		private void MapXml(XmlMap map, string url)
		{
			// An already bound map keeps its connection id and only has its url updated. Otherwise
			// a new connection is added and the map is bound to it as a file binding before the
			// refresh.
			if (map.DataBinding != null)
			{
				int connectionId = map.DataBinding.ConnectionId;
				mWorkbook.DataConnections.UpdateXmlMap(connectionId, url);
			}
			else
			{
				int idxNewConnection = mWorkbook.DataConnections.AddXmlMap(url);
				int connectionId = mWorkbook.DataConnections[idxNewConnection].id;
				map.SetInternalDataBinding(new XmlDataBinding(mWorkbook.Worksheets, map));
				map.DataBinding.ConnectionId = connectionId;
				map.DataBinding.FileBinding = true;
			}
			RefreshXmlData(map, mWorkbook.Worksheets);
		}

		private void OpenXml(string url)
		{
			// The new map is built from the parsed data and already carries a data binding, whose
			// connection id links the new empty table to it.
			int idx = mXmlMaps.Add(url, mXmlData);
			XmlMap map = mXmlMaps[idx];			
			int tableIndex  = mTargetSheet.InitListObjects().Add();
			ListObject table = mTargetSheet.m_ListObjects[tableIndex];
			table.ConnectionId = map.DataBinding.ConnectionId;
			AddXmlDataToTargetSheet(map, table);
		}
		internal void AddXmlDataToTargetSheet(XmlMap map, ListObject table)
		{
			// Number of data rows needed for every path; see GetCount.
			int count = GetCount(null);
			// Sorting the index values and then collecting the keys that hold each value lists the
			// element paths in document index order.
			ArrayList list = new ArrayList(this.mIndexMap.Values);
			ArrayList usedPaths = new ArrayList();
			list.Sort();
			foreach (int i in list)
			{
				IDictionaryEnumerator enumerator = this.mIndexMap.GetEnumerator();
				while (enumerator.MoveNext())
				{
					int index = (int)enumerator.Value;
					if (i == index)
					{
						usedPaths.Add(enumerator.Key);
					}
				}
			}
			int columnIndex = 0;
			int row = this.mTargetCellRow + 1;
			int col = this.mTargetCellCol;
			int groupRow = 0;
			int prevGroupRow = groupRow;
			for (int j = 0; j < usedPaths.Count; j++)
			{
				string key = (string)usedPaths[j];
				System.Collections.ArrayList attributes = (System.Collections.ArrayList)this.mAttMap[key];
				// A path with no attributes still gets a column named after the element, but no
				// cell values are written for it.
				if (attributes.Count == 0)
				{
					AddListColumn(map, table, key, columnIndex, null);
					columnIndex++;
					col++;
				}
				int maxCount = 0;
				for (int k = 0; k < attributes.Count; k++)
				{
					MapAttribute item = (MapAttribute)attributes[k];
					AddListColumn(map, table, key, columnIndex, item);
					System.Collections.ArrayList valueList = item.valueList;
					// maxCount is the longest non-text value list in this path, and it sets how
					// many rows this path's repeating group takes.
					if ((maxCount < valueList.Count) && !item.isXmlText)
					{
						maxCount = valueList.Count;
					}
					// Repeated values fill consecutive rows from the current group offset, while
					// text values start at the previous group's offset. Example: path A has an
					// attribute with 3 values and path B has one with 2. A fills data rows 0–2,
					// groupRow becomes 3, and B fills rows 3–4.
					if (valueList.Count > 1)
					{
						int startRow;
						if (item.isXmlText)
						{
							startRow = prevGroupRow;
						}
						else
						{
							startRow = groupRow;
						}
						for (int m = 0; m < valueList.Count; m++)
						{
							this.mTargetSheet.Cells[(row + startRow) + m, col].PutValue(valueList[m]);
						}
					}
					else if (valueList.Count == 1)
					{
						// A single value is repeated down all count rows, so it appears beside
						// every record.
						for (int n = 0; n < count; n++)
						{
							this.mTargetSheet.Cells[row + n, col].PutValue(valueList[0]);
						}
					}
					columnIndex++;
					col++;
				}
				// Only groups longer than one row move the offset. Single-valued paths take no
				// rows of their own.
				if (maxCount > 1)
				{
					prevGroupRow = groupRow;
					groupRow += maxCount;
				}
			}
			// Header cells take the column names, which may carry numeric suffixes added by
			// InsertListColumn.
			for (int listColumnIndex = 0; listColumnIndex < table.ListColumns.Count; listColumnIndex++)
			{
				this.mTargetSheet.Cells[this.mTargetCellRow, listColumnIndex + this.mTargetCellCol].PutValue(table.ListColumns[listColumnIndex].Name);
			}
			
			int mtcrow = this.mTargetCellRow;

			table.SetInternalStartRow(mtcrow);
			table.SetInternalStartColumn(this.mTargetCellCol);
			
			// Header row plus count data rows: with the target row at 0 and count 5, the table
			// spans rows 0–5.
			table.SetInternalEndRow(mtcrow + count);
			
			table.SetInternalEndColumn(this.mTargetCellCol + table.ListColumns.Count - 1);
			
			table.InnerAutoFilter.SetInnerRange(GetTableRef(table), false);
			table.TableStyleType = TableStyleType.TableStyleMedium2;
			table.m_DataSourceType = TableDataSourceType.XML;
			mTargetSheet.AutoFitColumns(table.StartRow, table.StartColumn, table.EndRow, table.EndColumn);
			
		}

		/// <summary>
		/// Returns the number of data rows needed. Each path whose largest non-text value list is
		/// longer than one adds that length to a running total. The result is the larger of that
		/// total and the longest list seen in any counted path. Example: paths with largest lists
		/// of 3, 2 and 1 give 3 + 2 = 5 and a maximum of 3, so the result is 5. If every list has
		/// one value, the result is 1.
		/// </summary>
		private int GetCount(Hashtable usedPathsMap)
		{
			int total = 0;
			int maxCount = 0;
			ArrayList list = new ArrayList(this.mAttMap.Keys);
			list.Sort();
			for (int i = 0; i < list.Count; i++)
			{
				string key = (string)list[i];
				// A null map counts every path. Otherwise only paths bound to a table column are
				// counted, and only attributes whose name matches one of those columns.
				if ((usedPathsMap == null) || usedPathsMap.Contains(key))
				{
					System.Collections.ArrayList attributes = (System.Collections.ArrayList)this.mAttMap[key];
					int groupCount = 0;
					int j = 0;
					while (j < attributes.Count)
					{
						MapAttribute attribute = (MapAttribute)attributes[j];
						// groupCount never exceeds maxCount, so skipping values no longer than
						// groupCount cannot lower the maximum.
						if (groupCount < attribute.valueList.Count)
						{
							bool used = true;
							if (usedPathsMap != null)
							{
								ArrayList columns = (ArrayList)usedPathsMap[key];
								bool flag = false;
								foreach (ListColumnForXmlMap colList in columns)
								{
									if (attribute.name.Equals(colList.AttributeName))
									{
										flag = true;
										break;
									}
								}
								used = flag;
							}
							if (used)
							{
								if (!attribute.isXmlText)
								{
									groupCount = attribute.valueList.Count;
								}
								if (maxCount < attribute.valueList.Count)
								{
									maxCount = attribute.valueList.Count;
								}
							}
						}
						j++;
					}
					if (groupCount > 1)
					{
						total += groupCount;
					}
				}
			}
			return Math.Max(total, maxCount);
		}

		internal static ListColumn AddListColumn(
			XmlMap map, 
			ListObject table, string path, int idx, MapAttribute attribute)
		{
			return InsertListColumn(map, table, path, idx, attribute, table.ListColumns.Count);
		}

		internal static ListColumn InsertListColumn(
			XmlMap map, 
			ListObject table,
			string path, int idx, MapAttribute attribute, int insertIndex)
		{
			string refName;

			//--- Determine the name
			string columnName;
			string columnPath;

			// A named, non-text attribute gives the column its own name and the path
			// "element/@name". Otherwise the column is named after the last path segment and keeps
			// the element path.
			if (attribute != null && attribute.name.Length > 0 && !attribute.isXmlText)
			{
				//Use the attribute name as the column name
				columnName = attribute.name;
				refName = columnName;

				columnPath = path + "/@" + attribute.name;
			}
			else
			{
				//Using the Element name as the column name
				columnName = path.Substring(path.LastIndexOf('/') + 1);
				refName = columnName;

				columnPath = path;
			}

			// On a name clash, suffixes start at 2. If "id" exists, the column becomes "id2"; if
			// that exists too, "id3", and so on.
			int suffix = 0;
			string baseName = refName;

			//--- checks for the  duplication
			while (true)
			{
				ListColumn existColumn =  table.ListColumns[refName];
				if (existColumn != null)
				{
					suffix++;
				}
				else
					break;

				//--- set the ref name and checks again
				refName = baseName + PalFormatter.IntToStr(suffix+1);
			}

			//--- create column
			ListColumn column = new ListColumn(table.ListColumns, refName, idx);
			// UniqueName keeps the unsuffixed name while the visible name may carry the suffix.
			column.UniqueName = columnName;

			//--- create and initialize property
			column.Property = new XmlColumnProperty();
			column.Property.MapId = map.Id;

			// Only the exact type "xsd:integer" gives an integer column. Every other type, or a
			// missing attribute, is treated as a string.
			if (attribute != null && attribute.Type != null
				&& attribute.Type == "xsd:integer")
			{
				column.Property.DataType = XmlDataType.XsInteger;
			}
			else
			{
				column.Property.DataType = XmlDataType.XsString;
			}

			column.Property.Path = columnPath;

			table.ListColumns.Insert(insertIndex, column);

			return column;
		}

		internal static string GetTableRef(ListObject table)
		{
			CellArea area = new CellArea();

			area.StartRow = table.StartRow;
			area.StartColumn = table.StartColumn;
			area.EndRow = table.EndRow;

			// A table whose start and end rows are the same gets a reference one row taller. Rows
			// 5..5 become 5..6, so the filter range always spans at least two rows.
			if (table.EndRow - table.StartRow == 0)
			{
				area.EndRow++;
			}

			area.EndColumn = table.EndColumn;

			return area.ToRefTo();
		}

		#region "Refresh XML Data"
		/// <summary>
		/// Tables are refreshed before single cells. Both refreshes read mAttMap, which must
		/// already be filled.
		/// </summary>
		private void RefreshXmlData(XmlMap map, WorksheetCollection sheets)
		{
			RefreshListObjects(map, sheets);
			RefreshSingleXmlCells(map, sheets);
		}

		private void RefreshSingleXmlCells(XmlMap map, WorksheetCollection sheets)
		{
			foreach (Worksheet sheet in sheets)
			{
				foreach (SingleXmlCell xmlCell in sheet.TableSingleCells)
				{
					if (xmlCell.XmlCellProperty == null
						|| xmlCell.XmlCellProperty.XmlProperty == null)
					{
						continue;
					}

					XmlColumnProperty p = xmlCell.XmlCellProperty.XmlProperty;

					if (p.MapId != map.Id)
					{
						continue;
					}

					string path;
					string name;

					// A path such as "/root/item/@id" splits into element path "/root/item" and
					// attribute "id". A path without "/@" maps to the element's text.
					int idx = p.Path.LastIndexOf("/@");
					if (idx >= 0)
					{
						path = p.Path.Substring(0, idx);
						name = p.Path.Substring(idx + 2);
					}
					else
					{
						path = p.Path;
						name = gNameForXmlText;
					}

					Cell cell = sheet.Cells[xmlCell.RefName];
					// The cell is cleared first, so it ends up empty when the new data has no
					// value for its path and name.
					cell.PutValue((string)null);
					xmlCell.ConnectionId = map.DataBinding.ConnectionId;
					System.Collections.ArrayList list = (ArrayList)mAttMap[path];
					if (list != null && list.Count > 0)
					{
						foreach (MapAttribute attribute in list)
						{
							if (attribute.name == name)
							{
								if (attribute.valueList.Count > 0)
								{
									// A single cell takes only the first value even when the path
									// repeats.
									object v = GetVauleForCell((string)attribute.valueList[0], p.DataType);
									cell.PutValue(v);
									UpdateCellFormat(cell, v, p.DataType);
									if (map.IsAutoFit)
									{
										AutoFitterOptions autoFitOptions = new AutoFitterOptions();
										// OnlyBiggerFit lets the autofit widen the column but
										// never narrow it.
										autoFitOptions.OnlyBiggerFit = true;
										autoFitOptions.IgnoreHidden = true;
										sheet.AutoFitColumns(cell.Row, cell.Column, cell.Row, cell.Column, autoFitOptions);
									}
								}
							}
						}
					}
				}
			}
		}

		private void RefreshListObjects(XmlMap map, WorksheetCollection sheets)
		{
			foreach (Worksheet sheet in sheets)
			{
				if (!sheet.HasListObject)
				{
					continue;
				}

				foreach (ListObject table in sheet.m_ListObjects)
				{
					// A table is refreshed only if every column that has a property belongs to
					// this map and at least one column has one.
					bool matched = false;

					foreach (ListColumn column in table.ListColumns)
					{
						if (column.Property == null)
						{
							continue;
						}

						if (column.Property.MapId != map.Id)
						{
							matched = false;
							break;
						}

						matched = true;
					}
					if(!matched)
						continue;

					// Groups the bound columns by element path, recording each column's attribute
					// name and position within the table.
					Hashtable hashTable = new Hashtable();
					for (int i = 0; i < table.ListColumns.Count; i++)
					{
						ListColumn column = table.ListColumns[i];
						if (column.Property == null)
						{
							continue;
						}

						string path;
						string name;
						int idx = column.Property.Path.LastIndexOf("/@");
						if (idx >= 0)
						{
							path= column.Property.Path.Substring(0, idx);
							name = column.Property.Path.Substring(idx+2);
						}
						else
						{
							path = column.Property.Path;
							name = gNameForXmlText;
						}

						if (hashTable[path] == null)
						{
							hashTable[path] = new ArrayList();
						}

						System.Collections.ArrayList colList = (ArrayList)hashTable[path];
						colList.Add(new ListColumnForXmlMap(column, name, i));
					}

					int count = GetCount(hashTable);
					// Clears only the data body: the header and totals rows, if shown, keep their
					// contents.
					sheet.Cells.ClearContents(
						table.StartRow + (table.ShowHeaderRow?1:0), 
						table.StartColumn,
						table.EndRow - (table.ShowTotals?1:0),
						table.EndColumn);

					//--- insert row and Resize
					int endInsertRow = -1;
					// Example: a table starting at row 2 with a header, no totals and count 4
					// gives newEndRow 2 + 1 + 3 = 6, so data fills rows 3–6.
					int newEndRow = table.StartRow
						+ (table.ShowHeaderRow?1:0)
						+ (count>0?(count-1):0)
						+  (table.ShowTotals?1:0);

				
					// When the table must grow, the rows it will take over are scanned within its
					// columns for the first one holding a value.
					if (newEndRow > table.EndRow)
					{
						//find the first row with data		
						RowEnumerator rowEnum = sheet.Cells.Rows.CellsAccessor.GetRowEnumerator(table.EndRow + 1, newEndRow, false);
						CellData data = new CellData();
						
						while(rowEnum.MoveNext())
						{							
							AbstractRow rowData = rowEnum.CurrentRowData;
							IPositionEnumerator positionEnum = rowData.GetPositionEnumeratorBetweenId(table.StartColumn, table.EndColumn, false);
							if (positionEnum != null)
							{
								while (true)
								{
									int position = positionEnum.MoveNext();
									if (position < 0)
									{
										break;
									}
									CellData result = rowData.ToCellData(position,																	
										data, ToCellDataFlag.CopyProperty);

									if (result.GetExportValueType() != CellValueType.IsNull)
									{
										endInsertRow = rowData.RowIndex;
										break;
									}
								}
							}
							if (endInsertRow!=-1)
							{
								break;
							}
						}
					}
					if (endInsertRow > -1)
					{
						// Rows are inserted from that first occupied row through newEndRow, which
						// shifts existing content below the grown table instead of overwriting it.
						sheet.Cells.InsertRows(endInsertRow, newEndRow - endInsertRow + 1, true);
					}

					table.ConnectionId = map.DataBinding.ConnectionId;
					ResizeTableOptions options = new ResizeTableOptions();
					options.hasHeaders = table.ShowHeaderRow;
					options.ExpandAll = true;
					table.Resize(table.StartRow, table.StartColumn, newEndRow, table.EndColumn, options);
					table.InnerAutoFilter.SetInnerRange(GetTableRef(table), false);
					
					if (count > 0)
					{
						// Paths are visited in the same document index order that
						// AddXmlDataToTargetSheet uses, so the group offsets line up.
						ArrayList list = new ArrayList(mIndexMap.Values);
						ArrayList usedPaths = new ArrayList();
						list.Sort();
						foreach (int i in list)
						{
							IDictionaryEnumerator enumerator = this.mIndexMap.GetEnumerator();
							while (enumerator.MoveNext())
							{
								int index = (int)enumerator.Value;
								if (i == index)
								{
									usedPaths.Add(enumerator.Key);
								}
							}
						}
						int dataRow = table.StartRow + (table.ShowHeaderRow?1:0);
						int dataCol = table.StartColumn;
						int groupRow = 0;
						int prevGroupRow = groupRow;
						for (int j = 0; j < usedPaths.Count; j++)
						{
							string key = (string)usedPaths[j];
							// Paths that have no column in this table are skipped, so they do not
							// advance the group offsets.
							ArrayList cols = (ArrayList)hashTable[key];
							if(cols==null)
								continue;
							System.Collections.ArrayList attributes = (System.Collections.ArrayList)this.mAttMap[key];
							int maxCount = 0;
							for (int k = 0; k < attributes.Count; k++)
							{
								MapAttribute item = (MapAttribute)attributes[k];
								ListColumnForXmlMap cObj = null;
								foreach (ListColumnForXmlMap colInfo in cols)
								{
									if (item.name.Equals(colInfo.AttributeName))
									{
										cObj = colInfo;
										break;
									}						
								}
							
								if (cObj != null)
								{
									System.Collections.ArrayList valueList = item.valueList;
									if ((maxCount < valueList.Count) && !item.isXmlText)
									{
										maxCount = valueList.Count;
									}

									ListColumn column = cObj.ListColumn;
									// Data is written to the bound column's own position in the
									// table, not to the sequential column used when the table was
									// created.
									int colIndex = dataCol + cObj.Index;
									if (valueList.Count > 1)
									{
										int startRow;
										if (item.isXmlText)
										{
											startRow = prevGroupRow;
										}
										else
										{
											startRow = groupRow;
										}
										for (int m = 0; m < valueList.Count; m++)
										{
											Cell cell = sheet.Cells[dataRow + startRow + m, colIndex];
											object v = GetVauleForCell((string)valueList[m], column.Property.DataType);
											cell.PutValue(v);
											UpdateCellFormat(cell, v, column.Property.DataType);
										}
									}
									else if (valueList.Count == 1)
									{
										// The value is converted once and then copied into every
										// data row.
										object v = GetVauleForCell((string)valueList[0], column.Property.DataType);
										for (int rowOffset = 0; rowOffset < count; rowOffset++)
										{
											Cell cell = sheet.Cells[dataRow + rowOffset, colIndex];
											cell.PutValue(v);
											UpdateCellFormat(cell, v, column.Property.DataType);
										}								
									}
								}
							}
							if (maxCount > 1)
							{
								prevGroupRow = groupRow;
								groupRow += maxCount;
							}
						}
					}

					if (map.IsAutoFit)
					{
						AutoFitterOptions autoFitOptions = new AutoFitterOptions();
						autoFitOptions.IgnoreHidden = true;
						// Unlike single cells, this autofit may also narrow columns, because
						// OnlyBiggerFit is not set here.
						sheet.AutoFitColumns(table.StartRow, table.StartColumn, table.EndRow, table.EndColumn, autoFitOptions);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Converts an XML text value to a cell value by its data type. Any parse failure is caught
		/// and the raw string is returned, so a malformed number or date never stops the import.
		/// </summary>
		private static object GetVauleForCell(string value, XmlDataType dataType)
		{
			if (value == null)
			{
				return null;
			}

			object v = null;
			try
			{
				switch (dataType)
				{
					case XmlDataType.XsInteger:
					case XmlDataType.XsPositiveInteger:
					case XmlDataType.XsNegativeInteger:
					case XmlDataType.XsNonPositiveInteger:
					case XmlDataType.XsNonNegativeInteger:
					case XmlDataType.XsInt: //In .net, int is 32-bit integer.
					case XmlDataType.XsUnsignedInt:
						v = ParseInt(value);
						break;
					case XmlDataType.XsDecimal:
					case XmlDataType.XsFloat:
					case XmlDataType.XsDouble:
						 v = Aspose.Cells.OpenXML.OpenXMLUtil.ParseDouble(value);
						break;
					case XmlDataType.XsDateTime:
					case XmlDataType.XsDate:
						v = PalDateTimeUtil.ParseUTC(value);
						break;
					case XmlDataType.XsBoolean:
						v = Aspose.Cells.OpenXML.OpenXMLUtil.GetBooleanValue(value);
						break;
					case XmlDataType.XsString:
						// CRLF and lone CR become LF, so UpdateCellFormat can detect line breaks
						// with a single character.
						v = value.Replace("\r\n", "\n").Replace('\r', '\n');
						break;
					default:
						v = value;
						break;
				}
			}
			catch
			{
				v = value;
			}
			return v;
		}

		private static void UpdateCellFormat(
			Cell cell, Object cellValue, XmlDataType dataType)
		{
			// A string containing a line break turns on text wrapping, unless wrapping is already
			// on.
			Style style = cell.GetStyle();
			if (dataType == XmlDataType.XsString && cellValue != null)
			{
				string xmlString = (string)cellValue;
				if (!style.IsTextWrapped && xmlString.IndexOf('\n') > -1)
				{
					style.IsTextWrapped = true;

					StyleFlag flag1 = new StyleFlag();
					flag1.WrapText = true;
					cell.SetStyle(style, flag1);
				}
			}

			// A number format is set only when the cell has the general format (number 0 and no
			// custom format). Dates get built-in format 14 and date-times get 22, so a format the
			// user chose is kept.
			if (style.Number == 0 && (style.InnerCustom == null || style.InnerCustom.Length == 0))
			{
				bool needUpdate = true;
				switch (dataType)
				{
					case XmlDataType.XsDate:
						style.Number = 14;
						break;
					case XmlDataType.XsDateTime:
						style.Number = 22;
						break;
					default:
						needUpdate = false;
						break;
				}

				if (needUpdate)
				{
					StyleFlag flag = new StyleFlag();
					flag.NumberFormat = true;
					cell.SetStyle(style, flag);
				}
			}
		}

		/// <summary>
		/// Maps are tried in list order. For each map, tables on the sheet that are fully bound to
		/// it and contain the cell are checked first, then single cells bound to it at that cell's
		/// name. The first hit is returned, or null if there is none.
		/// </summary>
		private static XmlMap GetMatchedMapByCell(
			ArrayList maps, Worksheet sheet, int cellRow, int cellCol)
		{
			XmlMap matchedMap = null;

			foreach (XmlMap map in maps)
			{
				if (sheet.HasListObject)
				{
					foreach (ListObject listObj in sheet.m_ListObjects)
					{
						bool matched = false;
						foreach (ListColumn column in listObj.ListColumns)
						{
							if (column.Property != null && column.Property.MapId != map.Id)
							{
								matched = false;
								break;
							}
							if (column.Property != null)
								matched = true;
						}

						if (!matched)
						{
							continue;
						}

						if (listObj.Area.Contains(cellRow, cellCol))
						{
							matchedMap = map;
							return matchedMap;
						}
					}
				}

				foreach (SingleXmlCell xmlCell in sheet.TableSingleCells)
				{
					if (xmlCell.XmlCellProperty == null
						|| xmlCell.XmlCellProperty.XmlProperty == null)
					{

						continue;
					}

					XmlColumnProperty p = xmlCell.XmlCellProperty.XmlProperty;

					if (p.MapId != map.Id)
					{
						continue;
					}

					if (xmlCell.RefName.Equals(
						CellsHelper.CellIndexToName(cellRow, cellCol)))
					{
						matchedMap = map;
						return matchedMap;
					}
				}
			}

			return matchedMap;
		}

		/// <summary>
		/// Exactly converts a Chars sequence to Int32 value.
		/// </summary>
		/// <param name="s">The string to convert.</param>
		/// <returns>An Int32 value converted from the string</returns>
		private static int ParseInt(string s)
		{
			// Fewer than ten characters cannot overflow Int32, so the string is parsed directly. A
			// '-' followed by nine digits is likewise in range.
			if (s.Length < 10)
			{
				// In most cases, use Int32.Parse is faster and it is enough
				return Int32.Parse(s, CultureInfo.InvariantCulture);
			}

			int maxValue;
			int p;
			if (s[0] == '-')
			{
				if (s.Length == 10)
				{
					// In most cases, use Int32.Parse is faster and it is enough
					return Int32.Parse(s, CultureInfo.InvariantCulture);
				}

				maxValue = Int32.MinValue;
				p = 1;
			}
			else
			{
				maxValue = Int32.MaxValue;
				p = 0;
			}

			// Leading zeros are skipped before the length check. "0000000042" leaves "42", which
			// is short enough to skip the range check and parse to 42.
			if (s[p] == '0')
			{
				p++;
				for (; p < s.Length; p++)
				{
					if (s[p] != '0')
					{
						break;
					}
				}
			}

			// Ten or more remaining digits are compared as strings against the limit, and larger
			// values throw. The caller, GetVauleForCell, catches this and keeps the raw text.
			if ((s.Length - p >= 10)
				&& (s.Substring(p).CompareTo(maxValue.ToString()) > 0))
			{
				throw new CellsException(ExceptionType.InvalidData, 
					"String is not parsed");
			}

			return Int32.Parse(s, CultureInfo.InvariantCulture);
		}
	}
}
