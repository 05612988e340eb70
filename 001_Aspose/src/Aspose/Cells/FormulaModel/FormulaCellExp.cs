/*
 * Holds the head cell of a multi-cell formula group: it keeps the group's area and a separate
 * expression byte array, and reports itself as an array-formula header when IsInArrayFormula is
 * set and as a shared-formula header otherwise. Row and column inserts, deletes and copies shift
 * or resize the stored area. During calculation, CalcSpilledRange evaluates the expression and,
 * when the result size differs from the area, hands back a wrapper or a BuildDimension long that
 * UpdateSpilledRange uses to grow or shrink the spill region, place child cells and write results.
 * CalculateArrayFormula registers a cached result under the header's key and pushes values into
 * the cells of the area through a nested visitor, while CacheForSharedFormula merges neighbouring
 * shared groups with the same expression into one cached result. The low two bits of an options
 * byte carry the dynamic-array state that these paths read and set.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using System.Runtime.InteropServices;

using PalStream = System.IO.MemoryStream;
using PalReader = System.IO.StreamReader;

using PalInt = System.Int32;
using PalLong = System.Int64;
using PalUInt = System.UInt32;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaCellExp : FormulaCellRangeHeader
	{
		/// <summary>
		/// Dynamic-array states kept in the low two bits of m_ExpOptions: none, spilled into the
		/// area, or blocked by a spill error.
		/// </summary>
		internal const int DYNAMICARRAY_NONE = 0;
		internal const int DYNAMICARRAY_SPILLED = 1;
		internal const int DYNAMICARRAY_SPILLERR=2;
		/// <summary>
		/// Expression bytes for the whole group, separate from the inherited BinaryFormula; this is
		/// what FormulaTokenBinToValue evaluates and what CacheForSharedFormula compares byte by
		/// byte to decide whether neighbouring groups can share one cached result.
		/// </summary>
		private byte[] m_ExpFormula;

		//0~1 dynamic-array-flag
		private byte m_ExpOptions = 0;

		/// <summary>
		/// The expression array is stored as given, so caller and cell share it; GetCopy is where a
		/// private copy is made.
		/// </summary>
		internal FormulaCellExp(PalInt rowIndex, PalInt columnIndex, CellArea range, byte[] exp)
			: base(rowIndex, columnIndex, range)
		{
			this.m_ExpFormula = exp;
		}

		internal byte[] ExpFormula
		{
			get { return m_ExpFormula; }
			set { m_ExpFormula = value; }
		}

		/// <summary>
		/// Copies only the options byte, so the dynamic-array state follows while area, expression
		/// and position stay as they are.
		/// </summary>
		internal void CopyExpAttrs(FormulaCellExp src)
		{
			m_ExpOptions = src.m_ExpOptions;
		}
		internal int DynamicArrayFlag
		{
			// Example: an options byte of 0x07 masks to 3, which is no defined state, so the
			// getter reports DYNAMICARRAY_NONE.
			get { int d=m_ExpOptions & 0x03;//try get dynamic-array-flag,only reserved-2bit
				 return d<3?d:DYNAMICARRAY_NONE;//try ignore incorrect value
				}
			// Clearing first matters: OR alone would turn SPILLED (1) into 3 when setting SPILLERR
			// (2); bits above the low two survive a change of state.
			set { m_ExpOptions &= (Byte)0xFC;//try clear dynamic-array-flag
				  m_ExpOptions |= (byte)value;//try set dynamic-array-flag
				 }
		}

		#region IFormulaCell Members

		internal override bool IsExpFormulaHeader
		{
			get { return true; }
		}

		/// <summary>
		/// Exactly one of the array and shared header flags is true for an instance, chosen by the
		/// inherited IsInArrayFormula; IsInSharedFormula follows the shared flag whatever the
		/// format.
		/// </summary>
		internal override bool IsArrayFormulaHeader
		{
			get { return IsInArrayFormula; }
		}

		internal override bool IsSharedFormulaHeader
		{
			get { return !IsInArrayFormula; }
		}

		internal override bool IsInSharedFormula(bool isXlsFormat)
		{
			return !IsInArrayFormula;
		}
		/// <summary>
		/// Headers of this class never report table-formula membership, whatever the format.
		/// </summary>
		internal override bool IsInTableFormula(bool isXlsFormat)
		{
			return false;
		}

		#endregion

		#region FormulaCell Members

		/// <summary>
		/// Builds a copy at rowIndex/columnIndex: the area moves by the same offset, expression and
		/// BinaryFormula go through FormulaCopy with copyOption, the options byte is carried over
		/// and calculation state is cleared.
		/// </summary>
		internal override FormulaCell Clone(PalInt rowIndex, PalInt columnIndex, WorksheetCollection sourceSheets, WorksheetCollection destSheets, CopyOptions copyOption)
		{

			bool copywithadj = false;
			// Only shared groups get relative adjustment: when a convert handler asks for base
			// info on a partial copy, its ProcessRelInfo is pointed at this header so references
			// in the copied expression are taken relative to the header cell.
			if (IsSharedFormulaHeader) //Share formula copy will use adjust
			{
				if (copyOption != null && !copyOption.IsTotal && copyOption.ConvertHandler != null && copyOption.ConvertHandler.NeedBaseInfo)
				{
					copywithadj = true;
					FormulaBaseRelInfo binfo = copyOption.ConvertHandler.ProcessRelInfo;
					binfo.BaseRow = this.CellRow;
					binfo.BaseColumn = this.CellColumn;
					binfo.Owner = this;
					binfo.RelativeValueForReference = true;
				}
			}

			// The new area keeps the header's offset inside the old area. Example: header (5,2),
			// area rows 5..9 cols 2..3, cloned to (10,4) gives rows 10..14 cols 4..5; in a range
			// copy whose source range covers rows 5..7, the end row is cut to 10-5+min(9,7)=12.
			CellArea repArea;
			if (copyOption.CopyType == CopyType.Range && copyOption._sourceRange != null)
			{
				repArea = CellArea.CreateCellArea(rowIndex + m_CellArea.StartRow - this.CellRow, columnIndex + m_CellArea.StartColumn
					- this.CellColumn, rowIndex -
					this.CellRow + Math.Min(m_CellArea.EndRow, copyOption._sourceRange.FirstRow + copyOption._sourceRange.RowCount - 1),
					columnIndex - this.CellColumn + Math.Min(m_CellArea.EndColumn, copyOption._sourceRange.FirstColumn + copyOption._sourceRange.ColumnCount - 1));
			}
			else
			{
				repArea = CellArea.CreateCellArea(rowIndex + m_CellArea.StartRow - this.CellRow, columnIndex + m_CellArea.StartColumn
				   - this.CellColumn, rowIndex + m_CellArea.EndRow - this.CellRow,
				   columnIndex + m_CellArea.EndColumn  - this.CellColumn);
			}
			
			FormulaCellExp cexp = new FormulaCellExp(rowIndex, columnIndex, repArea, FormulaCopy.Copy(this.m_ExpFormula, -1, copyOption));
			// Relative mode is switched back off right after the expression copy, so the
			// BinaryFormula copy below and later copies using the same handler are not adjusted
			// this way.
			if (copywithadj) copyOption.ConvertHandler.ProcessRelInfo.RelativeValueForReference = false;
			cexp.CopyCommon(this);
			// Cleared after CopyCommon so the copy starts with no calculation state.
			cexp.CalculationFlag = 0;
			cexp.BinaryFormula = FormulaCopy.Copy(this.BinaryFormula, -1, copyOption);
			cexp.m_ExpOptions = this.m_ExpOptions;

			// A copied dynamic-array header also calls GetDynamicArrayId(true) on the destination
			// collection's MetaSettings; the returned value is not kept here.
			if (this.DynamicArrayFlag != DYNAMICARRAY_NONE)
				destSheets.MetaSettings.GetDynamicArrayId(true);

			return cexp;
		}

		/// <summary>
		/// Same position with a copied area and a copied expression array, so edits to the copy
		/// don't reach this header; other state comes through CopyForClone and the options byte.
		/// </summary>
		internal override FormulaCell GetCopy()
		{

			byte[] exp = new byte[m_ExpFormula.Length];

			Array.Copy(m_ExpFormula, 0, exp, 0, m_ExpFormula.Length);

			FormulaCellExp cexp = new FormulaCellExp(this.CellRow, CellColumn, CellArea.CreateCellArea(m_CellArea), exp);
			cexp.CopyForClone(this);
			cexp.m_ExpOptions = m_ExpOptions;

			return cexp;
		}
		/// <summary>
		/// Only copy row&column info.
		/// </summary>
		internal void CopyRowColumn(Worksheet sheet, bool sameWorksheet, CellArea oldArea, PalInt currentRow,PalInt currentColumn, CopyOptions options)
		{

			// The area is re-anchored at the new position and keeps its old size. Example: oldArea
			// rows 4..8 moved to row 20 ends at 20+8-4=24; in a range copy whose source range ends
			// at row 6 the end becomes 20-4+min(8,6)=22.
			m_CellArea.StartRow = currentRow;
			m_CellArea.StartColumn = currentColumn;
			if (options.CopyType == CopyType.Range && options._sourceRange != null)
			{
				m_CellArea.EndRow = currentRow - oldArea.StartRow + Math.Min(oldArea.EndRow,options._sourceRange.FirstRow+options._sourceRange.RowCount-1);
				m_CellArea.EndColumn = currentColumn - oldArea.StartColumn + Math.Min(oldArea.EndColumn,options._sourceRange.FirstColumn+options._sourceRange.ColumnCount-1);
			}
			else
			{
				m_CellArea.EndRow = currentRow + oldArea.EndRow - oldArea.StartRow;
				m_CellArea.EndColumn = currentColumn + oldArea.EndColumn - oldArea.StartColumn;
			}
			// References inside the expression bytes are then shifted by the same row and column
			// deltas through FormulaHelper1.
			FormulaHelper1.CopyRowColumn(sheet.Sheets, currentRow, currentRow - oldArea.StartRow, oldArea.StartRow, currentColumn,
				 currentColumn - oldArea.StartColumn, oldArea.StartColumn, this.m_ExpFormula, -1, -1, options);
		}

		internal override void OnInsertRows(PalInt rowIndex, PalInt count, PalInt startCol, PalInt endCol)
		{
			// The header moves down when it sits at or below the insert row; startCol < 0 means
			// whole rows were inserted, otherwise only inserts within startCol..endCol move it.
			if (this.CellRow >= rowIndex && (startCol < 0 || this.CellColumn >= startCol && this.CellColumn <= endCol))
				this.CellRow += count;

			// The area is left alone when the inserted band covers only part of its columns or
			// when the area ends above the insert row.
			if (startCol > -1 && (m_CellArea.StartColumn < startCol || m_CellArea.EndColumn > endCol) || m_CellArea.EndRow < rowIndex)
				return;

			// Only the start moves when rows go in at or above it; the end always moves, so rows
			// inserted inside the area widen it. Example: area rows 3..7 with 2 rows at row 5
			// becomes 3..9; at row 2 it becomes 5..9.
			if (m_CellArea.StartRow >= rowIndex)
				m_CellArea.StartRow += count;

			m_CellArea.EndRow += count;

			// Clamped to 1048575, the last zero-based row index of an .xlsx sheet, so an area
			// pushed past the bottom keeps a valid end.
			if (m_CellArea.EndRow > 1048575)
				m_CellArea.EndRow = 1048575;
		}

		internal override void OnInsertColumns(PalInt colIndex, PalInt count, PalInt startRow, PalInt endRow)
		{
			// Mirrors OnInsertRows for columns: startRow < 0 means whole columns, and the header
			// column shifts only inside the row band.
			if (this.CellColumn >= colIndex && (startRow < 0 || this.CellRow >= startRow && this.CellRow <= endRow))
				this.CellColumn += (short)count;

			if (startRow > -1 && (m_CellArea.StartRow < startRow || m_CellArea.EndRow > endRow) || m_CellArea.EndColumn < colIndex)
				return;

			// Example: area cols 2..4 with 3 columns at col 3 becomes 2..7; at col 1 it becomes
			// 5..7.
			if (m_CellArea.StartColumn >= colIndex)
				m_CellArea.StartColumn += count;

			m_CellArea.EndColumn += count;

			// Clamped to 16383, the last zero-based column index of an .xlsx sheet.
			if (m_CellArea.EndColumn > 16383)
				m_CellArea.EndColumn = 16383;
		}

		internal override bool OnDelete(CellArea deleteRange, bool shiftUp)
		{
			// A true result from the base returns at once; this method itself returns true only
			// when the whole area falls inside the deleted band.
			if (base.OnDelete(deleteRange, shiftUp))
				return true;

			if (shiftUp)
			{
				// A shift-up delete matters only when the area reaches the deleted rows and shares
				// at least one column with the band.
				if (m_CellArea.EndRow < deleteRange.StartRow || m_CellArea.EndColumn < deleteRange.StartColumn
					|| m_CellArea.StartColumn > deleteRange.EndColumn)
					return false;

				PalInt height = deleteRange.Height;
				// Example: with rows 12..14 deleted (height 3), area 20..25 moves to 17..22; area
				// 13..20 starts inside the band, so its start snaps to 12 and its end drops to 17;
				// area 13..14 lies wholly inside and returns true.
				if (m_CellArea.StartRow > deleteRange.EndRow)//move all up
				{
					m_CellArea.StartRow -= height;
					m_CellArea.EndRow -= height;
				}
				else if (m_CellArea.StartRow >= deleteRange.StartRow)//move part up.
				{
					if (m_CellArea.EndRow <= deleteRange.EndRow)
						return true;
					m_CellArea.StartRow = deleteRange.StartRow;
					m_CellArea.EndRow -= height;
				}
			}
			else
			{
				// Shift-left uses the same three cases with columns and deleteRange.Width.
				if (m_CellArea.EndColumn < deleteRange.StartColumn || m_CellArea.EndRow < deleteRange.StartRow
					|| m_CellArea.StartRow > deleteRange.EndRow)
					return false;

				PalInt width = deleteRange.Width;
				if (m_CellArea.StartColumn > deleteRange.EndColumn)//move all left
				{
					m_CellArea.StartColumn -= width;
					m_CellArea.EndColumn -= width;
				}
				else if (m_CellArea.StartColumn >= deleteRange.StartColumn)//move part left.
				{
					if (m_CellArea.EndColumn <= deleteRange.EndColumn)
						return true;
					m_CellArea.StartColumn = deleteRange.StartColumn;
					m_CellArea.EndColumn -= width;
				}
			}
			return false;
		}
		

		
		#endregion

		internal IRangeDataWrapperFormulaNode CalculateArrayFormulaDataWrapper(FormulaCalcRelInfo relInfo, IFormulaCalcNode root, bool propagateException)
		{
			// The header is marked as calculating while its array root is built, so re-entry can
			// be seen, unless it is already in a circular pass, whose flag is kept.
			if(!InCircular)
				CalculationFlag = FormulaCalcFlag.IsCalculating;
			// IsArrayRootWrapper is raised only around ProcessArrayHeader, so evaluation after it
			// sees the flag cleared.
			relInfo.IsArrayRootWrapper = true;
			IRangeDataWrapperFormulaNode wrapper = (IRangeDataWrapperFormulaNode)relInfo.ProcessArrayHeader(this, root);
			relInfo.IsArrayRootWrapper = false;
			if(wrapper == null)
				return null;
			wrapper.RawValueMode = true;
			if(!InCircular)
				CalculationFlag = 0;

			// A single-cell target takes the wrapper as is; for a larger area a one-cell, one-row
			// or one-column result is replaced by GetCachedWrapper's result, while a full
			// two-dimensional result is returned unchanged.
			if (relInfo.RangeFormulaArea.IsSingle)
				return wrapper;
			if(wrapper.Single || wrapper.SingleRow || wrapper.SingleColumn)
			{
				IRangeDataWrapperFormulaNode w = wrapper.GetCachedWrapper(relInfo);
				return w;
			}
			return wrapper;
		}

		internal void CalculateArrayFormula(FormulaCalcRelInfo relInfo, IRangeDataWrapperFormulaNode data,bool setAll)
		{
			if (DynamicArrayFlag == DYNAMICARRAY_SPILLERR) //try ignore calculation,it has been set by caller or other
				return;

			// The cached result is registered under the header's sheet/row/column key before any
			// cell is visited, so cells of the area calculated meanwhile can find it.
			PalLong key = Cell.ToKey(relInfo.SheetIndex, CellRow, CellColumn);
			CachedArrayFormulaResult cache = new CachedArrayFormulaResult(m_CellArea,data,DynamicArrayFlag != DYNAMICARRAY_NONE);
			FormulaRelCache rc = relInfo.Cache;
			rc.AddCachedFormulaResult(key, cache);
			// With setAll every formula cell of the area is filled by the visitor; otherwise only
			// the header's own value is set.
			if (setAll)
			{
				// The visit stack position is moved to the current stack size for the visit and
				// restored in finally; if the visit throws, the stack is rewound to the saved
				// positions and the exception is not rethrown.
				int svp = rc.AreaFormulaVisitStackPos;
				rc.AreaFormulaVisitStackPos = rc.CellStackSize;
				int snp = rc.StackNextStop;
				try
				{
					relInfo.Cells.VisitCellByRow(m_CellArea,
						relInfo.BaseRow, relInfo.BaseColumn,
						new CellVisitorSetCalcResultArray(relInfo, key, cache), false,false);
					// After a complete visit the result is marked idle and its entry removed; on
					// failure those two steps are skipped, but Discharge still runs.
					cache.Result.IsIdle = true;
					rc.RemoveAreaFormulaResult(key);
				}
				catch
				{
					rc.BackToStack(rc.AreaFormulaVisitStackPos, snp);
				}
				finally
				{
					cache.Discharge();
					rc.AreaFormulaVisitStackPos = svp;
				}
				// The header's own value is taken from data at its offset inside the area, which
				// is (0,0) when the header is the top-left cell; it is not set here while the
				// header's flag is InCircular.
				if (CalculationFlag != FormulaCalcFlag.InCircular)
					CalcAndSet(RangeDataWrapperUtil.GetWrapperItem(data, CellRow - this.m_CellArea.StartRow, CellColumn - this.m_CellArea.StartColumn), relInfo);
			}
			else
			{
				CalcAndSet(RangeDataWrapperUtil.GetWrapperItem(data, CellRow - this.m_CellArea.StartRow, CellColumn - this.m_CellArea.StartColumn), relInfo);
			}
		}
		/// <summary>
		/// Builds one cached result for a run of adjacent shared-formula groups with identical
		/// expression bytes: it walks up and down over groups spanning the same columns, and only
		/// when none match walks left and right along this row over groups spanning the same rows.
		/// The merged area becomes relInfo.RangeFormulaArea, and the result is stored under this
		/// header's key and each matched header's key.
		/// </summary>
		internal CachedSharedFormulaResult CacheForSharedFormula(FormulaCalcRelInfo relInfo)
		{
			// rowRange starts as m_CellArea and is swapped for a copy before its first widening,
			// so the widening writes to the copy.
			CellArea rowRange = this.m_CellArea;
			LongArrayList prevCells = null;
			CellData data = new CellData();
			data.Column = (short)rowRange.StartColumn;

			CachedSharedFormulaResult cache = null;
			FormulaRelCache rc = relInfo.Cache;
			CachedSharedFormulaResult csf;
			// Upward walk: the cell above the current top in the start column must hold a formula
			// whose tokens begin with a shared-formula reference, and the header it points to must
			// span the same columns with identical expression bytes.
			while (rowRange.StartRow > 0)
			{
				CellData d = relInfo.Cells.Rows.CellsAccessor.ToCellData(rowRange.StartRow - 1, data, (byte)CellsTypeExpand.Normal);
				if (d == null || d.RawType != RawCellValueType.Formula)
				{
					break;
				}
				FormulaCell f = (FormulaCell)d.Value;
				FormulaTokenVisitor vistor = relInfo.GetFormulaTokenVisitor();
				vistor.ResetFormula(f.BinaryFormula, 0, -1);
				if (vistor.Current != FormulaType1.SharedFormula)
				{
					break;
				}
				RangeReference addr = vistor.ReadHeaderAddress();
				f = f.GetHeader(relInfo.Cells, addr.StartRow, addr.StartColumn);
				if (f == null || !f.IsSharedFormulaHeader)
				{
					break;
				}

				FormulaCellExp cf = (FormulaCellExp)f;
				if (cf.m_CellArea.StartColumn != m_CellArea.StartColumn
					|| cf.m_CellArea.EndColumn != m_CellArea.EndColumn
					|| !PalArrayUtil.Equals(this.m_ExpFormula, cf.ExpFormula))
				{
					break;
				}
				PalLong key = Cell.ToKey(relInfo.SheetIndex, cf.CellRow, cf.CellColumn);
				if (prevCells == null)
				{
					prevCells = new LongArrayList(4);
					rowRange = CellArea.CreateCellArea(rowRange);
				}
				prevCells.Add(key);
				// A matched group's existing cached result is reused, and the range is widened to
				// cover both its cached area and the group's own area. Example: this header at
				// rows 10..19, cols 3..3, with such a group at rows 0..9 above gives rowRange
				// 0..19 and one key in prevCells.
				CachedAreaFormulaResult oldCache = rc.GetAreaFormulaResult(key);

				if (oldCache != null)
				{
					cache = (CachedSharedFormulaResult)oldCache;
					if (rowRange.StartRow > oldCache.Area.StartRow)
						rowRange.StartRow = oldCache.Area.StartRow;
					if (rowRange.EndRow < oldCache.Area.EndRow)
						rowRange.EndRow = oldCache.Area.EndRow;
				}

				//maybe it doesn't calculate before and has cache.
				if (rowRange.StartRow > cf.m_CellArea.StartRow)
					rowRange.StartRow = cf.m_CellArea.StartRow;
				if (rowRange.EndRow < cf.m_CellArea.EndRow)
					rowRange.EndRow = cf.m_CellArea.EndRow;
			}

			// Downward walk: the cell just below the current bottom must itself be a
			// shared-formula header; the same column and expression checks apply.
			while (rowRange.EndRow < rc.MaxRowIndex)
			{
				CellData d = relInfo.Cells.Rows.CellsAccessor.ToCellData(rowRange.EndRow + 1, data, (byte)CellsTypeExpand.Normal);
				if (!(d != null && d.RawType == RawCellValueType.Formula && ((FormulaCell)d.Value).IsSharedFormulaHeader))
				{
					break;
				}
				FormulaCellExp cf = (FormulaCellExp)d.Value;
				if (cf.m_CellArea.StartColumn != m_CellArea.StartColumn
					|| cf.m_CellArea.EndColumn != m_CellArea.EndColumn
					|| !PalArrayUtil.Equals(this.m_ExpFormula, cf.ExpFormula))
				{
					break;
				}
				PalLong key = Cell.ToKey(relInfo.SheetIndex, cf.CellRow,cf.CellColumn);
				if (prevCells == null)
				{
					prevCells = new LongArrayList(4);
					rowRange = CellArea.CreateCellArea(rowRange);
				}
				prevCells.Add(key);

				CachedAreaFormulaResult oldCache = rc.GetAreaFormulaResult(key);

				if (oldCache != null)
				{
					cache = (CachedSharedFormulaResult)oldCache;
					if (rowRange.StartRow > oldCache.Area.StartRow)
						rowRange.StartRow = oldCache.Area.StartRow;
					if (rowRange.EndRow < oldCache.Area.EndRow)
						rowRange.EndRow = oldCache.Area.EndRow;
				}

				//maybe it doesn't calculate before and has cache.
				if (rowRange.StartRow > cf.m_CellArea.StartRow)
					rowRange.StartRow = cf.m_CellArea.StartRow;
				if (rowRange.EndRow < cf.m_CellArea.EndRow)
					rowRange.EndRow = cf.m_CellArea.EndRow;
			}

			// The horizontal walks on this header's row run only when no vertical neighbour
			// matched, so the merged range grows along one direction only.
			if (prevCells == null)
			{
				AbstractRow r = relInfo.Cells.Rows.CellsAccessor.GetRowData(this.CellRow);
				if (r != null)
				{
					while (rowRange.StartColumn > 0)
					{
						PalInt p = r.GetPosition(rowRange.StartColumn - 1);
						if (p < 0 || r.GetTypeByPosition(p) != RawCellValueType.Formula)
						{
							break;
						}
						FormulaCell f = (FormulaCell)r.GetValueByPosition(p);
						FormulaTokenVisitor vistor = relInfo.GetFormulaTokenVisitor();
						vistor.ResetFormula(f.BinaryFormula, 0, -1);
						if (vistor.Current != FormulaType1.SharedFormula)
						{
							break;
						}
						RangeReference addr = vistor.ReadHeaderAddress();
						f = f.GetHeader(relInfo.Cells, addr.StartRow, addr.StartColumn);
						if (f == null || !f.IsSharedFormulaHeader)
						{
							break;
						}
						
						FormulaCellExp cf=(FormulaCellExp)f;
						if (cf.m_CellArea.StartRow != m_CellArea.StartRow
							|| cf.m_CellArea.EndRow != m_CellArea.EndRow
							|| !PalArrayUtil.Equals(this.m_ExpFormula, cf.ExpFormula))
						{
							break;
						}
						PalLong key = Cell.ToKey(relInfo.SheetIndex, cf.CellRow, cf.CellColumn);
						if (prevCells == null)
						{
							prevCells = new LongArrayList(4);
							rowRange = CellArea.CreateCellArea(rowRange);
						}
						prevCells.Add(key);
						CachedAreaFormulaResult oldCache = rc.GetAreaFormulaResult(key);

						if (oldCache != null)
						{
							cache = (CachedSharedFormulaResult)oldCache;
							if (rowRange.StartColumn > oldCache.Area.StartColumn)
								rowRange.StartColumn = oldCache.Area.StartColumn;
							if (rowRange.EndColumn < oldCache.Area.EndColumn)
								rowRange.EndColumn = oldCache.Area.EndColumn;
						}

						//maybe it doesn't calculate before and has cache.
						if (rowRange.StartColumn > cf.m_CellArea.StartColumn)
							rowRange.StartColumn = cf.m_CellArea.StartColumn;
						if (rowRange.EndColumn < cf.m_CellArea.EndColumn)
							rowRange.EndColumn = cf.m_CellArea.EndColumn;
					}

					// Rightward walk: the next cell to the right must itself be a shared header
					// spanning the same rows.
					while (rowRange.EndColumn < rc.MaxColumnIndex)
					{
						PalInt p = r.GetPosition(rowRange.EndColumn + 1);
						if (p < 0 || r.GetTypeByPosition(p) != RawCellValueType.Formula)
						{
							break;
						}
						FormulaCell f = (FormulaCell)r.GetValueByPosition(p);
						if (!f.IsSharedFormulaHeader)
						{
							break;
						}
						
						FormulaCellExp cf=(FormulaCellExp)f;
						if (cf.m_CellArea.StartRow != m_CellArea.StartRow
							|| cf.m_CellArea.EndRow != m_CellArea.EndRow
							|| !PalArrayUtil.Equals(this.m_ExpFormula, cf.ExpFormula))
						{
							break;
						}
						PalLong key = Cell.ToKey(relInfo.SheetIndex, cf.CellRow,cf.CellColumn);
						if (prevCells == null)
						{
							prevCells = new LongArrayList(4);
							rowRange = CellArea.CreateCellArea(rowRange);
						}
						prevCells.Add(key);

						CachedAreaFormulaResult oldCache = rc.GetAreaFormulaResult(key);

						if (oldCache != null)
						{
							cache = (CachedSharedFormulaResult)oldCache;
							if (rowRange.StartColumn > oldCache.Area.StartColumn)
								rowRange.StartColumn = oldCache.Area.StartColumn;
							if (rowRange.EndColumn < oldCache.Area.EndColumn)
								rowRange.EndColumn = oldCache.Area.EndColumn;
						}

						//maybe it doesn't calculate before and has cache.
						if (rowRange.StartColumn > cf.m_CellArea.StartColumn)
							rowRange.StartColumn = cf.m_CellArea.StartColumn;
						if (rowRange.EndColumn < cf.m_CellArea.EndColumn)
							rowRange.EndColumn = cf.m_CellArea.EndColumn;
					}
				}
			}


			relInfo.RangeFormulaArea = rowRange;
			relInfo.ResetShareableDimensionType();

			// cache is only set inside the walks after prevCells is created, so prevCells is
			// non-null here; the reused result is wrapped in a new one over the merged range and
			// replaces the entries of this header and of every matched header.
			if(cache != null)
			{
				csf = new CachedSharedFormulaResult(relInfo, rowRange, cache);
				rc.UpdateCachedFormulaResult(Cell.ToKey(relInfo.SheetIndex, CellRow, CellColumn), csf);
				for (PalInt i = prevCells.Count - 1; i > -1; i--)
					rc.UpdateCachedFormulaResult(prevCells[i], csf);
			}
			else
			{
				// With nothing to reuse, the expression is converted afresh, falling back to #N/A
				// when conversion yields null, and the result records the base cell from relInfo.
				IFormulaCalcNode n = FormulaTokenBinToValue.Convert(relInfo, this.m_ExpFormula, 0, -1, false);
				if (n == null)
					n = FormulaNodeError.NAInstance;
				csf = new CachedSharedFormulaResult(relInfo, rowRange, n);
				csf.RowIndex = relInfo.BaseRow;
				csf.ColumnIndex = relInfo.BaseColumn;
				rc.AddCachedFormulaResult(Cell.ToKey(relInfo.SheetIndex, CellRow, CellColumn), csf);

				if (prevCells != null)
				{
					for (PalInt i = prevCells.Count - 1; i > -1; i--)
						rc.AddCachedFormulaResult(prevCells[i], csf);
				}
			}
			return csf;
		}

		/// <summary>
		/// Writes each element of a computed array into the formula cells of the area and counts
		/// down the cached result's Remainder, dropping the cache entry when it reaches zero.
		/// </summary>
		private class CellVisitorSetCalcResultArray : ICellVisitor
		{
			private readonly FormulaCalcRelInfo m_RelInfo;
			private readonly CachedArrayFormulaResult m_Cache;
			private readonly PalInt m_RowCount;
			private readonly PalInt m_ColCount;
			private readonly PalLong m_Key;
			private readonly bool m_Backup;
			private readonly CellData m_Buffer = new CellData();
			internal CellVisitorSetCalcResultArray(FormulaCalcRelInfo relInfo, PalLong key, CachedArrayFormulaResult cache)
			{
				this.m_RelInfo = relInfo;
				this.m_Key = key;
				this.m_Cache = cache;
				this.m_RowCount = cache.Result.RowCount;
				this.m_ColCount = cache.Result.ColumnCount;
				// Backup need is decided once per visitor: only with variable cells and a
				// table-formula instance that asks for backup.
				this.m_Backup = relInfo.Cache.HasVariableCells && relInfo.Cache.TableFormulaCache.TableFormulaInstance.NeedBackup;
			}
			#region ICellVisitor 成员

			/// <summary>
			/// Non-formula cells are skipped with false and don't count toward Remainder.
			/// </summary>
			public bool Visit(AbstractRow rowData, int position)
			{
				CellData d = rowData.ToCellData(position, m_Buffer, CellValueModify.Force);
				if (d.RawType != RawCellValueType.Formula)
					return false;
				FormulaCell c = (FormulaCell)d.Value;
				IFormulaCalcNode result;
				// Offsets are taken from relInfo.BaseRow and BaseColumn; a one-row or one-column
				// result repeats along the missing dimension, and other out-of-range cells get
				// #N/A. Example: a 3x1 result gives the cell at offset (1,1) the value at (1,0); a
				// 2x2 result gives offset (2,0) #N/A.
				PalInt xOffSet = rowData.RowIndex - m_RelInfo.BaseRow;
				if (xOffSet < m_RowCount)
				{
					PalInt yOffSet = d.Column - m_RelInfo.BaseColumn;

					if (yOffSet < m_ColCount)
					{
						result = m_Cache.Result.GetValue(xOffSet, yOffSet);
					}
					else if (m_ColCount == 1)
					{
						result = m_Cache.Result.GetValue(xOffSet, 0);
					}
					else
					{
						result = FormulaNodeError.NAInstance;
					}
				}
				else if (m_RowCount == 1)
				{
					PalInt yOffSet = d.Column - m_RelInfo.BaseColumn;
					if (yOffSet < m_ColCount)
					{
						result = m_Cache.Result.GetValue(0, yOffSet);
					}
					else if (m_ColCount == 1)
					{
						result = m_Cache.Result.GetValue(0, 0);
					}
					else
					{
						result = FormulaNodeError.NAInstance;
					}
				}
				else
				{
					result = FormulaNodeError.NAInstance;
				}

				{
					// Tracing starts here when the debug options target this exact sheet, row and
					// column and is ended at the end of this block; a trace already running for an
					// outer cell is joined but not ended.
					bool inTrace = false;
					FormulaDebugOptions opt = m_RelInfo.Cache.CalcOptions.DebugOptions;
					if (opt.ToTraceSpec && opt.TraceSheet == m_RelInfo.SheetIndex
						&& opt.TraceRow == c.CellRow && opt.TraceColumn == c.CellColumn)
					{
						opt.InTrace = true;
						inTrace = true;
					}
					if (inTrace || opt.InTrace)
					{
						// The old flag, type and value are read before CalcAndSet so they can be
						// backed up for table formulas and shown as the previous value in the
						// trace.
						byte product = c.CalculationFlag;
						RawCellValueType t = c.RawType;
						object value = c.Value;
						if (m_Backup)
						{
							m_RelInfo.Cache.TableFormulaCache.TableFormulaInstance.BackupFormulaCell(m_RelInfo.SheetIndex, c.Index, product, t, value);
						}
						System.Text.StringBuilder sb = m_RelInfo.BuildCalcTraceHeader(c);
						sb.Append("(In ArrayFormula)");
						m_RelInfo.Debug(sb.ToString());
						if (m_RelInfo.Cache.HasVariableCells)
						{
							c.CalcAndSet(result, m_RelInfo);
							sb.Append("Finished(with TableFormula) with ");
							c.AppendValueTrace(sb);
							m_RelInfo.Debug(sb.ToString());
						}
						else if (opt.TraceBase != null)
						{
							c.CalcAndSet(result, m_RelInfo);
							// A cell that turns circular outside a circular pass is reported and
							// its own trace ends early.
							if (!m_RelInfo.Cache.InCircular && c.InCircular)
							{
								sb.Append("In circular(should be calculated later)");
								m_RelInfo.Debug(sb.ToString());
								if (inTrace)
								{
									opt.InTrace = false;
									inTrace = false;
								}
							}
							else
							{
								c.TraceToBase(m_RelInfo, sb);
							}
						
						}
						else
						{
							c.CalcAndSet(result, m_RelInfo);
							if (c.InCircular)
							{
								if (m_RelInfo.Cache.InCircular)
									sb.Append("In circular(being calculated and maybe be calculated again and again later)");
								else
									sb.Append("In circular(Should be calculated later)");
								m_RelInfo.Debug(sb.ToString());
								if (inTrace)
								{
									opt.InTrace = false;
									inTrace = false;
								}
							}
							else
							{
								c.TraceCalculatedResult(m_RelInfo, t, value, sb);
							}
						}
						if (inTrace)
						{
							opt.InTrace = false;
							opt.EndTrace();
						}
					}
					else
					{
						if (m_Backup)
						{
							m_RelInfo.Cache.TableFormulaCache.TableFormulaInstance.BackupFormulaCell(m_RelInfo.SheetIndex, c.Index, c.CalculationFlag, c.RawType, c.Value);
						}
						c.CalcAndSet(result, m_RelInfo);
					}
				}
				
				//alert cache
				m_Cache.Remainder--;
				// Removal here can come before CalculateArrayFormula removes the same key after
				// its visit.
				if (m_Cache.Remainder == 0)
				{
					m_RelInfo.Cache.RemoveAreaFormulaResult(m_Key);
				}
				return true;
			}

			#endregion
		}

		/// <summary>
		/// Evaluates the expression of a dynamic-array header and decides whether its spill area
		/// must change; returns null when the work is done here and otherwise the new size for
		/// UpdateSpilledRange.
		/// </summary>
		internal object CalcSpilledRange(FormulaCalcRelInfo relInfo, FormulaTokenVisitor visitor)
		{
			this.CalculationFlag = FormulaCalcFlag.InCircular;// it will be visited again in calculating
			// relInfo is pointed at this header so references in the expression evaluate relative
			// to its cell.
			relInfo.Owner = this;
			relInfo.BaseRow = CellRow;
			relInfo.BaseColumn = CellColumn;

			visitor.ResetFormula(m_ExpFormula, 0, -1);
			bool inTrace = false;
			FormulaRelCache rel = relInfo.Cache;
			FormulaDebugOptions opt = rel.CalcOptions.DebugOptions;
			if (opt.ToTraceSpec && relInfo.TraceCurrent)
			{
				opt.InTrace = true;
				inTrace = true;
			}
			IFormulaCalcNode nd = FormulaTokenBinToValue.Convert(relInfo, visitor, false);
			// An empty result keeps a single-cell area (set to 0 under dynamic calculation); a
			// larger area reports a change to one cell, as a #VALUE! wrapper under dynamic
			// calculation or otherwise as a long with 1 in both its upper and lower 32 bits.
			if (nd == null || nd.IsNullNode)
			{
				if (m_CellArea.IsSingle) //spill area can have no value.
				{
					if (rel.DynamicFormulaCalc)
					{
						this.RawType = RawCellValueType.Double;
						Value = Constants.DoubleZero;
					}
					if (inTrace)
						opt.InTrace = false;
					return null;
				}
				else//but original cell area has value.
				{
					if (inTrace || opt.InTrace)
					{
						DebugSpillRangeError(relInfo, 1, 1);
						if (inTrace)
							opt.InTrace = false;
					}
					if (rel.DynamicFormulaCalc)
						return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value,
							FormulaNodeType.Function, false);

					return (1L << 32) | 1L;
				}
			}
			else
			{
				// The root is evaluated as a dynamic array targeted at the header cell alone, in
				// both branches of the RangeFormulaArea choice below, so the result gets its own
				// size rather than the stored area's.
				relInfo.IsArrayRootWrapper = true;
				relInfo.IsDynamicArray = true;
				//here's new feature:spilled by runtime
				relInfo.RangeFormulaArea = m_CellArea.IsSingle ? m_CellArea : CellArea.CreateCellArea(CellRow, (int)CellColumn);
				IRangeDataWrapperFormulaNode wrapper = null;
				PalInt h, w;
				if (rel.DynamicFormulaCalc)
				{
					wrapper = CalculateArrayFormulaDataWrapper(relInfo, (IFormulaCalcNode)nd, false);
					if (wrapper == null)
						return null;
					h = wrapper.RowCount;
					w = wrapper.ColumnCount;
					// A result running past row 1048575 or column 16383 can't spill: the header is
					// flagged SPILLERR and the result becomes a single #VALUE!. Example: header at
					// row 1048570 with 10 result rows would end at 1048579.
					if (this.CellRow + h -1 > 1048575 || this.CellColumn + w - 1 > 16383)
					{
						this.DynamicArrayFlag = DYNAMICARRAY_SPILLERR;
						h = 1;
						w = 1;
						wrapper = new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, wrapper.RefMode, wrapper.BaseType, false);
					}
				}
				else
				{
					long dimension = relInfo.ProcessGetDimension(nd,RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)|1);
					// A zero dimension marks every cell of the current area InCircular and returns
					// null.
					if (dimension == 0)
					{
						relInfo.Cells.VisitCellByRow(this.m_CellArea,m_CellArea.StartRow,m_CellArea.StartColumn,
							new CellVisitorUpdateCalcFlag((int)FormulaCalcFlag.InCircular),false,false);
						return null;
					}
					h = FormulaCalcNodeAbstract.GetDimensionHeight(dimension);
					w = FormulaCalcNodeAbstract.GetDimensionWidth(dimension);
					// Without dynamic calculation the overflow case puts #SPILL! on the header
					// directly.
					if (this.CellRow + h - 1 > 1048575 || this.CellColumn + w - 1 > 16383)
					{
						this.DynamicArrayFlag = DYNAMICARRAY_SPILLERR;
						this.SetCalculated(FormulaNodeError.SpillInstance, relInfo);
						h = 1;
						w = 1;
					}
				}

				relInfo.IsArrayRootWrapper = false;

				if (inTrace || opt.InTrace)
				{
					DebugSpillRangeError(relInfo, w, h);
				}

				// When the result has the area's size nothing needs re-spilling: under dynamic
				// calculation the values are written in place, and null is returned.
				if (this.m_CellArea.Height == h && m_CellArea.Width == w)
				{
					relInfo.RangeFormulaArea = this.m_CellArea;
					if (rel.DynamicFormulaCalc)
					{
						if (h == 1 && w == 1)//here won't be single cell may be pre-calc
						{
							if (inTrace || opt.InTrace)
							{
								StringBuilder sb = relInfo.BuildCalcTraceHeader(this);
								sb.Append("(InSpilling)");
								if (opt.TraceBase != null)
								{
									CalcAndSet(relInfo.ProcessGetSingleValue(wrapper.GetValue(0,0)), relInfo);
									TraceToBase(relInfo, sb);
								}
								else
								{
									RawCellValueType v = this.RawType;
									object o = this.Value;
									CalcAndSet(relInfo.ProcessGetSingleValue(wrapper.GetValue(0, 0)), relInfo);
									TraceCalculatedResult(relInfo, v, o, sb);
								}
							}
							else
							{
								CalcAndSet(relInfo.ProcessGetSingleValue(wrapper.GetValue(0, 0)), relInfo);
							}
						}
						else
						{
							CalculateArrayFormula(relInfo, wrapper, true);
						}
					}
					
					if (inTrace)
						opt.InTrace = false;
					return null;
				}
				else
				{
					if (inTrace)
						opt.InTrace = false;
					// The wrapper or the BuildDimension long is the form UpdateSpilledRange reads
					// from its data argument, chosen by the same DynamicFormulaCalc flag.
					if (rel.DynamicFormulaCalc)
						return wrapper;
					return FormulaCalcNodeAbstract.BuildDimension(h,w);
				}
			}
		}

		/// <summary>
		/// Compares the stored area, or with a trace base workbook the matching base cell's area,
		/// against an h by w result and logs a change; e.g. area A1:B3 with w=3 and h=5 logs
		/// Spilled range[A1:B3]-&gt;[A1:C5]. A missing or non-array base cell is logged instead and
		/// nothing more.
		/// </summary>
		private void DebugSpillRangeError(FormulaCalcRelInfo relInfo, int w, int h)
		{
			CellArea a = m_CellArea;
			if (relInfo.Cache.CalcOptions.DebugOptions.TraceBase != null)
			{
				CellData d = new CellData((int)CellColumn);
				d = relInfo.Cache.CalcOptions.DebugOptions.TraceBase.Worksheets[relInfo.SheetIndex].Cells.Rows.CellsAccessor.ToCellData(CellRow, d, (byte)CellsTypeExpand.Normal);
				if (d != null && d.RawType == RawCellValueType.Formula)
				{
					FormulaCell cell = (FormulaCell)d.Value;
					if (cell.IsArrayFormulaHeader)
					{
						a = ((FormulaCellExp)cell).m_CellArea;
					}
					else
					{
						StringBuilder sb0 = relInfo.BuildCalcTraceHeader(this);
						sb0.Append("Corresponding cell is not array formula in the base workbook.");
						relInfo.Debug(sb0.ToString());
						return;
					}
				}
				else
				{
					StringBuilder sb0 = relInfo.BuildCalcTraceHeader(this);
					sb0.Append("Cannot find corresponding base cell.");
					relInfo.Debug(sb0.ToString());
					return;
				}
			}

			if (!(a.Height == h && a.Width == w))
			{
				StringBuilder sb = relInfo.BuildCalcTraceHeader(this);
				sb.Append("Spilled range[");

				// Both sides start at the same top-left name; a one-cell side prints no second
				// corner.
				string cell1 = CellsHelper.CellIndexToName(a.StartRow, a.StartColumn);
				sb.Append(cell1);
				if (!a.IsSingle)
				{
					sb.Append(":");
					CellsHelper.CellIndexToName(sb, (PalInt)a.EndRow, a.EndColumn);
				}
				sb.Append("]->["); 
				sb.Append(cell1);
				if (w != 1 || h != 1)
				{
					sb.Append(":");
					CellsHelper.CellIndexToName(sb, a.StartRow + h - 1, a.StartColumn + w - 1);
				}
				sb.Append(']');
				relInfo.Debug(sb.ToString());
			}
		}

		internal void UpdateSpilledRange(FormulaCalcRelInfo relInfo, object data)
		{
			//get total area
			PalInt h, w;
			if (relInfo.Cache.DynamicFormulaCalc)
			{
				IRangeDataWrapperFormulaNode wrapper = (IRangeDataWrapperFormulaNode)data;
				h = wrapper.RowCount;
				w = wrapper.ColumnCount;
			}
			else
			{
				long dimension = (long)data;
				h = FormulaCalcNodeAbstract.GetDimensionHeight(dimension);
				w = FormulaCalcNodeAbstract.GetDimensionWidth(dimension);
			}
			// The target area is anchored at the header with the result's size. Example: header C3
			// with a 4-row, 2-column result gives C3:D6.
			CellArea newArea = CellArea.CreateCellArea(CellRow, (int)CellColumn, CellRow + h - 1, CellColumn + w -1);
			bool isVol = IsVolatile;
			bool spillBlank = true;
			// Only cells outside the current area are checked: the strip below the old end across
			// all new columns, then the strip right of the old end; any non-blank cell blocks the
			// spill and shrinks the target to the header cell.
			CellVisitorMatchNonBlank vistor = new CellVisitorMatchNonBlank(false);
			//spilled cell is blank?
			if(m_CellArea.EndRow < newArea.EndRow)
			{
				if(relInfo.Cells.VisitCellByRow(
					CellArea.CreateCellArea(m_CellArea.EndRow + 1, (int)CellColumn, newArea.EndRow, newArea.EndColumn),
					vistor,false,true) != null)
				{
					spillBlank = false;
					newArea = CellArea.CreateCellArea(CellRow, (int)CellColumn, CellRow, CellColumn);
				}
				else if (m_CellArea.EndColumn < newArea.EndColumn && relInfo.Cells.VisitCellByRow(
					CellArea.CreateCellArea(CellRow,m_CellArea.EndColumn + 1, m_CellArea.EndRow, newArea.EndColumn),
					vistor,false,true) != null)
				{
					spillBlank = false;
					newArea = CellArea.CreateCellArea(CellRow, (int)CellColumn, CellRow, CellColumn);
				}
			}
			else if(m_CellArea.EndColumn < newArea.EndColumn && relInfo.Cells.VisitCellByRow(
				CellArea.CreateCellArea(CellRow, m_CellArea.EndColumn + 1, newArea.EndRow, newArea.EndColumn),
				vistor,false,true) != null)
			{
				spillBlank = false;
				newArea = CellArea.CreateCellArea(CellRow, (int)CellColumn, CellRow, CellColumn);
			}
			//spill down
			if (m_CellArea.EndRow < newArea.EndRow)
			{
				// New rows get child cells carrying the header's BinaryFormula across every new
				// column, so the spill-right step below only has to cover the old rows.
				RowCollection rows = relInfo.Cells.Rows;
				if (newArea.IsSingleColumn) //spill column down
				{
					for (int i = m_CellArea.EndRow + 1; i <= newArea.EndRow; i++)
					{
						rows.GetRow(i, false, true, false).GetCell((int)CellColumn, false, true).SetRangeFormulaChild(BinaryFormula, true, isVol, null);
					}
				}
				else
				{
					for (int i = m_CellArea.EndRow + 1; i <= newArea.EndRow; i++)
					{
						Row r = rows.GetRow(i, false, true, false);
						for (int j = CellColumn; j <= newArea.EndColumn; j++)
						{
							r.GetCell(j, false, true).SetRangeFormulaChild(BinaryFormula, true, isVol, null);
						}
					}
				}
			}
			else if(m_CellArea.EndRow > newArea.EndRow)//contract
			{
				// Rows that drop out are cleared over all old columns, and EndRow is updated
				// before the column step so that step touches only the remaining rows.
				RowCollection rows = relInfo.Cells.Rows;
				if (m_CellArea.IsSingleColumn) //contract single column up
				{
					for (int i = newArea.EndRow + 1; i <= m_CellArea.EndRow; i++)
					{
						rows.GetRow(i, false, true, false).GetCell((int)CellColumn, false, true).UpdateValue(RawCellValueType.Null, null, true);
					}
				}
				else
				{
					for (int i = newArea.EndRow + 1; i <= m_CellArea.EndRow; i++)
					{
						Row r = rows.GetRow(i, false, true, false);
						for (int j = CellColumn; j <= m_CellArea.EndColumn; j++)
						{
							r.GetCell(j, false, true).UpdateValue(RawCellValueType.Null, null, true);
						}
					}
				}
				m_CellArea.EndRow = newArea.EndRow;
			}
			//spill right
			if (m_CellArea.EndColumn < newArea.EndColumn )
			{
				// Columns are added only for rows CellRow..m_CellArea.EndRow, since any new rows
				// were filled across all columns above.
				RowCollection rows = relInfo.Cells.Rows;
				if (m_CellArea.EndColumn + 1 == newArea.EndColumn) //spill column right
				{
					for (int i = CellRow; i <= m_CellArea.EndRow; i++)
					{
						rows.GetRow(i, false, true, false).GetCell(newArea.EndColumn, false, true).SetRangeFormulaChild(BinaryFormula, true, isVol, null);
					}
				}
				else
				{
					for (int i = CellRow; i <= m_CellArea.EndRow; i++)
					{
						Row r = rows.GetRow(i, false, true, false);
						for (int j = m_CellArea.EndColumn + 1; j <= newArea.EndColumn; j++)
						{
							r.GetCell(j, false, true).SetRangeFormulaChild(BinaryFormula, true, isVol, null);
						}
					}
				}
			}
			else if (m_CellArea.EndColumn > newArea.EndColumn)//contract
			{
				// Dropped columns are cleared for the rows still in the area.
				RowCollection rows = relInfo.Cells.Rows;
				if (m_CellArea.EndColumn == newArea.EndColumn + 1) //contract single column left
				{
					for (int i = CellRow; i <= m_CellArea.EndRow; i++)
					{
						rows.GetRow(i, false, true, false).GetCell(m_CellArea.EndColumn, false, true).UpdateValue(RawCellValueType.Null, null, true);
					}
				}
				else
				{
					for (int i = CellRow; i <= m_CellArea.EndRow; i++)
					{
						Row r = rows.GetRow(i, false, true, false);
						for (int j = newArea.EndColumn + 1; j <= m_CellArea.EndColumn; j++)
						{
							r.GetCell(j, false, true).UpdateValue(RawCellValueType.Null, null, true);
						}
					}
				}
			}
			// A blocked spill leaves a one-cell area holding #SPILL! with state SPILLERR; the old
			// spill cells were already cleared above, because newArea had been collapsed to the
			// header.
			if (!spillBlank)
			{
				this.DynamicArrayFlag = DYNAMICARRAY_SPILLERR;
				this.SetCalculated(FormulaNodeError.SpillInstance, relInfo);
				m_CellArea = newArea;
			}
			else
			{
				this.DynamicArrayFlag = DYNAMICARRAY_SPILLED;
				// Under dynamic calculation the values are written at once: a single cell
				// directly, otherwise through CalculateArrayFormula with setAll.
				if (relInfo.Cache.DynamicFormulaCalc)
				{
					m_CellArea = newArea;

					relInfo.Owner = this;
					relInfo.BaseRow = CellRow;
					relInfo.BaseColumn = CellColumn;
					relInfo.RangeFormulaArea = newArea;
					IRangeDataWrapperFormulaNode wrapper = (IRangeDataWrapperFormulaNode)data;
					if (newArea.IsSingle)
					{
						CalcAndSet(relInfo.ProcessGetSingleValue(wrapper.GetValue(0, 0)), relInfo);
						return;
					}

					CalculateArrayFormula(relInfo, wrapper, true);
				}
				else if (relInfo.Cache.BuildChain && CalculationFlag == FormulaCalcFlag.InCircular
					&& (m_CellArea.EndRow != newArea.EndRow || m_CellArea.EndColumn != newArea.EndColumn))
				{
					// While a calculation chain is built and the header was left InCircular by
					// CalcSpilledRange with a changed size, the flag is cleared and, with
					// OnCellChange set, the leaf pool is told the new area changed.
					m_CellArea = newArea;

					//Clear calc flag, will go on.
					CalculationFlag = 0;
					if (relInfo.OnCellChange)
					{
						if (relInfo.Cells.FormulaPool.LeafPool != null)
						{
							relInfo.Cells.FormulaPool.LeafPool.OnCellChange(newArea, (LongArrayList)null);
						}
					}
				}
				else
					m_CellArea = newArea;
			}
		}

		/// <summary>
		/// Collapses the area to the header cell and removes, from the formula pool and cell
		/// storage, every formula cell inside the old area except the first one the enumerators
		/// yield; with no rows in the area or an empty pool, only the area is collapsed.
		/// </summary>
		internal void ShrinkSpillRange(Cells cells)
		{
			AbstractRowCollection rows = cells.RowsData;
			IPositionEnumerator pe = rows.GetPositionEnumeratorBetweenId(m_CellArea.StartRow, m_CellArea.EndRow, false);
			if (pe == null)
			{
				m_CellArea.EndRow = CellRow;
				m_CellArea.EndColumn = CellColumn;
				return;
			}
			FormulaPool fp = cells.FormulaPool;
			int pos;
			if (fp.Count < 1)
			{
				m_CellArea.EndRow = CellRow;
				m_CellArea.EndColumn = CellColumn;
				return;
			}
			IPositionEnumerator cellPos;
			AbstractRow d;
			CellData cd = new CellData();
			// matched stays true until the first formula cell is seen; that cell is kept and each
			// later formula cell is cleared.
			bool matched = true;
			while ((pos = pe.MoveNext()) >= 0)
			{
				d = rows.GetRowByPosition(pos, true);
				cellPos = d.GetPositionEnumeratorBetweenId(m_CellArea.StartColumn, m_CellArea.EndColumn, false);
				if (cellPos == null) continue;
				while ((pos = cellPos.MoveNext()) >= 0)
				{
					if (d.GetTypeByPosition(pos) != RawCellValueType.Formula)
						continue;
					if (matched)
					{
						matched = false;
						continue;
					}
					// The pool entry is removed by the cell's value index before the cell is
					// overwritten with an empty CellData, and each row is trimmed once its cells
					// are cleared.
					fp.RemoveAt(d.GetValueIndexByPosition(pos));
					d.UpdateValueByPosition(pos, cd);
				}
				d.TrimSequentially(-1, -1);
			}
			m_CellArea.EndRow = CellRow;
			m_CellArea.EndColumn = CellColumn;
		}
	}
}
