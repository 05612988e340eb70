/*
 * Loads cell data into a worksheet's `Cells` one row at a time, with an optional
 * `LightCellsDataHandler` that can veto sheets, rows and cells. The reader calls `Reset` for each
 * sheet, `FindRow` for each row and `FindCell` for each cell. It fills `celldata` through one of
 * the Process methods, then calls `FinishCells` after the sheet and `FinishWorkbook` after all
 * sheets. Each row is edited in a one-row cache (`cachedRowData`) and written back to `rowsData`
 * by `FinishRow`. String-pool and formula-pool entries added for a cell are removed again whenever
 * `ProcessCell` drops that cell.
 */
using System;
using System.Collections;

using Aspose.Cells.FormulaModel;
using Aspose.Cells.Collections;
using Aspose.Cells.Record;
using Aspose.Cells.Utility;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells
{
	internal abstract class CellsDataImport
	{
		/// <summary>
		/// Per-sheet default row properties; `Reset` restores them, and `FindRow` starts each row
		/// from them.
		/// </summary>
		internal readonly RowProperties rowPropsDefault = new RowProperties();
		internal readonly bool hasHandler;

		[CXXRawPointerMember]
		internal readonly LightCellsDataHandler cellsHandler;
		/// <summary>
		/// When set, blank cells and empty rows that add nothing beyond the inherited row or column
		/// style are not stored.
		/// </summary>
		private readonly bool _removeNullable;
		private readonly IStringPool stringPool;
		[CXXRawPointerMember]
		private readonly WorksheetCollection wss;
		/// <summary>
		/// Reusable cell buffer: `FindCell` and `FindFormulaHeader` set its column and read cell
		/// values into it.
		/// </summary>
		protected readonly CellData celldataBuffer;
		
		[CXXRawPointerMember]
		internal Cells cells;

		internal bool readBlank;
		internal bool readString;
		internal bool readNumeric;
		internal bool readBool;
		internal bool readError;
		internal bool readValue;
		internal bool readFormula;

		internal bool skipSheet;

		internal bool skipRow;
		/// <summary>
		/// Position hints from the last lookup. A negative value from `GetPosition` means "not
		/// found" and encodes the insertion point as `-pos - 1`.
		/// </summary>
		int rowPos = -1;
		int cellPos = -1;
		/// <summary>
		/// Highest column index of any kept cell, or -1 if none; `FinishCells` stores it as the
		/// sheet's internal max column.
		/// </summary>
		int maxCol = -1;

		internal RowProperties rowPropsCurrent;
		[CXXRawPointerMember]
		AbstractRowCollection rowsData;
		RowCollectionImplList cachedRowsData;
		internal AbstractRow cachedRowData;
		AbstractRow rowData;

		[CXXRawPointerMember]
		internal CellData celldata;

		private Row cachedRowObj;
		[CXXRawPointerMember]
		private RowCollection rows;

		#region Construction
		/// <summary>
		/// Shares the handler, string pool, worksheets, cell buffer and nullable setting with
		/// `source`. Fields not copied here keep their defaults until `Reset` assigns them.
		/// </summary>
		protected CellsDataImport(CellsDataImport source)
		{
			this.hasHandler = source.hasHandler;
			this.cellsHandler = source.cellsHandler;

			this.stringPool = source.stringPool;
			this.wss = source.wss;
			this.celldataBuffer = source.celldataBuffer;
			this._removeNullable = source._removeNullable;
		}

		/// <summary>
		/// Uses the workbook's existing string table unless a light-cells handler is supplied.
		/// </summary>
		protected CellsDataImport(WorksheetCollection wss, LoadOptions opts) : this(wss, opts, opts == null || opts.LightCellsDataHandler == null, false)
		{
		}

		protected CellsDataImport(WorksheetCollection wss, LoadOptions opts, bool useOrigStringPool, bool removeNullable)
		{
			this._removeNullable = removeNullable;
			this.celldataBuffer = new CellData();
			this.wss = wss;

			if (opts == null)
			{
				this.cellsHandler = null;
				this.hasHandler = false;
				this.readBlank = true;
				this.readString = true;
				this.readNumeric = true;
				this.readBool = true;
				this.readError = true;
				this.readFormula = true;

				// With no options every cell kind is read, but `readValue` is left false.
				this.stringPool = wss.StringTable;
			}
			else
			{
				cellsHandler = opts.LightCellsDataHandler;
				hasHandler = cellsHandler != null;

				if (useOrigStringPool)
					this.stringPool = wss.StringTable;
				else
				{
					// With a handler, strings go into a new `StringPoolRead`, which is installed
					// as the workbook's table; `FinishWorkbook` converts it back to a common pool.
					this.stringPool = new StringPoolRead();
					wss.StringTable = this.stringPool;
				}

				// The load filter's flag bits decide which kinds of cell content are read.
				LoadDataFilterOptions f = opts.LoadFilter.LoadDataFilterOptions;

				this.readFormula = (f & LoadDataFilterOptions.Formula) != 0;
				this.readBlank = (f & LoadDataFilterOptions.CellBlank) != 0;
				this.readString = (f & LoadDataFilterOptions.CellString) != 0;
				this.readNumeric = (f & LoadDataFilterOptions.CellNumeric) != 0;
				this.readBool = (f & LoadDataFilterOptions.CellBool) != 0;
				this.readError = (f & LoadDataFilterOptions.CellError) != 0;
				this.readValue = (f & LoadDataFilterOptions.CellValue) != 0;
			}
		}
		#endregion

		internal void FinishWorkbook()
		{
			// Only a pool created by this importer (not built in) needs converting back, so this
			// must run after all sheets are loaded.
			if (!this.stringPool.IsBuiltIn)
				wss.SetStringPool(((StringPoolRead)this.stringPool).ToCommonPool());
		}

		/// <summary>
		/// Default transfer copies the cached cells into the stored row; subclasses may override
		/// how cached cells reach the stored row.
		/// </summary>
		protected virtual void TransferCachedRowData(AbstractRow cachedRowData, AbstractRow rowData)
		{
			rowData.CopyCells(cachedRowData, ReadProperties.Default);
		}

		/// <summary>
		/// Must be called before the first `FindRow` of each sheet. It binds the importer to that
		/// sheet's row store, replaces the row cache, and clears the position hints and max column.
		/// `skipRow = true` makes an early `FinishRow` do nothing; `readFormula` is not changed
		/// here.
		/// </summary>
		internal virtual void Reset(Cells cells, LoadDataFilterOptions loadFilterOptions)
		{
			this.cells = cells;
			this.rows = cells.Rows;
			this.rowsData = cells.RowsData;
			this.cachedRowsData = new RowCollectionImplList(1, 32, this.stringPool, cells.FormulaPool);
			cachedRowData = null;
			cachedRowObj = null;
			this.rowPropsDefault.ToDefault(0, this.cells);

			this.rowPos = -1;
			this.cellPos = -1;
			this.maxCol = -1;

			this.readBlank = (loadFilterOptions & LoadDataFilterOptions.CellBlank) != 0;
			this.readString = (loadFilterOptions & LoadDataFilterOptions.CellString) != 0;
			this.readNumeric = (loadFilterOptions & LoadDataFilterOptions.CellNumeric) != 0;
			this.readBool = (loadFilterOptions & LoadDataFilterOptions.CellBool) != 0;
			this.readError = (loadFilterOptions & LoadDataFilterOptions.CellError) != 0;
			this.readValue = (loadFilterOptions & LoadDataFilterOptions.CellValue) != 0;

			skipSheet = false;
			skipRow = true;
		}

		internal void FinishCells()
		{
			// Trims the whole row store, expands defaults, then records the widest column seen (-1
			// if no cell was kept).
			rowsData.TrimAll(-10, 0, 0, 0);			
			this.cells.ToDefaultExpand();
			cells.SetInternalMaxColumn((short) maxCol);
		}

		#region row operation
		internal virtual bool FindRow(int rowIndex)
		{
			// The previous row is committed first, so callers never call `FinishRow` themselves
			// between rows.
			FinishRow();
			if (hasHandler && !cellsHandler.StartRow(rowIndex))
			{
				// A vetoed row leaves `skipRow` true, so the following `FinishRow` commits nothing
				// for it.
				skipRow = true;
				return false;
			}

			rowPropsCurrent = rowPropsDefault;
			rowPropsCurrent.RowIndex = rowIndex;

			return InitRow();
		}

		/// <summary>
		/// Loads the current row into the cache: an existing stored row has its cells copied in,
		/// otherwise an empty cached row is created. Cache capacity is at least 32, e.g. a stored
		/// row with 50 cells gets capacity 50.
		/// </summary>
		protected bool InitRow()
		{
			cachedRowsData.Clear(-1);
			// The previous `rowPos` is passed as a search hint; a negative result means the row is
			// new.
			rowPos = rowsData.GetPosition(rowPropsCurrent.RowIndex, rowPos);

			if (rowPos > -1)
			{
				rowData = rowsData.GetRowByPosition(rowPos, true);
				// For an existing row the stored properties replace the defaults taken in
				// `FindRow`.
				rowPropsCurrent = rowData.ToRowProperties(new RowProperties(), ReadProperties.All);
				int count = rowData.Count;
				if (count > 0)
				{
					cachedRowData = cachedRowsData.GetRowByPosition(cachedRowsData.InsertRow(-1, rowPropsCurrent, Math.Max(32, count)), true);
					cachedRowData.InsertCells(-1, rowData, -1, count, ReadProperties.Default);
				}
				else
					cachedRowData = cachedRowsData.GetRowByPosition(cachedRowsData.InsertRow(-1, rowPropsCurrent, 32), true);
			}
			else
				cachedRowData = cachedRowsData.GetRowByPosition(cachedRowsData.InsertRow(-1, rowPropsCurrent, 32), true);

			cellPos = -1;

			// The handler sees a `Row` wrapping the cached data. If it rejects the row, an
			// existing stored row is deleted, and `skipRow` stays true so nothing is written back.
			if (hasHandler)
			{
				cachedRowObj = new Row(cells, rows, cachedRowData, false);

				if (!cellsHandler.ProcessRow(cachedRowObj))
				{
					if (rowPos > -1)
						rowsData.Remove(rowPos, 1);

					return false;
				}
			}

			skipRow = false;

			return true;
		}

		/// <summary>
		/// Writes the cached row back to the store. New rows are inserted at the encoded point,
		/// e.g. `rowPos` -4 inserts at position 3. Existing rows get their properties updated and
		/// their cells transferred. Runs at most once per row because it sets `skipRow`.
		/// </summary>
		internal void FinishRow()
		{
			if (skipRow)
				return;

			skipRow = true;
			if (rowPos < 0)
			{
				// With nullable removal on, a new row with no cells and default properties is not
				// inserted at all.
				if (!_removeNullable || cachedRowData.Count > 0 || !rowPropsCurrent.IsDefault(cells))
				{
					rowPos = rowsData.InsertRow(-rowPos - 1, cachedRowData, ReadProperties.Default);
					rowsData.GetRowByPosition(rowPos, true).TrimSequentially(0, 0);
				}
			}
			else
			{
				rowData.UpdateRowProperties(rowPropsCurrent, UpdateProperties.Row);
				TransferCachedRowData(cachedRowData, rowData);
				rowData.TrimSequentially(0, 0);
			}
		}
		#endregion

		#region Cell operation
		/// <summary>
		/// Positions on a column in the cached row, inserting an empty cell slot if none exists,
		/// and loads it into `celldata`. Returns false without creating a slot when the handler
		/// rejects the column.
		/// </summary>
		internal bool FindCell(int column)
		{
			// The column is set before the handler call so the slot inserted below carries it.
			celldataBuffer.Column = (short) column;
			if (hasHandler && !cellsHandler.StartCell(column))
				return false;

			cellPos = cachedRowData.GetPosition(column, cellPos);

			if (cellPos < 0)
				cellPos = cachedRowData.InsertCell(-cellPos - 1, celldataBuffer);

			celldata = cachedRowData.ToCellData(cellPos, celldataBuffer, ReadProperties.CellData);

			return true;
		}

		/// <summary>
		/// Stores `celldata` into the cached row, then decides whether the cell stays. It returns
		/// false after removing the slot, so callers can undo string or formula pool additions.
		/// `maxCol` grows only for kept cells.
		/// </summary>
		internal bool ProcessCell()
		{
			cachedRowData.UpdateCellData(cellPos, celldata, ReadProperties.CellData);

			if (hasHandler)
			{
                if (!cellsHandler.ProcessCell(new Cell(cachedRowObj, cellPos, celldata, false)))
				{
					cachedRowData.Remove(cellPos, 1);
                    return false;
				}
                
			}
			else if (_removeNullable && celldata.IsBlank)
			{
				if (celldata.XfIndex < 0)
				{
					cachedRowData.Remove(cellPos, 1);
					return false;
				}

				if (rowPropsCurrent.XfIndex < 0)
				{
					if (celldata.XfIndex == cells.GetColumnXF(celldata.Column))
					{
						cachedRowData.Remove(cellPos, 1);
						return false;
					}
				}
				else if (rowPropsCurrent.XfIndex == celldata.XfIndex)
				{
					cachedRowData.Remove(cellPos, 1);
					return false;
				}
			}
			if (celldata.Column > maxCol)
				maxCol = celldata.Column;

			return true;
		}

		/// <summary>
		/// Only fills `celldata`; nothing reaches the cached row until `ProcessCell` runs.
		/// </summary>
		internal void ReadBlankCell(int xf)
		{
			celldata.XfIndex = xf;
			celldata.RawType = RawCellValueType.Null;
			celldata.Value = null;
		}

		internal virtual void ProcessCell(int xf, RawCellValueType t, object v)
		{
			celldata.XfIndex = xf;
			celldata.RawType = t;
			celldata.Value = v;
			ProcessCell();
		}

		/// <summary>
		/// A shared-string index inside `[0, UniqueCount)` reuses that pooled string and raises its
		/// reference count; any other index stores the cell as empty.
		/// </summary>
		internal void ProcessStringCell(int xf, int sst)
		{
			celldata.XfIndex = xf;

			if (sst >= 0 && sst < this.stringPool.UniqueCount)
			{
				celldata.RawType = RawCellValueType.String;
				RefString obj = this.stringPool.GetBySST(sst);
				obj.Count++;
				celldata.Value = obj;
			}
			else
			{
				celldata.RawType = RawCellValueType.Null;
				celldata.Value = null;
			}
			ProcessCell();
		}

		internal virtual void ProcessStringCell(int xf, string v)
		{
			celldata.XfIndex = xf;
			celldata.RawType = RawCellValueType.String;
			RefString str = stringPool.AddString(v);
			celldata.Value = str;

			// A string added for a dropped cell is removed from the pool again.
			if (!ProcessCell())
				stringPool.RemoveString(str);
		}

		/// <summary>
		/// Keeps the style index already loaded by `FindCell`.
		/// </summary>
		internal virtual void ProcessStringCell(string v)
		{
			celldata.RawType = RawCellValueType.String;
			RefString str = this.stringPool.AddString(v);
			celldata.Value = str;

			if (!ProcessCell())
				stringPool.RemoveString(str);
		}

		internal void ProcessStringCell(int xf, RefString rs)
		{
			celldata.XfIndex = xf;
			celldata.RawType = RawCellValueType.String;

			// Reuses an equal pooled string (bumping its count) or adds `rs`, so each cell holds a
			// reference counted by the pool.
			RefString str = stringPool.CheckRefString(rs);
			if (str != null)
				str.Count++;
			else
				str = stringPool.AddRefString(rs);

			celldata.Value = str;
			if (!ProcessCell())
				stringPool.RemoveString(str);
		}

		internal void ProcessFormulaCell(int xf, FormulaCell fc)
		{
			celldata.XfIndex = xf;
			celldata.RawType = RawCellValueType.Formula;
			celldata.Value = fc;
			// The formula is registered before `ProcessCell`; if the cell is dropped, the entry is
			// removed by its index.
			cells.FormulaPool.Add(fc);
			if (!ProcessCell())
				cells.FormulaPool.RemoveAt(fc.Index);
		}

		/// <summary>
		/// Like the overload above, but keeps the style index loaded by `FindCell`.
		/// </summary>
		internal void ProcessFormulaCell(FormulaCell fc)
		{
			celldata.RawType = RawCellValueType.Formula;
			celldata.Value = fc;
			cells.FormulaPool.Add(fc);
			if (!ProcessCell())
				cells.FormulaPool.RemoveAt(fc.Index);
		}

		/// <summary>
		/// Creates this cell's own formula from a range header: it copies the header's options and
		/// a private copy of its formula bytes, and holds the given value. Without a handler the
		/// cell is simply processed.
		/// </summary>
		internal void ProcessCellByHead(FormulaCell fcHead, int xf, RawCellValueType t, object v)
		{
			celldata.XfIndex = xf;
			FormulaCell fc= new FormulaCell(rowPropsCurrent.RowIndex, celldata.Column);
			fc.RawType = t;
			fc.Value = v;

			celldata.RawType = RawCellValueType.Formula;
			celldata.Value = fc;
			
			cells.FormulaPool.Add(fc);
			fc.m_Options = fcHead.m_Options;
			byte[] body = fcHead.BinaryFormula;
			byte[] buffer = new byte[body.Length];
			Array.Copy(body, buffer, body.Length);
			fc.BinaryFormula = buffer;
			// For the handler, the header is moved to this cell's position and value, and its body
			// bytes are rewritten. If the cell is kept, the stored value is swapped to the new
			// formula. Position, value and body bytes of the header are then restored, so the
			// header is unchanged after this call.
			if (hasHandler)
			{
				int r = fcHead.CellRow;
				short c = fcHead.CellColumn;
				t = fcHead.RawType;
				v = fcHead.Value;
				fcHead.CellRow = fc.CellRow;
				fcHead.CellColumn = fc.CellColumn;
				fcHead.RawType = fc.RawType;
				fcHead.Value = fc.Value;
				UpdateRangeFormulaBody(body, fc.CellRow, fc.CellColumn);;
				celldata.Value = fcHead;
				if (ProcessCell())
				{
					celldata.Value = fc;
					cachedRowData.UpdateValueByPosition(cellPos, celldata);
				}
				else
				{
					cells.FormulaPool.RemoveAt(fc.Index);
				}
				fcHead.CellRow = r;
				fcHead.CellColumn = c;
				fcHead.RawType = t;
				fcHead.Value = v;
				UpdateRangeFormulaBody(body, r, c);
			}
			else
			{
				ProcessCell();
			}

		}

		/// <summary>
		/// Subclasses rewrite the given formula bytes for the given row and column; callers use it
		/// once to relocate and again to restore.
		/// </summary>
		protected abstract void UpdateRangeFormulaBody(byte[] binary, int row, int col);

		/// <summary>
		/// Looks in the uncommitted cached row when the row is current, otherwise reads stored
		/// rows; a missing cell in the current row falls through to the store lookup. Returns null
		/// unless the cell holds a range formula header.
		/// </summary>
		internal FormulaCellRangeHeader FindFormulaHeader(int rowIndex,  int colIndex)
		{
			if (rowIndex == rowPropsCurrent.RowIndex)
			{
				int pos = cachedRowData.GetPosition(colIndex);
				if (pos > -1)
				{
					celldataBuffer.Column = (short) colIndex;
					CellData cd = cachedRowData.ValueToCellData(pos, celldataBuffer);
                    return GetFormulaHeader(cd);
				}

			}

            celldataBuffer.Column = (short)colIndex;
            CellData cd2 = rows.CellsAccessor.ToCellData(rowIndex, celldataBuffer, ReadProperties.FormulaValueOptions);
            return GetFormulaHeader(cd2);
		}
        private FormulaCellRangeHeader GetFormulaHeader(CellData cd)
        {
            if (cd != null && cd.RawType == RawCellValueType.Formula && ((FormulaCell)cd.Value).IsRangeFormulaHeader)
                return (FormulaCellRangeHeader)cd.Value;
            return null;
        }

		/// <summary>
		/// Builds a detached copy of a range header: array-expression headers keep their
		/// expression; any other header is treated as a table header. The table copy shares the
		/// same formula byte array.
		/// </summary>
		protected FormulaCellRangeHeader CloneFormulaHeaderForHandler(FormulaCellRangeHeader fh)
		{
			if (fh.IsExpFormulaHeader)
			{
				FormulaCellExp feh = (FormulaCellExp)fh;
				FormulaCellExp result = new FormulaCellExp(fh.CellRow, fh.CellColumn, fh.FormulaRange, feh.ExpFormula);
				result.CopyOptions(fh);
				result.CopyExpAttrs(feh);
				return result;
			}
			FormulaCellTable hc = new FormulaCellTable(fh.CellRow, fh.CellColumn, fh.FormulaRange);
			hc.CopyOptions(fh);
			hc.CopyTableAttrs((FormulaCellTable)fh);
			hc.BinaryFormula = fh.BinaryFormula;
			return hc;
		}
		#endregion

		/// <summary>
		/// Same relocate-and-restore approach as `ProcessCellByHead`. The header temporarily stands
		/// in the pool and the cell at this position. If the cell is kept, the pool entry and
		/// stored value are switched to `fc`; otherwise the pool entry is removed. `CopyCommon` is
		/// the one change to `fh` that is not undone.
		/// </summary>
		protected void ProcessRangeFormulaBody(int xf, FormulaCellRangeHeader fh, FormulaCell fc)
		{
			celldata.XfIndex = xf;
			celldata.RawType = RawCellValueType.Formula;
			celldata.Value = fh;

			fh.CopyCommon(fc);
			int r = fh.CellRow;
			short c = fh.CellColumn;
			fh.CellRow = fc.CellRow;
			fh.CellColumn = fc.CellColumn;
			UpdateRangeFormulaBody(fc.BinaryFormula, fc.CellRow, fc.CellColumn);

			cells.FormulaPool.Add(fh);

			if (ProcessCell())
			{
				cells.FormulaPool.ChangeCellFormula(fh.Index, fc);
				celldata.Value = fc;
				cachedRowData.UpdateValueByPosition(cellPos, celldata);
			} else
			{
				cells.FormulaPool.RemoveAt(fh.Index);
			}
			fh.CellRow = r;
			fh.CellColumn = c;
			UpdateRangeFormulaBody(fc.BinaryFormula, r, c);
		}

		/// <summary>
		/// Calls `cellsHandler` directly, so it is valid only when a handler is set; unlike
		/// `ProcessCell`, it does not first write `celldata` into the row.
		/// </summary>
		internal void HandlerProcessCell()
		{
			if (cellsHandler.ProcessCell(new Cell(cachedRowObj, cellPos, celldata, false)))
			{
				if (celldata.Column > maxCol)
					maxCol = celldata.Column;
			}
			else
			{
				this.cachedRowData.Remove(cellPos, 1);
			}
		}

		/// <summary>
		/// Lets a reader widen the recorded column extent without storing a cell.
		/// </summary>
		internal void OnLastCell(int col)
		{
			if (col > maxCol)
				maxCol = col;
		}

		internal void RemoveCurrentCell()
		{
			cachedRowData.Remove(cellPos, 1);
		}

		/// <summary>
		/// A sheet rejected by the handler turns off the value read flags and marks the sheet and
		/// its rows as skipped.
		/// </summary>
		internal bool CheckStartSheet(Worksheet sheet)
		{
			if (!hasHandler || cellsHandler.StartSheet(sheet))
				return true;

			readBlank = false;
			readString = false;
			readNumeric = false;
			readBool = false;
			readError = false;
			readValue = false;
			skipRow = true;
			skipSheet = true;
			return false;
		}
	}


	/// <summary>
	/// Adds a per-sheet table of range formula headers, keyed by a format-specific key, so later
	/// body cells can find their header.
	/// </summary>
	internal abstract class CellsDataImportBinary : CellsDataImport
	{
		protected readonly Hashtable RangeFormulaTable = new Hashtable();

		protected CellsDataImportBinary(WorksheetCollection wss, LoadOptions opts) : base(wss, opts)
		{
		}

		internal override void Reset(Cells cells, LoadDataFilterOptions loadFilterOptions)
		{
			base.Reset(cells, loadFilterOptions);
			RangeFormulaTable.Clear();
		}

		protected void CacheFormulaHeader(FormulaCell fh)
		{
			// `Hashtable.Add` throws if a header with the same key is already cached.
			RangeFormulaTable.Add(GetFormulaCacheKey(fh), fh);
		}

		protected abstract object GetFormulaCacheKey(FormulaCell formulaHeader);
		protected abstract object GetFormulaCacheKey(byte[] formulaBody);

		/// <summary>
		/// Returns true only when a handler exists and the body cell was processed here. If no
		/// header matches, or there is no handler, it returns false and the caller stores the cell
		/// itself.
		/// </summary>
		protected bool ProcessRangeFormulaBody(int xf, FormulaCell fc)
		{
			object t = GetFormulaCacheKey(fc.BinaryFormula);

			object obj = this.RangeFormulaTable[t];
			if (obj == null)
				return false;
			FormulaCellRangeHeader fh=(FormulaCellRangeHeader) obj;
			CellArea r = fh.FormulaRange;

			// The body cell at the range's bottom-right corner ends the range, so its header is
			// dropped from the table.
			if (fc.CellRow == r.EndRow && fc.CellColumn == r.EndColumn)
				RangeFormulaTable.Remove(t);

			if (fh.IsInArrayFormula)
				fc.IsInArrayFormula = true;

			if (!this.hasHandler)
				return false;
			ProcessRangeFormulaBody(xf, fh, fc);
			return true;
		}
	}
}
