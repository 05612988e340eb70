/*
 * Layers pivot table style elements onto cached grids of cell styles, then makes the borders of
 * neighbouring cells agree. _mainStyleCache covers the report body and _pageStyleCache the
 * page-field area, and both hold indexes into pivotStyles. mainStyleBorders and pageStyleBorders
 * keep the per-cell border record that CmfHelper.ApplyTableStyleElement returns. Handlers turn
 * sheet positions into cache positions by subtracting the table origin (_row, _column), pick cells
 * by the tags in rowStyleProp or columnStyleProp, merge the element in with a priority and store
 * the new index. Each handler starts from a cell's current index, so later calls build on earlier
 * ones.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Tables;

namespace Aspose.Cells.Pivot
{
	internal partial class PivotStyleCalculator
	{
		/// <summary>
		/// Styles every cell of cache row 0 and always asks for top and bottom edges.
		/// SetVBorderCopyOptions gets each column's index within the range 0 to the last column, so
		/// the left and right edges can depend on where the column sits in that span.
		/// </summary>
		private void HandleFirstRowStyle(Aspose.Cells.Style style) {
			for(int i = 0; i < mainStyleCacheColumnCount; i++) {
				BorderCopyOptions options = new BorderCopyOptions();
				SetVBorderCopyOptions(options, i, 0, mainStyleCacheColumnCount - 1);
				options.IsTop = true;
				options.IsBottom = true;
				// Read-modify-add pattern shared by every handler: load the style behind the
				// cached index, let ApplyTableStyleElement merge the element and return the cell's
				// updated border record, then register the merged style and keep the index that
				// Add returns.
				Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[0, i]);
				mainStyleBorders[0, i] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[0, i]);
				m_PivotTable._mainStyleCache[0, i] = m_PivotTable.pivotStyles.Add(styleObj);
			}
		}

		/// <summary>
		/// Targets only the cell at row 0 in the last cache column and asks for all four edges.
		/// </summary>
		private void HandleRightTopCellStyle(Aspose.Cells.Style style) {
			BorderCopyOptions options = new BorderCopyOptions();
			options.IsTop = true;
			options.IsBottom = true;
			options.IsLeft = true;
			options.IsRight = true;
			Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[0, mainStyleCacheColumnCount - 1]);
			mainStyleBorders[0, mainStyleCacheColumnCount - 1] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[0, mainStyleCacheColumnCount - 1]);
			m_PivotTable._mainStyleCache[0, mainStyleCacheColumnCount - 1] = m_PivotTable.pivotStyles.Add(styleObj);
		}

		/// <summary>
		/// Styles the last row-header column, the one just left of the first data column, on
		/// subtitle rows of the innermost row field. A tag is "rowsubtitle" followed by numbers
		/// separated by '+', and a row qualifies when its last number equals rowFieldsCount. For
		/// example, with rowFieldsCount 2 a tag whose numbers are 1 and 2 matches, while one
		/// holding only 1 does not.
		/// </summary>
		private void HandleLastRowSubHeadingStyle(Aspose.Cells.Style style) {
			if(rowFieldsCount > 0) {
				int column = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
				int row = m_PivotTable.firstDataRow - m_PivotTable._row;
				for(int r = row; r < mainStyleCacheRowCount; r++) {
					// rowStyleProp is indexed from the first data row, hence r - row.
					string tmp = (string)rowStyleProp[r - row];
					if(tmp != null && tmp.StartsWith("rowsubtitle")) {
						int[] tmpArray = ConvertStringArrayToIntArray(tmp.Substring("rowsubtitle".Length).Split('+'));
						if(tmpArray[tmpArray.Length - 1] == rowFieldsCount) {
							BorderCopyOptions options = new BorderCopyOptions();
							Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, column]);
							mainStyleBorders[r, column] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, column]);
							m_PivotTable._mainStyleCache[r, column] = m_PivotTable.pivotStyles.Add(styleObj);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a top edge across every cache column on subtitle rows whose first number is 1.
		/// Nothing happens when there is at most one row field.
		/// </summary>
		private void HandleRowSubheading1TopBorder(Aspose.Cells.Style style) {
			if(rowFieldsCount > 1) {
				int startRow = m_PivotTable.firstDataRow - m_PivotTable._row;
				for(int r = startRow; r < mainStyleCacheRowCount; r++) {
					string tmp = (string)rowStyleProp[r - startRow];
					if(tmp != null && tmp.StartsWith("rowsubtitle")) {
						int[] tmpArray = ConvertStringArrayToIntArray(tmp.Substring("rowsubtitle".Length).Split('+'));
						// Only the first number is tested, so any subtitle row that starts with 1
						// qualifies, however many numbers follow.
						if(tmpArray[0] == 1) {
							for(int c = 0; c < mainStyleCacheColumnCount; c++) {
								BorderCopyOptions options = new BorderCopyOptions();
								options.IsTop = true;
								Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, c]);
								mainStyleBorders[r, c] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, c]);
								m_PivotTable._mainStyleCache[r, c] = m_PivotTable.pivotStyles.Add(styleObj);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For every column tagged "columnsubtitle", applies the element to each cell from the
		/// first data row to the bottom of the cache. No edge flags are set on the options.
		/// </summary>
		private void HandleColumnHeadingDataArea(Aspose.Cells.Style style) {
			int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
			int row = m_PivotTable.firstDataRow - m_PivotTable._row;
			for(int col = startCol; col < mainStyleCacheColumnCount; col++) {
				string tmp = (string)columnStyleProp[col - startCol];
				if(tmp != null && tmp.StartsWith("columnsubtitle")) {
					for(int r = row; r < mainStyleCacheRowCount; r++) {
						BorderCopyOptions options = new BorderCopyOptions();
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, col]);
						mainStyleBorders[r, col] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, col]);
						m_PivotTable._mainStyleCache[r, col] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
		}

		/// <summary>
		/// Applies the element to the data body from the first data row and column. Rows tagged as
		/// a row subtotal or as exactly "grandtotalrow" are skipped. The tag is checked per row, so
		/// the same rows are skipped in every column.
		/// </summary>
		private void HandleDataAreaItalicStyle(Aspose.Cells.Style style) {
			int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
			int row = m_PivotTable.firstDataRow - m_PivotTable._row;
			for(int col = startCol; col < mainStyleCacheColumnCount; col++) {
				for(int r = row; r < mainStyleCacheRowCount; r++) {
					string tmp = (string)rowStyleProp[r - row];
					// The subtotal test uses StartsWith, but the grand total test needs an exact
					// match.
					if(tmp != null && (tmp.StartsWith("rowsubtotal") || tmp == "grandtotalrow")) {
						continue;
					}
					BorderCopyOptions options = new BorderCopyOptions();
					Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, col]);
					mainStyleBorders[r, col] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, col]);
					m_PivotTable._mainStyleCache[r, col] = m_PivotTable.pivotStyles.Add(styleObj);
				}
			}
		}

		/// <summary>
		/// Draws a left edge down one cache column from startRow. Unless needGrand is set, grand
		/// total rows at the bottom are left out when column grand totals are shown. With data
		/// fields on rows, dataFieldsCount rows are dropped only if there is more than one row
		/// field; in the other layout one row is dropped. Example: 10 cache rows, Row data type, 2
		/// row fields and 3 data fields give maxRow 9 - 3 = 6.
		/// </summary>
		private void HandleDataAreaLeftBorderStyle(Aspose.Cells.Style style, int startRow, int column, bool needGrand) {
			int maxRow = mainStyleCacheRowCount - 1;
			if( !needGrand && m_PivotTable.ShowColumnGrandTotals ) {
				if( multiDataType == PivotFieldType.Row ) {
					if( rowFieldsCount > 1 ) {
						maxRow -= dataFieldsCount;
					}
				} else {
					maxRow -= 1;
				}
			}
			for(int r = startRow; r <= maxRow; r++) {
				BorderCopyOptions options = new BorderCopyOptions();
				options.IsLeft = true;
				Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, column]);
				mainStyleBorders[r, column] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, column]);
				m_PivotTable._mainStyleCache[r, column] = m_PivotTable.pivotStyles.Add(styleObj);
			}
		}

		/// <summary>
		/// Returns false at the first field shown in outline form, so an empty collection yields
		/// true.
		/// </summary>
		private bool IsAllFieldsTableStyle(Aspose.Cells.Pivot.PivotFieldCollection fields) {
			for(int i = 0; i < fields.Count; i++) {
				if(fields[i].ShowInOutlineForm) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Finds the page-field slot used as the top neighbour of slot pos, or -1 when there is
		/// none. When pageFieldsCount equals PageFieldWrapCount, the neighbour is simply pos - 1,
		/// so slot 0 gets -1.
		/// </summary>
		private int GetTopNeighbourPositionIndex(int pos) {
			if(pageFieldsCount == m_PivotTable.PageFieldWrapCount) {
				return pos - 1;
			}
			int result = 0;
			// needMinusOne is false when pos is an exact multiple of the wrap count, that is, the
			// first slot of a new group.
			bool needMinusOne = pos % m_PivotTable.PageFieldWrapCount != 0;
			int tmp = pos / m_PivotTable.PageFieldWrapCount;
			// For DownThenOver, tmp * wrap + pos % wrap - 1 equals pos - 1 inside a group, and a
			// group's first slot gets -1: with wrap 2, pos 3 gives 2 and pos 2 gives -1. In the
			// other order the neighbour is one whole wrap back, so wrap 2 and pos 3 give 1, while
			// slots in the first group (tmp 0) get -1.
			if( m_PivotTable.PageFieldOrder == PrintOrderType.DownThenOver ) {
				if( needMinusOne ) {
					result = tmp * m_PivotTable.PageFieldWrapCount + pos % m_PivotTable.PageFieldWrapCount - 1;
				} else {
					result = -1;
				}
			} else {
				if( tmp == 0 ) {
					result = -1;
				} else {
					result = pos - m_PivotTable.PageFieldWrapCount;
				}
			}
			return result;
		}

		/// <summary>
		/// Same edge reconciliation as PostHandleBorder, but for the page-field grid. Here the cell
		/// above row i comes from GetTopNeighbourPositionIndex instead of i - 1, and rows without a
		/// neighbour skip the vertical pass. The horizontal pass still pairs each cell with column
		/// j - 1.
		/// </summary>
		private void PostHandlePageBorder(int[,] styles, int[,] styleBorders, int rows, int columns) {
			Aspose.Cells.Style cachedStyle = null;
			Aspose.Cells.Style newStyle = null;
			int neighbourIndex = -1;
			// Row 0 never has a top neighbour, so the loop starts at 1.
			for(int i = 1; i < rows; i++) {
				neighbourIndex = GetTopNeighbourPositionIndex(i);
				if( neighbourIndex == -1 ) {
					continue;
				}
				for(int j = 0; j < columns; j++) {
					cachedStyle = GetDefaultInitStyle(styles[i, j]);
					// The edge with the strictly higher recorded priority wins. If this cell's top
					// edge outranks the neighbour's bottom edge, the neighbour's bottom edge gets
					// a copy of it, so both cells draw the same line. The next block handles the
					// reverse case, and with equal priorities neither style changes.
					if(cachedStyle.IsModified(StyleModifyFlag.TopBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.TopBorder) 
							> CmfHelper.GetBorderPriority(styleBorders[neighbourIndex, j], BorderType.BottomBorder)) {
								newStyle = GetDefaultInitStyle(styles[neighbourIndex, j]);
								newStyle.Borders[BorderType.BottomBorder].Copy(cachedStyle.Borders[BorderType.TopBorder]);
								newStyle.SetModified(StyleModifyFlag.BottomBorder);
								// Only the style index is replaced. styleBorders is never updated
								// in this method, so later comparisons still use the priorities
								// recorded while the elements were applied.
								styles[neighbourIndex, j] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
					// The neighbour is reread here so the reverse check sees any bottom edge just
					// copied onto it.
					cachedStyle = GetDefaultInitStyle(styles[neighbourIndex, j]);
					if(cachedStyle.IsModified(StyleModifyFlag.BottomBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[neighbourIndex, j], BorderType.BottomBorder)
							> CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.TopBorder)) {
								newStyle = GetDefaultInitStyle(styles[i, j]);
								newStyle.Borders[BorderType.TopBorder].Copy(cachedStyle.Borders[BorderType.BottomBorder]);
								newStyle.SetModified(StyleModifyFlag.TopBorder);
								styles[i, j] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
				}
			}
			// Second pass, over horizontal pairs: each cell's left edge is matched against the
			// right edge of the cell to its left.
			for(int i = 0; i < rows; i++) {
				for(int j = 1; j < columns; j++) {
					cachedStyle = GetDefaultInitStyle(styles[i, j]);
					if(cachedStyle.IsModified(StyleModifyFlag.LeftBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.LeftBorder)
							> CmfHelper.GetBorderPriority(styleBorders[i, j - 1], BorderType.RightBorder)) {
								newStyle = GetDefaultInitStyle(styles[i, j - 1]);
								newStyle.Borders[BorderType.RightBorder].Copy(cachedStyle.Borders[BorderType.LeftBorder]);
								newStyle.SetModified(StyleModifyFlag.RightBorder);
								styles[i, j - 1] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
					cachedStyle = GetDefaultInitStyle(styles[i, j - 1]);
					if(cachedStyle.IsModified(StyleModifyFlag.RightBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i, j - 1], BorderType.RightBorder)
							> CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.LeftBorder)) {
								newStyle = GetDefaultInitStyle(styles[i, j]);
								newStyle.Borders[BorderType.LeftBorder].Copy(cachedStyle.Borders[BorderType.RightBorder]);
								newStyle.SetModified(StyleModifyFlag.LeftBorder);
								styles[i, j] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs after the elements are applied and makes shared edges consistent across a grid.
		/// First, for each vertical pair of rows i - 1 and i, then each horizontal pair of columns
		/// j - 1 and j, the edge with the strictly higher priority from CmfHelper.GetBorderPriority
		/// is copied onto the facing edge of the other cell. For example, if the lower cell's top
		/// edge reports 22 and the upper cell's bottom edge reports 0, the upper cell's bottom edge
		/// becomes a copy of that top edge.
		/// </summary>
		private void PostHandleBorder(int[,] styles, int[,] styleBorders, int rows, int columns) {
			Aspose.Cells.Style cachedStyle = null;
			Aspose.Cells.Style newStyle = null;
			for(int i = 1; i < rows; i++) {
				for(int j = 0; j < columns; j++) {
					cachedStyle = GetDefaultInitStyle(styles[i, j]);
					if(cachedStyle.IsModified(StyleModifyFlag.TopBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.TopBorder) 
							> CmfHelper.GetBorderPriority(styleBorders[i - 1, j], BorderType.BottomBorder)) {
								newStyle = GetDefaultInitStyle(styles[i - 1, j]);
								newStyle.Borders[BorderType.BottomBorder].Copy(cachedStyle.Borders[BorderType.TopBorder]);
								newStyle.SetModified(StyleModifyFlag.BottomBorder);
								styles[i - 1, j] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
					// This reads the upper cell after the possible update above, so a border just
					// copied there is what gets compared.
					cachedStyle = GetDefaultInitStyle(styles[i - 1, j]);
					if(cachedStyle.IsModified(StyleModifyFlag.BottomBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i - 1, j], BorderType.BottomBorder)
							> CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.TopBorder)) {
								newStyle = GetDefaultInitStyle(styles[i, j]);
								newStyle.Borders[BorderType.TopBorder].Copy(cachedStyle.Borders[BorderType.BottomBorder]);
								newStyle.SetModified(StyleModifyFlag.TopBorder);
								styles[i, j] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
				}
			}
			// Horizontal pass, starting at column 1 because column 0 has no left neighbour.
			for(int i = 0; i < rows; i++) {
				for(int j = 1; j < columns; j++) {
					cachedStyle = GetDefaultInitStyle(styles[i, j]);
					if(cachedStyle.IsModified(StyleModifyFlag.LeftBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.LeftBorder)
							> CmfHelper.GetBorderPriority(styleBorders[i, j - 1], BorderType.RightBorder)) {
								newStyle = GetDefaultInitStyle(styles[i, j - 1]);
								newStyle.Borders[BorderType.RightBorder].Copy(cachedStyle.Borders[BorderType.LeftBorder]);
								newStyle.SetModified(StyleModifyFlag.RightBorder);
								styles[i, j - 1] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
					cachedStyle = GetDefaultInitStyle(styles[i, j - 1]);
					if(cachedStyle.IsModified(StyleModifyFlag.RightBorder)) {
						if(CmfHelper.GetBorderPriority(styleBorders[i, j - 1], BorderType.RightBorder)
							> CmfHelper.GetBorderPriority(styleBorders[i, j], BorderType.LeftBorder)) {
								newStyle = GetDefaultInitStyle(styles[i, j]);
								newStyle.Borders[BorderType.LeftBorder].Copy(cachedStyle.Borders[BorderType.RightBorder]);
								newStyle.SetModified(StyleModifyFlag.LeftBorder);
								styles[i, j] = m_PivotTable.pivotStyles.Add(newStyle);
						}
					}
				}
			}
		}

		/// <summary>
		/// Re-styles column-header cells above total columns. It covers rows 1 to startRow (row 0
		/// is excluded), where startRow here is the last header row, one above the first data row.
		/// The columns are those tagged "columnsubtotal", or "grandtotalcolumn" when isSubTotal is
		/// false. Left and right edges are always requested, and SetHBorderCopyOptions judges each
		/// row within the range 1 to startRow.
		/// </summary>
		private void CleanColumnTotalHeader(Aspose.Cells.Style style, bool isSubTotal) {
			int startRow = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;
			int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
			for(int col = startCol; col < mainStyleCacheColumnCount; col++) {
				string tmp = (string)columnStyleProp[col - startCol];
				string cellType = "columnsubtotal";
				if( !isSubTotal ) {
					cellType = "grandtotalcolumn";
				}
				if(tmp != null && tmp.StartsWith(cellType)) {
					for(int r = 1; r <= startRow; r++) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetHBorderCopyOptions(options, r, 1, startRow);
						options.IsLeft = true;
						options.IsRight = true;
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, col]);
						mainStyleBorders[r, col] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, col]);
						m_PivotTable._mainStyleCache[r, col] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
		}

		/// <summary>
		/// Row counterpart of CleanColumnTotalHeader. In rows tagged "rowsubtotal", or
		/// "grandtotalrow" when isSubTotal is false, it covers header columns 0 to the one just
		/// left of the first data column. It always requests top and bottom edges and passes
		/// priority 19 instead of HighestPrivelege.
		/// </summary>
		private void CleanRowTotalHeader(Aspose.Cells.Style style, bool isSubTotal) {
			int startCol = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
			int startRow = m_PivotTable.firstDataRow - m_PivotTable._row;
			for(int row = startRow; row < mainStyleCacheRowCount; row++) {
				string tmp = (string)rowStyleProp[row - startRow];
				string cellType = "rowsubtotal";
				if(!isSubTotal) {
					cellType = "grandtotalrow";
				}
				if(tmp != null && tmp.StartsWith(cellType)) {
					for(int c = 0; c <= startCol; c++) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetVBorderCopyOptions(options, c, 0, startCol);
						options.IsTop = true;
						options.IsBottom = true;
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
						mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 19, mainStyleBorders[row, c]);
						m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
		}

		/// <summary>
		/// Same treatment as CleanRowTotalHeader, at priority 19, for rows whose tag starts with
		/// "blank".
		/// </summary>
		private void CleanBlankRowHeader(Aspose.Cells.Style style) {
			int startCol = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
			int startRow = m_PivotTable.firstDataRow - m_PivotTable._row;
			for(int row = startRow; row < mainStyleCacheRowCount; row++) {
				string tmp = (string)rowStyleProp[row - startRow];
				if(tmp != null && tmp.StartsWith("blank")) {
					for(int c = 0; c <= startCol; c++) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetVBorderCopyOptions(options, c, 0, startCol);
						options.IsTop = true;
						options.IsBottom = true;
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
						mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 19, mainStyleBorders[row, c]);
						m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
		}

		/// <summary>
		/// Applies the element, at priority 22, to cache row 0 from the first data column to the
		/// right edge, and only when there are column fields.
		/// </summary>
		private void HandleColumnTitleStyle(Aspose.Cells.Style style) {
			if(columnFieldsCount > 0) {
				int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
				int row = 0;
				for(int c = startCol; c < mainStyleCacheColumnCount; c++) {
					BorderCopyOptions options = new BorderCopyOptions();
					SetVBorderCopyOptions(options, c, startCol, mainStyleCacheColumnCount - 1);
					options.IsTop = true;
					options.IsBottom = true;
					Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
					mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 22, mainStyleBorders[row, c]);
					m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
				}
			}
		}

		/// <summary>
		/// Spreads the column title element over every header row, from row 0 to endRow (the row
		/// just above the first data row), across the data columns.
		/// </summary>
		private void HandleReportColumnTitleStyle(Aspose.Cells.Style style) {
			if(columnFieldsCount > 0) {
				int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
				int endRow = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;
				for(int row = 0; row <= endRow; row++) {
					for(int c = startCol; c < mainStyleCacheColumnCount; c++) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetVBorderCopyOptions(options, c, startCol, mainStyleCacheColumnCount - 1);
						options.IsTop = true;
						options.IsBottom = true;
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
						mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 22, mainStyleBorders[endRow, c]);
						m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
		}

		/// <summary>
		/// Covers the top-left block: header rows 0 to endRow and row-header columns 0 to endCol,
		/// at priority 22. It returns early when endRow is negative, meaning the first data row is
		/// not below the table's first row, so there are no header rows to style.
		/// </summary>
		private void HandleRowTitleStyle(Aspose.Cells.Style style) {
			if(rowFieldsCount > 0) {
				int endCol = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
				int endRow = m_PivotTable.firstDataRow - 1 - m_PivotTable._row;
				if(endRow < 0) {
					return;
				}
				for(int row = 0; row <= endRow; row++) {
					for(int c = 0; c <= endCol; c++) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetVBorderCopyOptions(options, c, 0, endCol);
						options.IsTop = true;
						options.IsBottom = true;
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
						mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 22, mainStyleBorders[endRow, c]);
						m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
		}

		/// <summary>
		/// Styles headings of the outermost row field, on subtitle rows whose first number is 1,
		/// with all four edges requested. Grand total rows at the bottom are trimmed the same way
		/// HandleDataAreaLeftBorderStyle trims them when needGrand is false.
		/// </summary>
		private void HandleRowHeader1WithoutBorderStyle(Aspose.Cells.Style style) {
			if(rowFieldsCount > 1) {
				int startRow = m_PivotTable.firstDataRow - m_PivotTable._row;
				int maxRow = mainStyleCacheRowCount - 1;
				if( m_PivotTable.ShowColumnGrandTotals ) {
					if( multiDataType == PivotFieldType.Row ) {
						if( rowFieldsCount > 1 ) {
							maxRow -= dataFieldsCount;
						}
					} else {
						maxRow -= 1;
					}
				}
				for(int r = startRow; r <= maxRow; r++) {
					string tmp = (string)rowStyleProp[r - startRow];
					if(tmp != null && tmp.StartsWith("rowsubtitle")) {
						int[] tmpArray = ConvertStringArrayToIntArray(tmp.Substring("rowsubtitle".Length).Split('+'));
						if(tmpArray != null && tmpArray.Length > 0 && tmpArray[0] == 1) {
							BorderCopyOptions options = new BorderCopyOptions();
							options.IsBottom = true;
							options.IsLeft = true;
							options.IsRight = true;
							options.IsTop = true;
							int begin = 0;
							int end = 0;
							// By default only column 0 is styled. When the tag holds a single
							// number and the row's relative index is not in rowHiddenProp, the
							// span widens to every row-header column. Example: a first data column
							// 3 cache columns from the table start gives end = 2, so columns 0 to
							// 2 are styled.
							if( tmpArray.Length == 1 && !rowHiddenProp.Contains(r - startRow) ) {
								end = m_PivotTable.firstDataCol - 1 - m_PivotTable._column;
							}
							for(int tmpIndex = begin; tmpIndex <= end; tmpIndex++) {
								Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, tmpIndex]);
								mainStyleBorders[r, tmpIndex] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, HighestPrivelege, mainStyleBorders[r, tmpIndex]);
								m_PivotTable._mainStyleCache[r, tmpIndex] = m_PivotTable.pivotStyles.Add(styleObj);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses cache row columnFieldsCount, or row 0 when there are no column fields. It applies
		/// the element at priority 24 to each data column except those tagged as a column subtotal
		/// or the grand total column.
		/// </summary>
		private void HandleLastColumnHeading(Aspose.Cells.Style style) {
			int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
			int row = 0;
			if(columnFieldsCount > 0) {
				row = columnFieldsCount;
			}
			for(int col = startCol; col < mainStyleCacheColumnCount; col++) {
				string tmp = (string)columnStyleProp[col - startCol];
				if(tmp != null && (tmp.StartsWith("columnsubtotal") || tmp.StartsWith("grandtotalcolumn"))) {
					continue;
				}
				BorderCopyOptions options = new BorderCopyOptions();
				Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, col]);
				mainStyleBorders[row, col] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 24, mainStyleBorders[row, col]);
				m_PivotTable._mainStyleCache[row, col] = m_PivotTable.pivotStyles.Add(styleObj);
			}
		}

		/// <summary>
		/// Base layer at priority 0. It covers every page-field cell (pageFieldsCount rows by two
		/// columns) and every main-grid cell. Both edge helpers receive each cell's position within
		/// the full range of its grid.
		/// </summary>
		private void HandleWholeTableStyle(Aspose.Cells.Style wholeStyle) {
			if(hasPageField) {
				for(int row = 0; row < pageFieldsCount; row++) {
					// The page area cache has two columns: column 0 is styled as field labels and
					// column 1 as values by the handlers below.
					for(int col = 0; col < 2; col++) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetHBorderCopyOptions(options, row, 0, pageFieldsCount - 1);
						SetVBorderCopyOptions(options, col, 0, 1);
						Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._pageStyleCache[row, col]);
						pageStyleBorders[row, col] = CmfHelper.ApplyTableStyleElement(styleObj, wholeStyle, options, 0, pageStyleBorders[row, col]);
						m_PivotTable._pageStyleCache[row, col] = m_PivotTable.pivotStyles.Add(styleObj);
					}
				}
			}
			for(int r = 0; r < mainStyleCacheRowCount; r++) {
				for(int c = 0; c < mainStyleCacheColumnCount; c++) {
					BorderCopyOptions options = new BorderCopyOptions();
					SetHBorderCopyOptions(options, r, 0, mainStyleCacheRowCount - 1);
					SetVBorderCopyOptions(options, c, 0, mainStyleCacheColumnCount - 1);
					Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, c]);
					mainStyleBorders[r, c] = CmfHelper.ApplyTableStyleElement(styleObj, wholeStyle, options, 0, mainStyleBorders[r, c]);
					m_PivotTable._mainStyleCache[r, c] = m_PivotTable.pivotStyles.Add(styleObj);
				}
			}
		}

		/// <summary>
		/// Styles the page-field label column (column 0) at priority 1, always requesting left and
		/// right edges. Each row's edges are judged against the page field count.
		/// </summary>
		private void HandlePageFieldLabelsStyle(Aspose.Cells.Style style) {
			if(hasPageField) {
				for(int row = 0; row < pageFieldsCount; row++) {
					BorderCopyOptions options = new BorderCopyOptions();
					options.IsLeft = true;
					options.IsRight = true;
					SetHBorderCopyOptions(options, row, 0, m_PivotTable.PageFields.Count - 1);
					Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._pageStyleCache[row, 0]);
					pageStyleBorders[row, 0] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 1, pageStyleBorders[row, 0]);
					m_PivotTable._pageStyleCache[row, 0] = m_PivotTable.pivotStyles.Add(styleObj);
				}
			}
		}

		/// <summary>
		/// Same as HandlePageFieldLabelsStyle, but for the value column (column 1) at priority 2.
		/// </summary>
		private void HandlePageFieldValuesStyle(Aspose.Cells.Style style) {
			if(hasPageField) {
				for(int row = 0; row < pageFieldsCount; row++) {
					BorderCopyOptions options = new BorderCopyOptions();
					options.IsLeft = true;
					options.IsRight = true;
					SetHBorderCopyOptions(options, row, 0, m_PivotTable.PageFields.Count - 1);
					Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._pageStyleCache[row, 1]);
					pageStyleBorders[row, 1] = CmfHelper.ApplyTableStyleElement(styleObj, style, options, 2, pageStyleBorders[row, 1]);
					m_PivotTable._pageStyleCache[row, 1] = m_PivotTable.pivotStyles.Add(styleObj);
				}
			}
		}

		/// <summary>
		/// Alternating column bands in the data area. Each column's offset from the first data
		/// column is reduced modulo firstSize + secondSize. Offsets below firstSize get firstStyle
		/// at priority 3, and the rest get secondStyle at priority 4. Example: sizes 1 and 2 give
		/// offset 0 to the first band, offsets 1 and 2 to the second, and offset 3 to the first
		/// again.
		/// </summary>
		private void HandleColumnStripeStyle(Aspose.Cells.Style firstStyle, Aspose.Cells.Style secondStyle, int firstSize, int secondSize) {
			if(showPivotStyleColumnStripes) {
				int total = firstSize + secondSize;
				int startCol = m_PivotTable.firstDataCol - m_PivotTable._column;
				int startRow = m_PivotTable.firstDataRow - m_PivotTable._row;
				for(int col = startCol; col < mainStyleCacheColumnCount; col++) {
					int mod1 = (col - startCol) % total;
					if(mod1 >= 0 && mod1 < firstSize && firstStyle != null) {
						BorderCopyOptions options = new BorderCopyOptions();
						// The position within the band, not the column index, goes to
						// SetVBorderCopyOptions, so edges are judged per band. The options object
						// is reused down the rows, with SetHBorderCopyOptions called for each row
						// against the data-row range.
						SetVBorderCopyOptions(options, mod1, 0, firstSize - 1);
						for(int r = startRow; r < mainStyleCacheRowCount; r++) {
							SetHBorderCopyOptions(options, r, startRow, mainStyleCacheRowCount - 1);
							Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, col]);
							mainStyleBorders[r, col] = CmfHelper.ApplyTableStyleElement(styleObj, firstStyle, options, 3, mainStyleBorders[r, col]);
							m_PivotTable._mainStyleCache[r, col] = m_PivotTable.pivotStyles.Add(styleObj);
						}
					}
					// mod2 is negative for first-band offsets and within 0 to secondSize - 1
					// otherwise, so exactly one band matches each column. A null style leaves its
					// band unstyled.
					int mod2 = mod1 - firstSize;
					if(mod2 >= 0 && mod2 < secondSize && secondStyle != null) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetVBorderCopyOptions(options, mod2, 0, secondSize - 1);
						for(int r = startRow; r < mainStyleCacheRowCount; r++) {
							SetHBorderCopyOptions(options, r, startRow, mainStyleCacheRowCount - 1);
							Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[r, col]);
							mainStyleBorders[r, col] = CmfHelper.ApplyTableStyleElement(styleObj, secondStyle, options, 4, mainStyleBorders[r, col]);
							m_PivotTable._mainStyleCache[r, col] = m_PivotTable.pivotStyles.Add(styleObj);
						}
					}
				}
			}
		}

		/// <summary>
		/// Row bands, built the same way as the column bands but over rows from the first data row.
		/// They span every cache column from column 0, row headers included, at priorities 5 and 6.
		/// </summary>
		private void HandleRowStripeStyle(Aspose.Cells.Style firstStyle, Aspose.Cells.Style secondStyle, int firstSize, int secondSize) {
			if(showPivotStyleRowStripes) {
				int total = firstSize + secondSize;
				int startCol = 0;
				int startRow = m_PivotTable.firstDataRow - m_PivotTable._row;
				for(int row = startRow; row < mainStyleCacheRowCount; row++) {
					int mod1 = (row - startRow) % total;
					if(mod1 >= 0 && mod1 < firstSize && firstStyle != null) {
						BorderCopyOptions options = new BorderCopyOptions();
						// Here the position within the band goes to SetHBorderCopyOptions once per
						// row, and SetVBorderCopyOptions is called for each column across the full
						// width.
						SetHBorderCopyOptions(options, mod1, 0, firstSize - 1);
						for(int c = startCol; c < mainStyleCacheColumnCount; c++) {
							SetVBorderCopyOptions(options, c, startCol, mainStyleCacheColumnCount - 1);
							Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
							mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, firstStyle, options, 5, mainStyleBorders[row, c]);
							m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
						}
					}
					int mod2 = mod1 - firstSize;
					if(mod2 >= 0 && mod2 < secondSize && secondStyle != null) {
						BorderCopyOptions options = new BorderCopyOptions();
						SetHBorderCopyOptions(options, mod2, 0, secondSize - 1);
						for(int c = startCol; c < mainStyleCacheColumnCount; c++) {
							SetVBorderCopyOptions(options, c, startCol, mainStyleCacheColumnCount - 1);
							Aspose.Cells.Style styleObj = GetDefaultInitStyle(m_PivotTable._mainStyleCache[row, c]);
							mainStyleBorders[row, c] = CmfHelper.ApplyTableStyleElement(styleObj, secondStyle, options, 6, mainStyleBorders[row, c]);
							m_PivotTable._mainStyleCache[row, c] = m_PivotTable.pivotStyles.Add(styleObj);
						}
					}
				}
			}
		}
	}
}
