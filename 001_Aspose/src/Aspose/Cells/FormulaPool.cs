/*
 * Keeps the formula cells of one worksheet in a slot array, where each FormulaCell's Index matches
 * its slot. RemoveAt nulls a slot and normally puts it on FreeList for Add to reuse. CeilingIndex
 * is one past the highest occupied slot and Count is the number of occupied slots, so whenever
 * Count differs from CeilingIndex the table has holes that loops must skip. m_Flags records which
 * kinds of header formulas exist: array, shared, dynamic array and table. The Check and Prepare
 * methods use these flags to skip work or to reject edits that cut through array or table ranges.
 * LeafPool is created lazily and is told about removed formulas and reset volatile cells. Most
 * sweeps walk slots from CeilingIndex-1 down to 0.
 */
using System;

using Aspose.Cells.CellsSs;

using Aspose.Cells.Collections;

using Aspose.Cells.FormulaModel;

namespace Aspose.Cells
{
	internal class FormulaPool
	{
		/// <summary>
		/// Bit values stored in m_Flags. The properties and scans below use the same numbers
		/// written as literals: 1 array, 2 shared, 4 dynamic array, 8 table.
		/// </summary>
		private const int MASK_HASARRAYFORMULA = 1;

		private const int MASK_HASSHAREDFORMULA = 2;

		private const int MASK_HASDYNAMICFORMULA = 4;

		private const int MASK_HASTABLEFORMULA = 8;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal readonly Worksheet Sheet;

		/// <summary>
		/// Indices of slots below CeilingIndex that RemoveAt has emptied. Add takes from this list
		/// before appending at the end.
		/// </summary>
		internal Aspose.Cells.Collections.IntArrayList FreeList;

		internal Aspose.Cells.CellsSs.FormulaLeafPool LeafPool;

		/// <summary>
		/// Starts with 16 slots and grows in EnsureCapacity. A slot is either null or holds the
		/// formula whose Index equals that slot.
		/// </summary>
		internal Aspose.Cells.FormulaModel.FormulaCell[] Table;

		internal int Count = 0;

		/// <summary>
		/// One past the highest occupied slot. Scans stop here instead of at Table.Length.
		/// </summary>
		internal int CeilingIndex = 0;

		private int m_Flags = 0;

		internal FormulaPool(Worksheet sheet)
		{
			Sheet = sheet;
			Table = new Aspose.Cells.FormulaModel.FormulaCell[16];
			FreeList = new Aspose.Cells.Collections.IntArrayList();
		}

		/// <summary>
		/// Makes this pool an independent copy of source. Each non-null formula is copied with
		/// GetCopy into the same slot of a table with the same length, so Index values stay valid.
		/// FreeList entries are appended to this pool's existing list, and a fresh LeafPool is
		/// created and copied only when source has one.
		/// </summary>
		internal void Copy(FormulaPool source)
		{
			Count = source.Count;
			CeilingIndex = source.CeilingIndex;
			Table = new Aspose.Cells.FormulaModel.FormulaCell[source.Table.Length];
			// An empty source contributes no formulas and no free slots, but its table length,
			// LeafPool and flags are still taken.
			if (Count > 0)
			{
				for (int i = CeilingIndex - 1; i > -1; i--)
				{
					Aspose.Cells.FormulaModel.FormulaCell formulaCell = source.Table[i];
					if (formulaCell != null)
					{
						Table[i] = formulaCell.GetCopy();
					}
				}
				if (source.FreeList.Count > 0)
				{
					FreeList.Add(source.FreeList.DataBuffer, 0, source.FreeList.Count);
				}
			}
			if (source.LeafPool != null)
			{
				InitLeafPool();
				LeafPool.Copy(source.LeafPool);
			}
			m_Flags = source.m_Flags;
		}

		internal Aspose.Cells.FormulaModel.FormulaCell this[int index]
		{
			get
			{
				return Table[index];
			}
		}

		internal void SyncFlags()
		{
			if (Count < 1)
			{
				return;
			}
			int num = 0;
			// Nulls can only occur below the ceiling when Count and CeilingIndex differ, so the
			// null check is done only in that case.
			bool flag = Count != CeilingIndex;
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				// Rebuilds the bits from scratch. For example, one dynamic array header plus one
				// table header gives 1|4|8 = 13. With no formulas at all, the method returns early
				// and the old value of m_Flags is kept.
				if (!(flag && formulaCell == null))
				{
					if (formulaCell.IsArrayFormulaHeader)
					{
						// Every array header sets bit 1, and a nonzero DynamicArrayFlag adds bit
						// 4. This means bit 4 never appears without bit 1.
						num |= 1;
						Aspose.Cells.FormulaModel.FormulaCellExp formulaCellExp = (Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell;
						if (formulaCellExp.DynamicArrayFlag != 0)
						{
							num |= 4;
						}
					}
					else if (formulaCell.IsSharedFormulaHeader)
					{
						num |= 2;
					}
					else if (formulaCell.IsTableFormulaHeader)
					{
						num |= 8;
					}
				}
			}
			m_Flags = num;
		}

		internal bool HasArrayFormula
		{
			get
			{
				return (m_Flags & 1) != 0;
			}
			set
			{
				if (value)
				{
					m_Flags |= 1;
					return;
				}
				// -2 is ~1, so only the array bit is cleared. Bit 4 can remain set, and
				// HasDynamicFormula would then still read true.
				m_Flags &= -2;
			}
		}

		internal bool HasDynamicFormula
		{
			get
			{
				return (m_Flags & 4) != 0;
			}
			set
			{
				if (value)
				{
					// Setting dynamic also sets the array bit (5 = 4|1), matching SyncFlags.
					// Clearing uses -5 (~4), which leaves the array bit in place.
					m_Flags |= 5;
					return;
				}
				m_Flags &= -5;
			}
		}

		internal bool HasSharedFormula
		{
			get
			{
				return (m_Flags & 2) != 0;
			}
			set
			{
				if (value)
				{
					m_Flags |= 2;
					return;
				}
				// -3 is ~2; only the shared bit is cleared.
				m_Flags &= -3;
			}
		}

		internal bool HasTableFormula
		{
			get
			{
				return (m_Flags & 8) != 0;
			}
			set
			{
				if (value)
				{
					m_Flags |= 8;
					return;
				}
				// -9 is ~8; only the table bit is cleared.
				m_Flags &= -9;
			}
		}

		/// <summary>
		/// Creates the pool only once. Later calls keep the existing instance and its state.
		/// </summary>
		internal void InitLeafPool()
		{
			if (LeafPool == null)
			{
				LeafPool = new Aspose.Cells.CellsSs.FormulaLeafPool(this);
			}
		}

		internal void SetCalculationFlag(byte flag)
		{
			// When there are no holes, every slot below the ceiling is known to be occupied, so
			// the null checks are skipped.
			if (Count == CeilingIndex)
			{
				for (int i = CeilingIndex - 1; i > -1; i--)
				{
					Table[i].CalculationFlag = flag;
				}
				return;
			}
			for (int j = CeilingIndex - 1; j > -1; j--)
			{
				if (Table[j] != null)
				{
					Table[j].CalculationFlag = flag;
				}
			}
		}

		/// <summary>
		/// Returns true if any formula already has CalculationFlag 0 or is volatile. Each volatile
		/// formula with a nonzero flag is reset to 0, and its cell is collected so LeafPool can be
		/// told the cell changed. Formulas that were already at 0 count toward the result but are
		/// not collected.
		/// </summary>
		internal bool ResetFlagForVolatile()
		{
			bool result = false;
			// Each reset volatile cell is added as a one-cell area. The loop below also handles
			// areas that are not single cells, sending those to the range overload of
			// OnCellChange.
			Aspose.Cells.CellsSs.AreaCollectionMergeAndConcat areaCollectionMergeAndConcat = new Aspose.Cells.CellsSs.AreaCollectionMergeAndConcat(16);
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (formulaCell != null)
				{
					if (formulaCell.CalculationFlag == 0)
					{
						result = true;
					}
					else if (formulaCell.IsVolatile)
					{
						formulaCell.CalculationFlag = 0;
						areaCollectionMergeAndConcat.Add(formulaCell.CellRow, (int)formulaCell.CellColumn, formulaCell.CellRow, (int)formulaCell.CellColumn);
						result = true;
					}
				}
			}
			if (result)
			{
				// The result can be true with nothing collected, when a formula was already at 0.
				// In that case LeafPool is not notified.
				if (areaCollectionMergeAndConcat.Count > 0)
				{
					foreach (CellArea current in areaCollectionMergeAndConcat)
					{
						if (current.IsSingle)
						{
							LeafPool.OnCellChange(current.StartRow, current.StartColumn, null);
						}
						else
						{
							LeafPool.OnCellChange(current, null);
						}
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The pool is dropped before the flags are zeroed. Until InitLeafPool runs again, RemoveAt
		/// and ChangeCellFormula skip all LeafPool notifications.
		/// </summary>
		internal void ClearCalculationChain()
		{
			LeafPool = null;
			SetCalculationFlag(0);
		}

		/// <summary>
		/// Replaces the formula in an occupied slot. Count, CeilingIndex and FreeList stay the same
		/// because the slot remains filled, and the new formula takes over the slot's Index.
		/// </summary>
		internal void ChangeCellFormula(int index, Aspose.Cells.FormulaModel.FormulaCell fcNew)
		{
			Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[index];
			// Passing back the same instance is a no-op: no settings change and LeafPool is not
			// notified.
			if (formulaCell == fcNew)
			{
				return;
			}
			Sheet.InnerWorkbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies = true;
			if (LeafPool != null)
			{
				// LeafPool hears about the old formula before the slot is overwritten, while
				// Table[index] still refers to it.
				LeafPool.OnFormulaRemove(Table[index]);
			}
			fcNew.Index = index;
			Table[index] = fcNew;
		}

		/// <summary>
		/// Returns the pool to its constructor state, dropping LeafPool. m_Flags is not touched.
		/// The workbook is then told that formulas changed and that volatile dependencies must be
		/// cleared.
		/// </summary>
		internal void Clear()
		{
			Table = new Aspose.Cells.FormulaModel.FormulaCell[16];
			FreeList = new Aspose.Cells.Collections.IntArrayList();
			LeafPool = null;
			Count = 0;
			CeilingIndex = 0;
			Sheet.InnerWorkbook.OnFormulaChanged();
			Sheet.InnerWorkbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies = true;
		}

		/// <summary>
		/// Stores f in a slot, sets f.Index, and returns that slot. Example: in an empty pool, the
		/// first Add uses slot 0 and leaves Count 1 and CeilingIndex 1. With FreeList holding 3,
		/// Count 5 and CeilingIndex 6, Add reuses slot 3, Count becomes 6 and CeilingIndex stays 6.
		/// </summary>
		internal int Add(Aspose.Cells.FormulaModel.FormulaCell f)
		{
			if (FreeList.Count == 0)
			{
				// With no free slots, appending at Count relies on slots 0..Count-1 all being
				// occupied, that is, Count equals CeilingIndex.
				EnsureCapacity(1);
				f.Index = Count;
				Table[Count] = f;
				Count++;
				CeilingIndex = Count;
			}
			else
			{
				int num = FreeList.Pop();
				Table[num] = f;
				f.Index = num;
				Count++;
				// The ceiling is raised only if the reused slot is at or above it.
				if (num >= CeilingIndex)
				{
					CeilingIndex = num + 1;
				}
			}
			return f.Index;
		}

		/// <summary>
		/// Empties a slot and keeps CeilingIndex tight. Example: slots 0–4, with 2 and 3 already
		/// null and CeilingIndex 5. RemoveAt(4) lowers the ceiling to 4, then walks down past nulls
		/// at 3 and 2 to the occupied slot 1, ending at CeilingIndex 2 and calling
		/// RemoveWithLimit(1, true) on FreeList.
		/// </summary>
		internal void RemoveAt(int index)
		{
			// LeafPool is notified while Table[index] still holds the formula being removed.
			if (LeafPool != null)
			{
				LeafPool.OnFormulaRemove(Table[index]);
			}
			Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[index];
			if (formulaCell.IsVolatileDependency)
			{
				Sheet.InnerWorkbook.m_settings.InnerFormulaSettings.ClearVolatileDependencies = true;
			}
			Table[index] = null;
			Count--;
			// Only removing the top slot moves the ceiling. Any other slot becomes a hole that is
			// recorded in FreeList.
			if (CeilingIndex == index + 1)
			{
				CeilingIndex--;
				index--;
				// If the slot just below is occupied, only the ceiling drops by one and FreeList
				// is left as it is.
				if (index > -1 && Table[index] == null)
				{
					while (true)
					{
						CeilingIndex--;
						index--;
						if (index < 0)
						{
							// Every slot below is empty, so the pool holds nothing and any
							// recorded free slots are discarded. CeilingIndex ends at 0.
							FreeList.Clear();
							break;
						}
						if (Table[index] != null)
						{
							FreeList.RemoveWithLimit(index, true);
							break;
						}
					}
				}
			}
			else
			{
				FreeList.Add(index);
			}
		}

		/// <summary>
		/// Grows Table so that Count + length entries fit. Example: 16 slots, Count 16 and length 1
		/// need 17, so the table doubles to 32. If doubling is still too small, the exact
		/// requirement is used instead.
		/// </summary>
		internal void EnsureCapacity(int length)
		{
			int num = Count + length;
			if (num <= Table.Length)
			{
				return;
			}
			int num2 = Table.Length << 1;
			if (num2 < num)
			{
				num2 = num;
			}
			Aspose.Cells.FormulaModel.FormulaCell[] array = new Aspose.Cells.FormulaModel.FormulaCell[num2];
			// The whole old array is copied, so every occupied slot keeps its index.
			Array.Copy(Table, 0, array, 0, Table.Length);
			Table = array;
		}

		/// <summary>
		/// Runs handler over each parsed formula, and then over the header expression of array and
		/// shared headers. Whenever Process returns true, handler.Result replaces the formula in
		/// that cell. When base info is in use and the result is null, a plain formula is turned
		/// into its stored value and removed from the pool, and a header's range formulas are
		/// cleared. The loop stops as soon as the handler sets Terminate.
		/// </summary>
		internal void ProcessFormulas(Aspose.Cells.FormulaModel.AbstractFormulaHandler handler)
		{
			if (Count < 1)
			{
				return;
			}
			// Computed once before the loop, so whether to check for null slots is decided from
			// the state at entry.
			bool flag = Count != CeilingIndex;
			AbstractInterruptMonitor innerInterruptMonitor = Sheet.InnerWorkbook.m_InterruptMonitor;
			Aspose.Cells.FormulaModel.FormulaBaseRelInfo processRelInfo = handler.ProcessRelInfo;
			bool needBaseInfo = handler.NeedBaseInfo;
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if ((!flag || formulaCell != null) && !formulaCell.IsUnparsed)
				{
					// The workbook's interrupt monitor is polled before each formula. If it
					// reports an interrupt, processing ends and the remaining slots are left
					// untouched.
					if (innerInterruptMonitor.CheckInterrupt(100))
					{
						return;
					}
					// Handlers that need base info are told the cell position and owner before
					// each Process call, so relative references resolve against this formula's
					// cell.
					if (needBaseInfo)
					{
						processRelInfo.BaseRow = formulaCell.CellRow;
						processRelInfo.BaseColumn = formulaCell.CellColumn;
						processRelInfo.Owner = formulaCell;
					}
					if (handler.Process(formulaCell.BinaryFormula, 0, -1))
					{
						formulaCell.BinaryFormula = handler.Result;
						// A null result with base info means the formula should become a constant.
						// The cell takes the formula's raw type and cached value, and a string
						// value is added to the workbook's StringTable so the cell stores a value
						// from AddString instead of the string itself.
						if (needBaseInfo && formulaCell.BinaryFormula == null)
						{
							Aspose.Cells.Cell cell = processRelInfo.Sheet.Cells.CheckCell(formulaCell.CellRow, formulaCell.CellColumn);
							if (cell != null)
							{
								cell.CellData.RawType = formulaCell.RawType;
								if (formulaCell.RawType == Aspose.Cells.CellsSs.RawCellValueType.String)
								{
									cell.CellData.Value = processRelInfo.GetWorksheets().StringTable.AddString((string)formulaCell.Value);
								}
								else
								{
									cell.CellData.Value = formulaCell.Value;
								}
								// The row data is written back before the slot is removed. Because
								// removal affects only slot i and possibly the ceiling, the
								// downward scan can continue at i-1.
								cell.RowObj.RowData.UpdateValueByPosition(cell.CellPosition, cell.CellData);
								this.RemoveAt(i);
							}
						}
					}
					if (handler.Terminate)
					{
						return;
					}
					if (formulaCell.IsArrayFormulaHeader)
					{
						Aspose.Cells.FormulaModel.FormulaCellExp formulaCellExp = (Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell;
						if (handler.Process(formulaCellExp.ExpFormula, 0, -1))
						{
							formulaCellExp.ExpFormula = handler.Result;
							if (needBaseInfo && formulaCellExp.ExpFormula == null)
							{
								formulaCellExp.ClearRangeFormulas(processRelInfo.Sheet.Cells, true);
							}
						}
						if (handler.Terminate)
						{
							return;
						}
					}
					else if (formulaCell.IsSharedFormulaHeader)
					{
						// RelativeValueForReference is switched on only while the shared header's
						// expression is processed, and switched off again before any early return.
						if (needBaseInfo)
						{
							processRelInfo.RelativeValueForReference = true;
						}
						Aspose.Cells.FormulaModel.FormulaCellExp formulaCellExp2 = (Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell;
						if (handler.Process(formulaCellExp2.ExpFormula, 0, -1))
						{
							formulaCellExp2.ExpFormula = handler.Result;
							if (needBaseInfo && formulaCellExp2.ExpFormula == null)
							{
								formulaCellExp2.ClearRangeFormulas(processRelInfo.Sheet.Cells, true);
							}
						}
						if (needBaseInfo)
						{
							processRelInfo.RelativeValueForReference = false;
						}
						if (handler.Terminate)
						{
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rejects or adjusts edits to modifiedRange that overlap array or table headers. The
		/// method returns at once unless bit 1 or bit 8 is set (mask 9 = 1|8). Ranges of static
		/// array headers, and of table headers, whose intersect type with modifiedRange is
		/// BeSurrounded or PartlyIntersected go through InvalidUpdateArray or InvalidUpdateTable.
		/// </summary>
		internal void CheckUpdate(CellArea modifiedRange)
		{
			if (Count < 1 || (m_Flags & 9) == 0)
			{
				return;
			}
			bool flag = Count != CeilingIndex;
			Aspose.Cells.Collections.IntArrayList intArrayList = new Aspose.Cells.Collections.IntArrayList(4);
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (!flag || formulaCell != null)
				{
					if (formulaCell.IsArrayFormulaHeader)
					{
						AreaIntersectType intersectType = modifiedRange.GetIntersectType(((Aspose.Cells.FormulaModel.FormulaCellRangeHeader)formulaCell).FormulaRange);
						if (intersectType == AreaIntersectType.BeSurrounded || intersectType == AreaIntersectType.PartlyIntersected)
						{
							// Dynamic array headers are not rejected. Their slots are collected
							// and their spill ranges are shrunk after the scan, so the table is
							// not changed while it is being walked.
							if (((Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell).DynamicArrayFlag != 0)
							{
								intArrayList.Add((int)i);
							}
							else
							{
								Aspose.Cells.FormulaModel.FormulaCell.InvalidUpdateArray();
							}
						}
					}
					else if (formulaCell.IsTableFormulaHeader)
					{
						AreaIntersectType intersectType2 = modifiedRange.GetIntersectType(((Aspose.Cells.FormulaModel.FormulaCellRangeHeader)formulaCell).FormulaRange);
						if (intersectType2 == AreaIntersectType.BeSurrounded || intersectType2 == AreaIntersectType.PartlyIntersected)
						{
							Aspose.Cells.FormulaModel.FormulaCell.InvalidUpdateTable();
						}
					}
				}
			}
			// Shrinking runs over the collected slots in reverse order of collection, which means
			// ascending slot order, since the scan walked downward.
			if (intArrayList.Count > 0)
			{
				for (int j = intArrayList.Count - 1; j > -1; j--)
				{
					((Aspose.Cells.FormulaModel.FormulaCellExp)Table[intArrayList[j]]).ShrinkSpillRange(Sheet.Cells);
				}
			}
		}

		/// <summary>
		/// Works like CheckUpdate, but for a deletion. A header is affected when deleteRange's
		/// intersect type with its range is BeSurrounded or PartlyIntersected, or, when shiftRange
		/// is not empty, when shiftRange's intersect type is one of those two.
		/// </summary>
		internal void CheckDelete(CellArea deleteRange, CellArea shiftRange)
		{
			if (Count < 1 || (m_Flags & 9) == 0)
			{
				return;
			}
			bool flag = Count != CeilingIndex;
			Aspose.Cells.Collections.IntArrayList intArrayList = new Aspose.Cells.Collections.IntArrayList(4);
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if ((!flag || formulaCell != null) && (formulaCell.IsArrayFormulaHeader || formulaCell.IsTableFormulaHeader))
				{
					Aspose.Cells.FormulaModel.FormulaCellRangeHeader formulaCellRangeHeader = (Aspose.Cells.FormulaModel.FormulaCellRangeHeader)formulaCell;
					CellArea formulaRange = formulaCellRangeHeader.FormulaRange;
					AreaIntersectType intersectType = deleteRange.GetIntersectType(formulaRange);
					// The first clause, !(x != BeSurrounded), is simply x == BeSurrounded.
					// intersectType is reassigned to the shiftRange result only when the
					// deleteRange tests fail and shiftRange is non-empty.
					if (!(intersectType != AreaIntersectType.BeSurrounded) || intersectType == AreaIntersectType.PartlyIntersected || (!shiftRange.IsEmpty && ((intersectType = shiftRange.GetIntersectType(formulaRange)) == AreaIntersectType.BeSurrounded || intersectType == AreaIntersectType.PartlyIntersected)))
					{
						if (formulaCell.IsArrayFormulaHeader)
						{
							if (((Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell).DynamicArrayFlag != 0)
							{
								intArrayList.Add((int)i);
							}
							else
							{
								Aspose.Cells.FormulaModel.FormulaCell.InvalidUpdateArray();
							}
						}
						else
						{
							Aspose.Cells.FormulaModel.FormulaCell.InvalidUpdateTable();
						}
					}
				}
			}
			if (intArrayList.Count > 0)
			{
				for (int j = intArrayList.Count - 1; j > -1; j--)
				{
					((Aspose.Cells.FormulaModel.FormulaCellExp)Table[intArrayList[j]]).ShrinkSpillRange(Sheet.Cells);
				}
			}
		}

		/// <summary>
		/// Prepares formulas before range is cleared; mask 11 = 1|2|8 skips the work when no array,
		/// shared or table headers exist. Dynamic array headers anchored inside range are shrunk
		/// after the scan. Static arrays and tables that overlap range are rejected. A shared
		/// header anchored inside range is turned into a plain FormulaCell carrying the header's
		/// expression, splitting the shared formula first when range only partly covers it.
		/// </summary>
		internal void PrepareFormulasForClear(CellArea range)
		{
			if (Count < 1 || (m_Flags & 11) == 0)
			{
				return;
			}
			bool flag = Count != CeilingIndex;
			Aspose.Cells.Cells cells = Sheet.Cells;
			// When row data is not cache-preferred, the stored cell data must be pointed at the
			// replacement formula object. This flag selects that extra step.
			bool flag2 = !cells.RowsData.CachePreferred;
			Aspose.Cells.CellsSs.CellData cellData = new Aspose.Cells.CellsSs.CellData();
			// The ceiling is copied before the ascending scan, because RemoveAt inside the loop
			// can lower CeilingIndex.
			int ceilingIndex = CeilingIndex;
			Aspose.Cells.Collections.IntArrayList intArrayList = new Aspose.Cells.Collections.IntArrayList(4);
			for (int i = 0; i < ceilingIndex; i++)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (flag && formulaCell == null)
				{
					continue;
				}
				if (formulaCell.IsArrayFormulaHeader)
				{
					Aspose.Cells.FormulaModel.FormulaCellExp formulaCellExp = (Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell;
					// A dynamic array anchored inside the cleared range is collected for shrinking
					// and skips the static intersect check entirely.
					if (formulaCellExp.DynamicArrayFlag != 0 && range.Contains(formulaCell.CellRow, (int)formulaCell.CellColumn))
					{
						intArrayList.Add(i);
						continue;
					}
					AreaIntersectType intersectType = range.GetIntersectType(((Aspose.Cells.FormulaModel.FormulaCellRangeHeader)formulaCell).FormulaRange);
					if (intersectType == AreaIntersectType.BeSurrounded || intersectType == AreaIntersectType.PartlyIntersected)
					{
						Aspose.Cells.FormulaModel.FormulaCell.InvalidUpdateArray();
						continue;
					}
					continue;
				}
				else
				{
					if (formulaCell.IsSharedFormulaHeader)
					{
						// Shared headers whose anchor cell lies outside range are left alone, even
						// if range overlaps part of their shared area.
						if (!range.Contains(formulaCell.CellRow, (int)formulaCell.CellColumn))
						{
							continue;
						}
						switch (range.GetIntersectType(((Aspose.Cells.FormulaModel.FormulaCellRangeHeader)formulaCell).FormulaRange))
						{
						// The cleared range equals or surrounds the whole shared area. The header
						// is replaced in the same slot by a plain formula with the same position
						// and common data, and the header's expression becomes its BinaryFormula.
						case AreaIntersectType.Equal:
						case AreaIntersectType.Surround:
						{
							Aspose.Cells.FormulaModel.FormulaCell formulaCell2 = new Aspose.Cells.FormulaModel.FormulaCell(formulaCell.CellRow, (int)formulaCell.CellColumn);
							formulaCell2.CopyCommon(formulaCell);
							formulaCell2.BinaryFormula = ((Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell).ExpFormula;
							formulaCell2.Index = i;
							this.Table[i] = formulaCell2;
							if (flag2)
							{
								cellData.Column = formulaCell.CellColumn;
								Aspose.Cells.CellsSs.CellData cellData2 = cells.Rows.CellsAccessor.ToCellData(formulaCell.CellRow, cellData, 4);
								// The stored cell data is switched to the new object only when it
								// still refers to the old header. Otherwise the slot is removed
								// from the pool.
								if (cellData2 != null && cellData2.Value == formulaCell)
								{
									cellData2.Value = formulaCell2;
								}
								else
								{
									this.RemoveAt(i);
								}
							}
							break;
						}
						case AreaIntersectType.PartlyIntersected:
						case AreaIntersectType.BeSurrounded:
						{
							// A partial overlap is first handled by
							// FormulaTokenSplitSharedFormula.Split. Slot i is then re-read,
							// because the split can replace the formula stored there.
							Aspose.Cells.FormulaModel.FormulaTokenVisitor formulaTokenVisitor = Sheet.Workbook.CreateFormulaTokenVisitor();
							Aspose.Cells.FormulaModel.FormulaTokenSplitSharedFormula.Split(cells, (Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell, formulaTokenVisitor, range);
							formulaCell = Table[i];
							Aspose.Cells.CellsSs.CellData cellData3 = null;
							// When slot i is no longer a range header, its first token is
							// examined. Processing goes on only if the token kind is 1 and the
							// header address it reads differs from this cell.
							if (!formulaCell.IsRangeFormulaHeader)
							{
								formulaTokenVisitor.ResetFormula(formulaCell.BinaryFormula, 0, -1);
								if (formulaTokenVisitor.Current != 1)
								{
									continue;
								}
								Aspose.Cells.FormulaModel.RangeReference rangeReference = formulaTokenVisitor.ReadHeaderAddress();
								if (rangeReference.StartRow == formulaCell.CellRow && rangeReference.StartColumn == formulaCell.CellColumn)
								{
									continue;
								}
								// The stored cell data at the same row and column is then looked
								// up. Only when it holds a formula that is a range header inside
								// range is that formula converted below.
								cellData.Column = formulaCell.CellColumn;
								cellData3 = cells.Rows.CellsAccessor.ToCellData(formulaCell.CellRow, cellData, 4);
								if (cellData3 == null || cellData3.RawType != Aspose.Cells.CellsSs.RawCellValueType.Formula)
								{
									continue;
								}
								formulaCell = (Aspose.Cells.FormulaModel.FormulaCell)cellData3.Value;
								if (!formulaCell.IsRangeFormulaHeader || !range.Contains(formulaCell.CellRow, (int)formulaCell.CellColumn))
								{
									continue;
								}
							}
							// The converted formula keeps the Index of the formula it replaces,
							// which may not be i when it was reached through cell data.
							Aspose.Cells.FormulaModel.FormulaCell formulaCell3 = new Aspose.Cells.FormulaModel.FormulaCell(formulaCell.CellRow, (int)formulaCell.CellColumn);
							formulaCell3.CopyCommon(formulaCell);
							formulaCell3.BinaryFormula = ((Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell).ExpFormula;
							formulaCell3.Index = formulaCell.Index;
							this.Table[formulaCell.Index] = formulaCell3;
							if (flag2)
							{
								if (cellData3 == null)
								{
									cellData.Column = formulaCell.CellColumn;
									cellData3 = cells.Rows.CellsAccessor.ToCellData(formulaCell.CellRow, cellData, 4);
									// If the stored cell no longer refers to this formula, the
									// slot is removed instead of being redirected.
									if (cellData3 == null || cellData3.Value != formulaCell)
									{
										this.RemoveAt(formulaCell.Index);
										continue;
									}
								}
								cellData3.Value = formulaCell3;
							}
							break;
						}
						default:
							continue;
						}
					}
					else
					{
						if (!formulaCell.IsTableFormulaHeader)
						{
							continue;
						}
						// Table headers whose range overlaps the cleared range are rejected
						// through InvalidUpdateTable. All other formulas are skipped.
						AreaIntersectType intersectType2 = range.GetIntersectType(((Aspose.Cells.FormulaModel.FormulaCellRangeHeader)formulaCell).FormulaRange);
						if (intersectType2 == AreaIntersectType.BeSurrounded || intersectType2 == AreaIntersectType.PartlyIntersected)
						{
							Aspose.Cells.FormulaModel.FormulaCell.InvalidUpdateTable();
							continue;
						}
						continue;
					}
				}
			}
			if (intArrayList.Count > 0)
			{
				for (int j = intArrayList.Count - 1; j > -1; j--)
				{
					((Aspose.Cells.FormulaModel.FormulaCellExp)Table[intArrayList[j]]).ShrinkSpillRange(Sheet.Cells);
				}
			}
		}

		/// <summary>
		/// Forwards a row insertion to every formula. Nothing is removed, so Count and CeilingIndex
		/// stay the same.
		/// </summary>
		internal void OnInsertRows(int rowIndex, int count, int startCol, int endCol)
		{
			if (Count < 1)
			{
				return;
			}
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (formulaCell != null)
				{
					formulaCell.OnInsertRows(rowIndex, count, startCol, endCol);
				}
			}
		}

		/// <summary>
		/// Forwards a column insertion to every formula in the same way as OnInsertRows.
		/// </summary>
		internal void OnInsertColumns(int colIndex, int count, int startRow, int endRow)
		{
			if (Count < 1)
			{
				return;
			}
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (formulaCell != null)
				{
					formulaCell.OnInsertColumns(colIndex, count, startRow, endRow);
				}
			}
		}

		/// <summary>
		/// Each formula adjusts itself for the deletion and returns true when it should be dropped.
		/// The downward scan means RemoveAt(i) never touches slots still waiting to be visited.
		/// </summary>
		internal void OnDelete(CellArea deleteRange, bool shiftUp)
		{
			if (Count < 1)
			{
				return;
			}
			for (int i = CeilingIndex - 1; i > -1; i--)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (formulaCell != null && formulaCell.OnDelete(deleteRange, shiftUp))
				{
					this.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Appends a key for each dynamic array header, in ascending slot order, and zeroes that
		/// header's CalculationFlag. Each key is built by ToKey from the sheet index and the slot.
		/// </summary>
		internal void GatherForDynamicRefresh(Aspose.Cells.Collections.LongArrayList buffer)
		{
			for (int i = 0; i < CeilingIndex; i++)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (formulaCell != null)
				{
					if (formulaCell.IsArrayFormulaHeader)
					{
						if (((Aspose.Cells.FormulaModel.FormulaCellExp)formulaCell).DynamicArrayFlag != 0)
						{
							formulaCell.CalculationFlag = 0;
							buffer.Add(Aspose.Cells.FormulaModel.FormulaCell.ToKey(Sheet.Index, i));
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the formulas marked InCircular, sorted by cell address, or null when there are
		/// none. Each formula is placed with a binary search on a parallel long array of addresses.
		/// For example, existing addresses [10, 30] and a new address 20 give an insertion point of
		/// 1.
		/// </summary>
		internal Aspose.Cells.FormulaModel.FormulaCell[] GatherCircular()
		{
			Aspose.Cells.FormulaModel.FormulaCell[] array = null;
			long[] array2 = null;
			int num = 0;
			for (int i = 0; i < CeilingIndex; i++)
			{
				Aspose.Cells.FormulaModel.FormulaCell formulaCell = Table[i];
				if (formulaCell == null)
				{
					continue;
				}
				if (!formulaCell.InCircular)
				{
					continue;
				}
				// Sorting uses the address packed by Cell.ToAddress from the row and column.
				long num2 = Aspose.Cells.Cell.ToAddress(formulaCell.CellRow, (int)formulaCell.CellColumn);
				if (num < 1)
				{
					// Capacity never exceeds the number of slots that could still match. Example:
					// the first circular formula at i=5 with CeilingIndex 7 gives a length of
					// min(8, 2) = 2.
					array = new Aspose.Cells.FormulaModel.FormulaCell[System.Math.Min(8, CeilingIndex - i)];
					array2 = new long[array.Length];
					array[0] = formulaCell;
					array2[0] = num2;
					num = 1;
				}
				else
				{
					// On a miss, BinarySearch returns the bitwise complement of the insertion
					// point, and -r-1 recovers that point.
					int num3 = -System.Array.BinarySearch<long>(array2, 0, num, num2) - 1;
					if (num == array.Length)
					{
						// When the arrays are full, they grow to double size, capped at num plus
						// the slots left to scan. Both halves around the insertion point are
						// copied so that a gap opens at num3.
						Aspose.Cells.FormulaModel.FormulaCell[] array3 = new Aspose.Cells.FormulaModel.FormulaCell[System.Math.Min(num << 1, num + CeilingIndex - i)];
						long[] array4 = new long[array3.Length];
						if (num3 > 0)
						{
							System.Array.Copy(array, 0, array3, 0, num3);
							System.Array.Copy(array2, 0, array4, 0, num3);
						}
						if (num3 < num)
						{
							System.Array.Copy(array, num3, array3, num3 + 1, num - num3);
							System.Array.Copy(array2, num3, array4, num3 + 1, num - num3);
						}
						array = array3;
						array2 = array4;
					}
					else if (num3 < num)
					{
						// If there is room, the tail shifts right by one in place to open the
						// insertion point.
						System.Array.Copy(array, num3, array, num3 + 1, num - num3);
						System.Array.Copy(array2, num3, array2, num3 + 1, num - num3);
					}
					array[num3] = formulaCell;
					array2[num3] = num2;
					num++;
				}
			}
			if (num < 1)
			{
				return null;
			}
			// When the array is exactly full, it is returned directly. Otherwise a copy trimmed to
			// num entries is returned.
			if (num == array.Length)
			{
				return array;
			}
			Aspose.Cells.FormulaModel.FormulaCell[] array5 = new Aspose.Cells.FormulaModel.FormulaCell[num];
			System.Array.Copy(array, 0, array5, 0, num);
			return array5;
		}
	}
}
