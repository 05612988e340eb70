/*
 * Computes the style index of every cell in a pivot table's rendered range and writes those styles
 * to the worksheet. CreateRowColumnStyleProp walks the row and column item trees and tags each
 * output line by integer index with strings such as "rowsubtitle1+2", "rowsubtotal1", "blank" or
 * "grandtotalrow", kept in two Hashtables. HandleFieldFormatStyle reads these tags and the
 * data-field layout, merges field number formats into entries of the table's pivotStyles
 * collection, and stores the resulting indexes in _mainStyleCache and _pageStyleCache, which
 * InitStyle allocates first. SetStyle then copies the style at each cached index onto the matching
 * cell. The fields hold what the PivotCalculator had when SetNecessaryAttributes last ran.
 */
using System;
using System.Collections;
using Aspose.Cells.Rd;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using System.Collections.Generic;
using Aspose.Cells.Pivot.Paging;

namespace Aspose.Cells.Pivot
{
	/**  
* The PivotStyleCalculator class provides format style processing for pivot table.
  */

	internal partial class PivotStyleCalculator
	{

		/**
* Pivot table object.
*/
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private PivotTable m_PivotTable;

		/// <summary>
		/// Cell store of the worksheet that holds the pivot range; SetStyle reads and writes cells
		/// through it.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Cells cells;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Worksheet Sheet;

		/// <summary>
		/// Root of the row item tree; CreateRowStyleProp walks its children recursively to assign
		/// row tags.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private PivotItemNode RowRootNode ;

		/// <summary>
		/// Root of the column item tree, walked the same way by CreateColumnStyleProp.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private PivotItemNode ColumnRootNode;

	  /// <summary>
	  /// Copied from the calculator in SetNecessaryAttributes.
	  /// </summary>
	  internal bool IsEmptyTable ;

		/// <summary>
		/// Per-line lists taken from the calculator; when there are several data fields, each
		/// entry's DataItemIndex picks which data field formats that line.
		/// </summary>
		private List<PivotLine>	 rowSxLiNodesForFormat = null;
	  private List<PivotLine>	 columnSxLiNodesForFormat = null;

		/// <summary>
		/// Source of every value copied by SetNecessaryAttributes.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private PivotCalculator pivotCalculator;

		/// <summary>
		/// Used to build Style objects and to reach the workbook's interrupt monitor.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private WorksheetCollection Sheets = null;

		/**
* flag indicating whether has page field in pivot table.
*/
		private bool hasPageField = false;

		/**
* count of rows of pivot table main style cache
*/
		private int mainStyleCacheRowCount = 0;

		
		/**
* count of columns of pivot table main style cache
*/
		private int mainStyleCacheColumnCount = 0;


		/**
* pivot table main style border info.
*/
		private int[,] mainStyleBorders = null;

		/**
* pivot style border info.
*/
		private int[,] pageStyleBorders = null;

		/**
* row count of source data buffer used in sheet
*/
		private int dataRowCount = 0;

		/**
* column count of source data buffer used in sheet
*/
		private int dataColumnCount = 0;
		/**
* hash map storing line type info in row area.
*/
		private System.Collections.Hashtable rowStyleProp = new System.Collections.Hashtable();

		/**
* list storing the lines that have hidden detailed data in row area.
*/
		private System.Collections.ArrayList rowHiddenProp = new System.Collections.ArrayList();

		/**
* hash map storing line type info in column area.
*/
		private System.Collections.Hashtable columnStyleProp = new System.Collections.Hashtable();

		/**
* type of field in the region created pivot item node field.
*/
		private PivotFieldType multiDataType = PivotFieldType.Undefined;

		/**
* inner position of field in the region created pivot item node field.
*/
		private int multiDataLevel = 0;

		/**
* count of field in row region.
*/
		private int rowFieldsCount = 0;

		/**
* count of field in column region.
*/
		private int columnFieldsCount = 0;

		/**
* count of field in data region.
*/
		private int dataFieldsCount = 0;

		/**
* count of field in page region.
*/
		private int pageFieldsCount = 0;

		/**
* constructor method.
*/

		internal PivotStyleCalculator(PivotCalculator calculator)
		{
			// The calculator must be stored before SetNecessaryAttributes runs, because that
			// method reads every value from it.
			pivotCalculator = calculator;
			SetNecessaryAttributes();
		}

		/// <summary>
		/// Copies references and counts from the calculator; it is internal so it can be called
		/// again to refresh this object after the calculator changes.
		/// </summary>
		internal void SetNecessaryAttributes()
		{
			m_PivotTable = pivotCalculator.m_PivotTable;
			RowRootNode = pivotCalculator.RowRootNode;
			ColumnRootNode =pivotCalculator.ColumnRootNode;
			cells = pivotCalculator.cells;
			Sheet = pivotCalculator.sheet;
			Sheets = pivotCalculator.sheets;
			multiDataLevel = pivotCalculator.multiDataLevel;
			multiDataType = pivotCalculator.multiDataType;
			IsEmptyTable = pivotCalculator.IsEmptyTable;

		  rowSxLiNodesForFormat = pivotCalculator.rowSxLiNodes;
		  columnSxLiNodesForFormat = pivotCalculator.columnSxLiNodes;
			rowFieldsCount = pivotCalculator.rowFieldsCount;
			columnFieldsCount = pivotCalculator.columnFieldsCount;
			dataFieldsCount = pivotCalculator.dataFieldsCount;
			pageFieldsCount = pivotCalculator.pageFieldsCount;
		}

		/// <summary>
		/// Snapshot of the table's four pivot-style show options, filled by PrepareAttributesData.
		/// </summary>
		private bool showPivotStyleColumnHeader;
		private bool showPivotStyleColumnStripes;
		private bool showPivotStyleRowHeader;
		private bool showPivotStyleRowStripes;

		/**
* create row&column style property according to format setting and field config.
*/
		internal void CreateRowColumnStyleProp()
		{
      // Gives the workbook's interrupt monitor a chance to stop a long run before any state is
      // rebuilt.
      Sheets.Workbook.m_InterruptMonitor.CheckInterrupt();
			// Both counters are the next free line index used as a Hashtable key, so they must
			// start at 0 for tag keys to line up with the data rows and columns.
			dataRowCount = 0;
			dataColumnCount = 0;
			rowStyleProp = new System.Collections.Hashtable();
			columnStyleProp = new System.Collections.Hashtable();

			// Blank cleanup runs between the passes because it only reads and changes
			// rowStyleProp.
			CreateRowStyleProp(RowRootNode, m_PivotTable.RowFields, 0);
			RemoveRedundentBlankStyle();
			CreateColumnStyleProp(ColumnRootNode, m_PivotTable.ColumnFields, 0);
		}

		//Remove Redundunt Blank"s Style.
		private void RemoveRedundentBlankStyle()
		{

			PivotFieldCollection rowFields = m_PivotTable.RowFields;
			// Blank lines only exist when a row field inserts blank rows, so otherwise there is
			// nothing to clean.
			if (rowFields.HasInsertBlankLineField())
			{
				// A blank at key i is dropped when the next line is neither a first-level subtitle
				// nor the grand total; e.g. {2:"blank",3:"rowsubtotal1"} loses key 2. Keys are not
				// renumbered, so the gap left at a removed key is later skipped as a null tag.
				int count = rowStyleProp.Count - 1;
				for (int i = 0; i < count; i++)
				{
					if (!((string)rowStyleProp[i + 1]).StartsWith("rowsubtitle1") && (string)rowStyleProp[i + 1] != "grandtotalrow" && (string)rowStyleProp[i] == "blank")
					{
						rowStyleProp.Remove(i);
					}
				}
				// Remove last blank line
				if ((string)rowStyleProp[count] == "blank")
				{
					rowStyleProp.Remove(count);
				}
			}
		}

		/**
* create row style property according to pivot field config.
* 
* @param root
* @param fields
* @param level
*/
		private void CreateRowStyleProp(PivotItemNode root, PivotFieldCollection fields, int level)
		{

			// An empty tree adds no tags and leaves the line counter unchanged.
			if ((root == null || root.Children == null) || root.Children.Count == 0)
			{
				return;
			}
			for (int i = 0; i < root.Children.Count; i++)
			{
				PivotItemNode node = (PivotItemNode)root.Children[i];
				{
					// The node belongs to the last row field, so it fills exactly one line tagged
					// with its 1-based field number.
					if (level + 1 == fields.Count)
					{
						// If the current line is already tagged by a parent that did not advance
						// the counter, the number is appended after "+"; e.g. a compact parent
						// writes "rowsubtitle1" and its first child turns it into
						// "rowsubtitle1+2".
						string prop = (string)rowStyleProp[dataRowCount];
						if (prop != null && prop.StartsWith("rowsubtitle"))
						{
							rowStyleProp[dataRowCount] = prop + "+" + PalFormatter.IntToStr(level + 1);
						}
						else
						{
							rowStyleProp[dataRowCount] = "rowsubtitle" + PalFormatter.IntToStr(level + 1);
						}
						dataRowCount++;
					}
					else if (node.PivotItem.IsDetailHidden0)
					{
						string prop = (string)rowStyleProp[dataRowCount];
						if (prop != null && prop.StartsWith("rowsubtitle"))
						{
							rowStyleProp[dataRowCount] = prop + "+" + PalFormatter.IntToStr(level + 1);
						}
						else
						{
							rowStyleProp[dataRowCount] = "rowsubtitle" + PalFormatter.IntToStr(level + 1);
						}
						rowHiddenProp.Add(dataRowCount);

						dataRowCount++;
						PivotField rowField = fields[level];
						if (rowField.InsertBlankRow)
						{
							rowStyleProp[dataRowCount] = "blank";
							dataRowCount++;
						}
					}
					else
					{
						// An expanded item tags the current line; only in outline form does its
						// header take a line of its own, otherwise the first child shares that
						// line through the "+" merge.
						PivotField rowField = fields[level];
						string prop = (string)rowStyleProp[dataRowCount];
						if (prop != null && prop.StartsWith("rowsubtitle"))
						{
							rowStyleProp[dataRowCount] = prop + "+" + PalFormatter.IntToStr(level + 1);
						}
						else
						{
							rowStyleProp[dataRowCount] = "rowsubtitle" + PalFormatter.IntToStr(level + 1);
						}
						if (rowField.ShowInOutlineForm)
						{
							dataRowCount++;
						}
						CreateRowStyleProp(node, fields, level + 1);
					}
				}
			}
			// Back at the top level once all items are placed, so grand total lines go last.
			if (level == 0)
			{
				if (m_PivotTable.ShowColumnGrandTotals)
				{
					// With data fields laid out in rows, one grand total line is added per data
					// field, but only when there is more than one row field.
					if (multiDataType == PivotFieldType.Row)
					{
						if (rowFieldsCount > 1)
						{
							for (int k = dataFieldsCount, n = 0; n < k; n++)
							{
								rowStyleProp[dataRowCount] = "grandtotalrow";
								dataRowCount++;
							}
						}
					}
					else
					{
						rowStyleProp[dataRowCount] = "grandtotalrow";
						dataRowCount++;
					}
				}
			}
			else
			{
				// Guards fields[level - 1] and the field checks below against a tree deeper than
				// the field list.
				if (level + 1 > fields.Count)
				{
					return;
				}
				// This call walks the children of an item from field level - 1, so that field's
				// subtotal gets the tag number level, e.g. level 1 gives "rowsubtotal1".
				PivotField rowField = fields[level - 1];
				if (!rowField.NoSubtotals)
				{
					// With data fields on rows, a subtotal line is repeated once per data field,
					// but only when one of the three layout conditions below holds.
					if (multiDataType == PivotFieldType.Row)
					{
						bool isVisibleHasInnerSubtotal = fields.Count > 2 && !rowField.NoSubtotals && m_PivotTable.DataField != null && rowField.InnerPositionInRegion < m_PivotTable.DataField.InnerPositionInRegion && (m_PivotTable.DataField.InnerPositionInRegion != fields.Count - 1 || (m_PivotTable.DataField.InnerPositionInRegion == fields.Count - 1 && rowField.InnerPositionInRegion < fields.Count - 2));
						bool isHiddenInnerNextLevelSubtotal = !rowField.ShowInOutlineForm && !rowField.NoSubtotals && rowField.InnerPositionInRegion + 1 < fields.Count && !fields[rowField.InnerPositionInRegion + 1].IsPivotDataField;
						bool isVisibleOuterSubtotalWithInnerNoSubtotal = rowField.ShowInOutlineForm && !rowField.ShowSubtotalAtTop && rowField.InnerPositionInRegion + 1 < fields.Count && !fields[rowField.InnerPositionInRegion + 1].IsPivotDataField;
						if (isVisibleHasInnerSubtotal || isHiddenInnerNextLevelSubtotal || isVisibleOuterSubtotalWithInnerNoSubtotal)
						{
							for (int j = dataFieldsCount, k = 0; k < j; k++)
							{
								rowStyleProp[dataRowCount] = "rowsubtotal" + PalFormatter.IntToStr(level);
								dataRowCount++;
							}
						}
					}
					else
					{
						// Without data fields on rows, a single subtotal line follows the group
						// unless outline form shows the subtotal at the top.
						if ((rowField.ShowInOutlineForm && !rowField.ShowSubtotalAtTop) ||
							!rowField.ShowInOutlineForm)
						{
							rowStyleProp[dataRowCount] = "rowsubtotal" + PalFormatter.IntToStr(level);
							dataRowCount++;
						}

					}
				}
				// A blank line follows the group unless the previous line is already blank, so
				// nested groups ending together yield just one blank.
				if (rowField.InsertBlankRow && !rowField.IsPivotDataField)
				{
					String prop = (string)rowStyleProp[dataRowCount - 1];
					if (prop == null || !prop.Equals("blank"))
					{
						rowStyleProp[dataRowCount] = "blank";
						dataRowCount++;
					}

				}
			}
		}

		/**
* create column style property according to pivot field config.
*
* @param root
* @param fields
* @param level
*/
		private void CreateColumnStyleProp(PivotItemNode root, PivotFieldCollection fields, int level)
		{

			// An empty tree adds no column tags.
			if ((root == null || root.Children == null) || root.Children.Count == 0)
			{
				return;
			}

			for (int i = 0; i < root.Children.Count; i++)
			{
				PivotItemNode node = (PivotItemNode)root.Children[i];
				// The column pass uses the same tag and "+" merge scheme as the row pass, but it
				// has no hidden list, no blank columns and no outline-form step. E.g. with two
				// column fields, item A with children a1 and a2 yields column 0
				// "columnsubtitle1+2", column 1 "columnsubtitle2", then "columnsubtotal1".
				if (level + 1 == fields.Count)
				{
				
					string prop = (string)columnStyleProp[dataColumnCount];
					if (prop != null && prop.StartsWith("columnsubtitle"))
					{
						columnStyleProp[dataColumnCount] = prop + "+" + PalFormatter.IntToStr(level + 1);
					}
					else
					{
						columnStyleProp[dataColumnCount] = "columnsubtitle" + PalFormatter.IntToStr(level + 1);
					}
					dataColumnCount++;
				}
				else if (node.PivotItem.IsDetailHidden0)
				{
					
					string prop = (string)columnStyleProp[dataColumnCount];
					if (prop != null && prop.StartsWith("columnsubtitle"))
					{
						columnStyleProp[dataColumnCount] = prop + "+" + PalFormatter.IntToStr(level + 1);
					}
					else
					{
						columnStyleProp[dataColumnCount] = "columnsubtitle" + PalFormatter.IntToStr(level + 1);
					}
					dataColumnCount++;
				}
				else
				{
					
					string prop = (string)columnStyleProp[dataColumnCount];
					if (prop != null && prop.StartsWith("columnsubtitle"))
					{
						columnStyleProp[dataColumnCount] = prop + "+" + PalFormatter.IntToStr(level + 1);
					}
					else
					{
						columnStyleProp[dataColumnCount] = "columnsubtitle" + PalFormatter.IntToStr(level + 1);
					}

					CreateColumnStyleProp(node, fields, level + 1);
				}
			}
			// Column grand totals follow the same rule as the row grand totals, keyed on
			// ShowRowGrandTotals.
			if (level == 0)
			{
				if (m_PivotTable.ShowRowGrandTotals)
				{
					if (multiDataType == PivotFieldType.Column)
					{
						if (columnFieldsCount > 1)
						{
							for (int k = dataFieldsCount, n = 0; n < k; n++)
							{
								columnStyleProp[dataColumnCount] = "grandtotalcolumn";
								dataColumnCount++;
							}
						}
					}
					else
					{
						columnStyleProp[dataColumnCount] = "grandtotalcolumn";
						dataColumnCount++;
					}

				}
			}
			else
			{
				if (level + 1 > fields.Count)
				{
					return;
				}
				PivotField columnField = fields[level - 1];
				if (!columnField.NoSubtotals)
				{
					if (multiDataType == PivotFieldType.Column)
					{
						// The field sits directly above the data pseudo-field, so no subtotal
						// column is tagged; when the positions are equal nothing is added either.
						if (columnField.InnerPositionInRegion - multiDataLevel == -1)
						{
							return;
						}
						else if (columnField.InnerPositionInRegion == multiDataLevel)
						{
						}
						else if (columnField.InnerPositionInRegion < multiDataLevel)
						{
							for (int i = dataFieldsCount, k = 0; k < i; k++)
							{
								columnStyleProp[dataColumnCount] = "columnsubtotal" + PalFormatter.IntToStr(level);
								dataColumnCount++;
							}
						}
						else
						{
							columnStyleProp[dataColumnCount] = "columnsubtotal" + PalFormatter.IntToStr(level);
							dataColumnCount++;
						}
					}
					else
					{
						columnStyleProp[dataColumnCount] = "columnsubtotal" + PalFormatter.IntToStr(level);
						dataColumnCount++;
					}
				}
			}
		}

		/**
* create row&column style property according to style cache of pivot table.
*/
		internal void SetStyle()
		{
      // InitStyle and HandleFieldFormatStyle must have filled the caches first; loops use sheet
      // coordinates and subtract _row and _column to index the cache.
      Sheets.Workbook.m_InterruptMonitor.CheckInterrupt();
			if (m_PivotTable._mainStyleCache != null)
			{
				for (int i = m_PivotTable._row; i <= m_PivotTable._lastRow; i++)
				{
					for (int j = m_PivotTable._column; j <= m_PivotTable._lastColumn; j++)
					{
						SetMainDataAreaStyle(i, j);
					}
				}
			}
			// Page fields take two cells each, so the page cache is pageFieldsCount by 2.
			if (m_PivotTable._pageStyleCache != null && pageFieldsCount > 0)
			{
				for (int i = 0; i < pageFieldsCount; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						SetPageDataAreaStyle(i, j);
					}
				}
			}
		}

		private void SetPageDataAreaStyle(int i, int j)
		{
			// Page rows sit just above the main range with one row between; e.g. _row = 5 and two
			// page fields give rows 2 and 3.
			Cell curCell = cells.GetCell(m_PivotTable._row - 1 - pageFieldsCount + i, m_PivotTable._column + j, false);
			// A fresh Style receives a copy of the shared collection entry, so the combination
			// with the cell's current style does not touch pivotStyles.
			Style initStyle = new Style(Sheets);
			Style cellStyle = m_PivotTable.pivotStyles[m_PivotTable._pageStyleCache[i, j]];
			initStyle.InnerCopy(cellStyle, null);
		 
				CmfHelper.ApplyStyleForFirstOpen(initStyle, curCell.GetStyle());
			 curCell.SetReadStyle(initStyle);

		}
		private void SetMainDataAreaStyle(int i, int j)
		{
			

			Cell curCell = cells.GetCell(i, j, false);
			Style initStyle = new Style(Sheets);

			// The cache holds an index into pivotStyles for each cell, relative to the table's
			// top-left corner.
			Style cellStyle = m_PivotTable.pivotStyles[m_PivotTable._mainStyleCache[i - m_PivotTable._row, j - m_PivotTable._column]];
			initStyle.InnerCopy( cellStyle , null);

			CmfHelper.ApplyStyleForFirstOpen(initStyle, curCell.GetStyle(false));
			curCell.SetReadStyle(initStyle);

		}


		/**
* init pivot table style cache and pivot table borders info.
*/
		private void InitStyle()
		{
			// Index 0 of the new collection holds the style obtained from GetStyle(Sheets, 15).
			// New int arrays start at 0, so any cache slot never assigned later keeps that style.
			m_PivotTable.pivotStyles = new PivotXfCollection(Sheets);
			Style style = new Style(Sheets);
			style.GetStyle(Sheets, 15);
			m_PivotTable.pivotStyles.AddRead(style);
			hasPageField = pageFieldsCount > 0;
			if (hasPageField)
			{
				// Border arrays start at -1 rather than 0, so an unset slot cannot be confused
				// with a valid index 0.
				m_PivotTable._pageStyleCache = new int[pageFieldsCount, 2];
				pageStyleBorders = new int[pageFieldsCount, 2];
				for (int i = 0; i < pageFieldsCount; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						pageStyleBorders[i, j] = -1;
					}
				}
			}
			// Bounds are inclusive, e.g. _row 3 and _lastRow 10 give 8 cache rows.
			mainStyleCacheRowCount = m_PivotTable._lastRow - m_PivotTable._row + 1;
			mainStyleCacheColumnCount = m_PivotTable._lastColumn - m_PivotTable._column + 1;
			m_PivotTable._mainStyleCache = new int[mainStyleCacheRowCount, mainStyleCacheColumnCount];
			mainStyleBorders = new int[mainStyleCacheRowCount, mainStyleCacheColumnCount];
			for (int i = 0; i < mainStyleCacheRowCount; i++)
			{
				for (int j = 0; j < mainStyleCacheColumnCount; j++)
				{
					mainStyleBorders[i, j] = -1;
				}
			}
		}

		private void HandleFieldFormatStyle()
		{
			// Row tag key 0 maps to cache row rowStart, the offset of the first data row within
			// the cache.
			int rowStart = m_PivotTable.firstDataRow - m_PivotTable._row;
			int rowEnd = mainStyleCacheRowCount - 1;
			int column = 0;
			// An empty cache means there is no range to format.
			if (m_PivotTable._mainStyleCache.Length == 0)
			{
				return;
			}

			for (int i = rowStart; i <= rowEnd; i++)
			{
				// Null tags come from keys that were removed or never written and are skipped.
				string rowSevenTheme = (string)rowStyleProp[i - rowStart];
				if (rowSevenTheme == null)
				{
					continue;
				}

				#region RowHeading
				if (rowSevenTheme.StartsWith("rowsubtitle"))
				{
					// The suffix lists 1-based field numbers, e.g. "rowsubtitle1+2" gives [1, 2],
					// and each non-data field formats its own header cell on this line.
					int[] fieldIds = ConvertStringArrayToIntArray(rowSevenTheme.Substring("rowsubtitle".Length).Split('+'));
					for (int k = 0; k < fieldIds.Length; k++)
					{
						PivotField currentRowField = m_PivotTable.RowFields[(fieldIds[k] - 1)];
						if (currentRowField.IsPivotDataField)
						{
							continue;
						}
						column = GetRowSubheadingColumn(fieldIds[k] - 1);

						Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, column]);
						PivotUtil.SetCustomNumberFormat(currentRowField.NumberFormat, initStyle);
						initStyle.SetInternalNumber(currentRowField.Number);
						AddDefaultDateStyleViaSxFDB(currentRowField, initStyle);
						// Drill buttons are only shown when there is more than one row field.
						if (m_PivotTable.ShowDrill && rowFieldsCount > 1)
						{
							initStyle.ShowButton = true;
						}
						// The slot now holds the index that pivotStyles.Add returns for the merged
						// style.
						m_PivotTable._mainStyleCache[i, column] = m_PivotTable.pivotStyles.Add(initStyle);
					}
				}
				#endregion
				#region RowSubTotal
				else if (rowSevenTheme.StartsWith("rowsubtotal"))
				{
					// A subtotal tag carries a single 1-based field number.
					int fieldIndex = Int32.Parse(rowSevenTheme.Substring("rowsubtotal".Length));
					PivotField currentRowField = m_PivotTable.RowFields[(fieldIndex - 1)];
					if (currentRowField.IsPivotDataField)
					{
						continue;
					}
					column = GetRowSubheadingColumn(fieldIndex - 1);
					Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, column]);
					PivotUtil.SetCustomNumberFormat(currentRowField.NumberFormat, initStyle);
					initStyle.SetInternalNumber(currentRowField.Number);
					AddDefaultDateStyleViaSxFDB(currentRowField, initStyle);
					m_PivotTable._mainStyleCache[i, column] = m_PivotTable.pivotStyles.Add(initStyle);
				}
				#endregion
				else if (rowSevenTheme == "grandtotalrow")
				{
					// The grand total label is in cache column 0 and takes the first row field's
					// format.
					if (rowFieldsCount > 0)
					{
						PivotField currentRowField = m_PivotTable.RowFields[(0)];
						column = 0;
						Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, column]);
						PivotUtil.SetCustomNumberFormat(currentRowField.NumberFormat, initStyle);
						initStyle.SetInternalNumber(currentRowField.Number);
						AddDefaultDateStyleViaSxFDB(currentRowField, initStyle);
						m_PivotTable._mainStyleCache[i, column] = m_PivotTable.pivotStyles.Add(initStyle);
					}
				}
			}
			int columnStart = m_PivotTable.firstDataCol - m_PivotTable._column;
			int columnEnd = mainStyleCacheColumnCount - 1;
			int row = 0;
			for (int j = columnStart; j <= columnEnd; j++)
			{
				string columnSevenTheme = (string)columnStyleProp[j - columnStart];
				if (columnSevenTheme == null)
				{
					continue;
				}

				#region ColumnSubHeading
				if (columnSevenTheme.StartsWith("columnsubtitle"))
				{
					int[] fieldIds = ConvertStringArrayToIntArray(columnSevenTheme.Substring("columnsubtitle".Length).Split('+'));
					for (int k = 0; k < fieldIds.Length; k++)
					{
						PivotField currentColField = m_PivotTable.ColumnFields[(fieldIds[k] - 1)];
						if (currentColField.IsPivotDataField)
						{
							continue;
						}
						// For column headers, the 1-based field number itself is used as the cache
						// row, so field k's header is in cache row k.
						row = fieldIds[k];
						Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, j]);
						PivotUtil.SetCustomNumberFormat(currentColField.NumberFormat, initStyle);
						initStyle.SetInternalNumber(currentColField.Number);
						AddDefaultDateStyleViaSxFDB(currentColField, initStyle);
						if (m_PivotTable.ShowDrill && columnFieldsCount > 1)
						{
							initStyle.ShowButton = true;
						}
						m_PivotTable._mainStyleCache[row, j] = m_PivotTable.pivotStyles.Add(initStyle);
					}
				}
				#endregion
				#region ColumnSubtotal
				else if (columnSevenTheme.StartsWith("columnsubtotal"))
				{
					int fieldIndex = Int32.Parse(columnSevenTheme.Substring("columnsubtotal".Length));
					PivotField currentColField = m_PivotTable.ColumnFields[(fieldIndex - 1)];
					if (currentColField.IsPivotDataField)
					{
						continue;
					}
					row = fieldIndex;
					Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, j]);
					PivotUtil.SetCustomNumberFormat(currentColField.NumberFormat, initStyle);
					initStyle.SetInternalNumber(currentColField.Number);
					AddDefaultDateStyleViaSxFDB(currentColField, initStyle);
					m_PivotTable._mainStyleCache[row, j] = m_PivotTable.pivotStyles.Add(initStyle);
				}
				#endregion
				else if (columnSevenTheme == "grandtotalcolumn")
				{
					if (columnFieldsCount > 0)
					{
						PivotField currentColField = m_PivotTable.ColumnFields[(0)];
						// The column grand total label is placed in cache row 1.
						row = 1;
						Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, j]);
						PivotUtil.SetCustomNumberFormat(currentColField.NumberFormat, initStyle);
						initStyle.SetInternalNumber(currentColField.Number);
						AddDefaultDateStyleViaSxFDB(currentColField, initStyle);
						m_PivotTable._mainStyleCache[row, j] = m_PivotTable.pivotStyles.Add(initStyle);
					}
				}
			}
			if (dataFieldsCount > 0)
			{
				int fieldsCount = dataFieldsCount;
				if (fieldsCount > 1 && m_PivotTable.DataField._fieldType == PivotFieldType.Row)
				{
					for (int i = rowStart; i <= rowEnd; i++)
					{
						int fieldIndex = (i - rowStart) % fieldsCount;
						if (fieldsCount > 1)
						{
							if (rowSxLiNodesForFormat != null && rowSxLiNodesForFormat.Count > 0)
								fieldIndex = rowSxLiNodesForFormat[i - rowStart].DataItemIndex;
						}
						PivotField currentDataField = m_PivotTable.DataFields[fieldIndex];

						for (int j = columnStart; j <= columnEnd; j++)
						{
							Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, j]);
							PivotUtil.SetCustomNumberFormat(currentDataField.NumberFormat, initStyle);
							initStyle.SetInternalNumber(currentDataField.Number);
							AddDefaultDateStyleViaSxFDB(currentDataField, initStyle);
							m_PivotTable._mainStyleCache[i, j] = m_PivotTable.pivotStyles.Add(initStyle);
						}
					}

				}
				else
				{

					// Otherwise data fields are chosen per data column the same way and applied to
					// every data row of that column.
					for (int j = columnStart; j <= columnEnd; j++)
					{
						int fieldIndex = (j - columnStart) % fieldsCount;

						if (fieldsCount > 1 && columnSxLiNodesForFormat != null && columnSxLiNodesForFormat.Count > 0)
							fieldIndex = columnSxLiNodesForFormat[j - columnStart].DataItemIndex;

						PivotField currentDataField = m_PivotTable.DataFields[fieldIndex];
						#region colValueList
						for (int i = rowStart; i <= rowEnd; i++)
						{
							Style initStyle = GetDefaultInitStyle(m_PivotTable._mainStyleCache[i, j]);
							PivotUtil.SetCustomNumberFormat(currentDataField.NumberFormat, initStyle);
							initStyle.SetInternalNumber(currentDataField.Number);
							AddDefaultDateStyleViaSxFDB(currentDataField, initStyle);
							m_PivotTable._mainStyleCache[i, j] = m_PivotTable.pivotStyles.Add(initStyle);
						}
						#endregion colValueList
					}
				}
			}
			// Both cells of each page field row get that page field's number format.
			if (hasPageField)
			{
				int pageFieldsCount = this.pageFieldsCount;
				PivotField currentPageField = null;
				for (int i = 0; i < pageFieldsCount; i++)
				{
					currentPageField = m_PivotTable.PageFields[i];
					for (int j = 0; j < 2; j++)
					{
						Style initStyle = GetDefaultInitStyle(m_PivotTable._pageStyleCache[i, j]);
						PivotUtil.SetCustomNumberFormat(currentPageField.NumberFormat, initStyle);
						initStyle.SetInternalNumber(currentPageField.Number);
						AddDefaultDateStyleViaSxFDB(currentPageField, initStyle);
						m_PivotTable._pageStyleCache[i, j] = m_PivotTable.pivotStyles.Add(initStyle);
					}
				}
			}
		}

		/// <summary>
		/// Only data fields are affected; row, column and page fields return at once.
		/// </summary>
		private void AddDefaultDateStyleViaSxFDB(PivotField field, Style initStyle)
		{
			if (field._fieldType != PivotFieldType.Data)
			{
				return;
			}
			switch (field.Function)
			{
				// Counts keep whatever number format they already have.
				case ConsolidationFunction.Count:
				case ConsolidationFunction.CountNums:
					return;
				// These aggregates give numbers rather than dates, so a date format is reset to
				// built-in number 0.
				case ConsolidationFunction.Sum:
				case ConsolidationFunction.Average:
				case ConsolidationFunction.Max:
				case ConsolidationFunction.Min:
				case ConsolidationFunction.Product:
				case ConsolidationFunction.StdDev:
				case ConsolidationFunction.StdDevp:
				case ConsolidationFunction.Var:
				case ConsolidationFunction.Varp:
					if (initStyle.IsDateTime)
					{
						initStyle.Number=(0);
					}
					return;
			}
			// Any other function falls through to the cache check; a base index outside the cache
			// field list leaves the style unchanged.
			ArrayList cacheFields = m_PivotTable._pivotCache._PivotCacheFields;
			if (field.BaseIndex >= cacheFields.Count || field.BaseIndex < 0)
			{
				return;
			}
			PivotCacheField cacheField = (PivotCacheField)(cacheFields[field.BaseIndex]);
			// Built-in number format 14, a date format, is applied only when the cache field holds
			// dates and nothing else and the style has neither a number nor a custom format.
			if (cacheField.ContainsDates && !cacheField.ContainsNonDate && initStyle.Number == 0 && string.IsNullOrEmpty(initStyle.InnerCustom))
			{
				initStyle.SetInternalNumber(14);
			}
		}

		/// <summary>
		/// Copies the table's four show flags into the fields declared above.
		/// </summary>
		private void PrepareAttributesData()
		{
			showPivotStyleColumnHeader = m_PivotTable.ShowPivotStyleColumnHeader;
			showPivotStyleRowHeader = m_PivotTable.ShowPivotStyleRowHeader;
			showPivotStyleColumnStripes = m_PivotTable.ShowPivotStyleColumnStripes;
			showPivotStyleRowStripes = m_PivotTable.ShowPivotStyleRowStripes;
		}
	}

}
