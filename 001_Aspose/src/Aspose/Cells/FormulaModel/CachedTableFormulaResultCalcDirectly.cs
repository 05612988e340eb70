/*
 * Calculates a cell's table result directly: the row-item value is pushed as a variable and the
 * head item is evaluated into the cell, with an optional debug trace around the step. The
 * dependent maps live in the shared TableFormulaCache.TableDependents, keyed by the input cell's
 * key, so results that use the same input cell share one map. OnVariableDependent records the
 * stack depth at which an input variable was reached. PopStack then marks cells that leave the
 * stack above that depth as BASECELL and all other cells as EMPTY. InitBackData sets the markers
 * and seeds each input cell's current node as a variable cell. NeedCalculateForVariable combines
 * the maps with the per-cell backup serial number.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
    
namespace Aspose.Cells.FormulaModel
{
	internal class CachedTableFormulaResultCalcDirectly : CachedTableFormulaResultNoTree
	{
        internal bool mHasPrevMapRow;

        internal bool mHasPrevMapCol;

        internal Hashtable mPrevMapRow;

        internal Hashtable mPrevMapCol;

		/// <summary>
		/// Stack-depth marker for the row input; the next field does the same for the column input.
		/// PopStack compares the marker against the current CellStackSize.
		/// </summary>
		private int mTableVarStackRow;

		private int mTableVarStackCol;

		internal CachedTableFormulaResultCalcDirectly(FormulaCellTable headFormulaCell, FormulaCalcRelInfo relInfo) : base(headFormulaCell, relInfo)
		{
            // The shared dependents table is created on first use and reused by every later result
            // on the same cache.
            if (relInfo.Cache.TableFormulaCache.TableDependents == null)
            {
                relInfo.Cache.TableFormulaCache.TableDependents = new Hashtable();
            }
            if (mRowInput)
            {
                // An existing map for this input key is reused rather than replaced, so
                // dependencies recorded by an earlier result stay visible.
                object obj = relInfo.Cache.TableFormulaCache.TableDependents[mInputKeyRow];
                if (obj == null)
                {
                    mDependentMapRow = new Hashtable();
                    relInfo.Cache.TableFormulaCache.TableDependents.Add(mInputKeyRow, mDependentMapRow);
                }
                else
                {
                    mDependentMapRow = (Hashtable)obj;
                }
            }
            else
            {
                mDependentMapRow = null;
            }
            if (mColInput)
            {
                object objVal = relInfo.Cache.TableFormulaCache.TableDependents[mInputKeyCol];
                if (objVal == null)
                {
                    mDependentMapCol = new Hashtable();
                    relInfo.Cache.TableFormulaCache.TableDependents.Add(mInputKeyCol, mDependentMapCol);
                }
                else
                {
                    mDependentMapCol = (Hashtable)objVal;
                }
            }
            else
            {
                mDependentMapCol = null;
            }
        }

        internal override bool NeedVarDependent => true;

        internal override void OnVariableDependent(long inputKey)
        {
            // Only a key matching one of this result's inputs moves a marker. If the row and
            // column keys are equal, only the row marker is updated because of the else-if.
            if (inputKey == mInputKeyRow)
            {
                mTableVarStackRow = mRelInfo.Cache.CellStackSize;
            }
            else if (inputKey == mInputKeyCol)
            {
                mTableVarStackCol = mRelInfo.Cache.CellStackSize;
            }
        }

		internal override void PopStack()
		{
			FormulaRelCache cache = mRelInfo.Cache;
			long key = cache.CellStack[cache.CellStackSize];
			if (mRowInput)
			{
				// A marker above the current size means the popped cell lay on the path from the
				// input variable. Lowering the marker to the current size carries the mark up to
				// each caller. For example, with the variable reached at depth 3, a pop at size 2
				// records BASECELL and sets the marker to 2, and a later pop at size 1 does the
				// same again.
				if (mTableVarStackRow > cache.CellStackSize)
				{
					if (!mDependentMapRow.ContainsKey(key))
					{
						mDependentMapRow.Add(key, CellVisitorGatherDependentTree.BASECELL);
					}
					mTableVarStackRow = cache.CellStackSize;
				}
				else if (!mDependentMapRow.ContainsKey(key))
				{
					mDependentMapRow.Add(key, CellVisitorGatherDependentTree.EMPTY);
				}
			}
			if (mColInput)
			{
				if (mTableVarStackCol > cache.CellStackSize)
				{
					if (!mDependentMapCol.ContainsKey(key))
					{
						mDependentMapCol.Add(key, CellVisitorGatherDependentTree.BASECELL);
					}
					mTableVarStackCol = cache.CellStackSize;
				}
				else if (!mDependentMapCol.ContainsKey(key))
				{
					mDependentMapCol.Add(key, CellVisitorGatherDependentTree.EMPTY);
				}
			}
		}

		internal override void InitBackData()
		{
			FormulaRelCache cache = mRelInfo.Cache;
			// The markers are reset to the current depth on every call, so no depth recorded
			// earlier counts.
			mTableVarStackRow = cache.CellStackSize;
			mTableVarStackCol = mTableVarStackRow;
			// The backup array and the variable snapshot are set up only on the first call. Later
			// calls only reset the markers.
			if (mBackupData != null)
			{
				return;
			}
			TableFormulaDataCache tableFormulaCache = cache.TableFormulaCache;
			mBackupData = new FormulaCellBackupData[cache.Worksheets.Count][];
			bool rowInput = mRowInput;
			bool colInput = mColInput;
			if (cache.HasVariableCells)
			{
				Hashtable variableCells = tableFormulaCache.VariableCells;
                object[] keys = new object[variableCells.Count];
				mVarKeys = keys;
                object[] values = new object[mVarKeys.Length];
				mVarVals = values;
				int num = 0;
				foreach (object key in variableCells.Keys)
				{
					keys[num] = key;
					values[num] = variableCells[key];
					num++;
				}
				// Values already held for this result's own input keys are read before the clear
				// and put back afterwards. The matching input is then not reseeded from its cell.
				object obj = rowInput ? variableCells[mInputKeyRow] : null;
				object obj2 = colInput ? variableCells[mInputKeyCol] : null;
				variableCells.Clear();
				cache.HasVariableCells = false;
				if (obj != null)
				{
					rowInput = false;
					variableCells.Add(mInputKeyRow, obj);
					cache.HasVariableCells = true;
				}
				if (obj2 != null)
				{
					colInput = false;
					variableCells.Add(mInputKeyCol, obj2);
					cache.HasVariableCells = true;
				}
			}
			if (rowInput)
			{
				// The flag is set and the table created if needed before writing, so the entry is
				// reported to the cache.
				if (!cache.HasVariableCells)
				{
					cache.HasVariableCells = true;
					if (tableFormulaCache.VariableCells == null)
					{
						tableFormulaCache.VariableCells = new Hashtable();
					}
				}
				// A null node is stored under the key first and then replaced by the node read
				// from the input cell, so the entry already exists while GetCellNode runs.
				tableFormulaCache.VariableCells[mInputKeyRow] = FormulaCalcNodeNull.Instance;
				tableFormulaCache.VariableCells[mInputKeyRow] = FormulaNodeValueUtil.GetCellNode(cache.Worksheets[Cell.GetSheetFromKey(mInputKeyRow)].Cells, Cell.GetRowFromKey(mInputKeyRow), Cell.GetColumnFromKey(mInputKeyRow), false, mRelInfo);
			}
			if (colInput)
			{
				if (!cache.HasVariableCells)
				{
					cache.HasVariableCells = true;
					if (tableFormulaCache.VariableCells == null)
					{
						tableFormulaCache.VariableCells = new Hashtable();
					}
				}
				tableFormulaCache.VariableCells[mInputKeyCol] = FormulaCalcNodeNull.Instance;
				tableFormulaCache.VariableCells[mInputKeyCol] = FormulaNodeValueUtil.GetCellNode(cache.Worksheets[Cell.GetSheetFromKey(mInputKeyCol)].Cells, Cell.GetRowFromKey(mInputKeyCol), Cell.GetColumnFromKey(mInputKeyCol), false, mRelInfo);
			}
		}

        internal override bool NeedCalculateForVariable(int sheetIndex, FormulaCell fc, bool updateSN)
        {
            long key = FormulaCell.ToKey(sheetIndex, fc.Index);
            // A BASECELL entry in either map means the cell depends on an input: that input's
            // marker is set to the current depth and the checks continue. For example, a row entry
            // of EMPTY returns false when there is no column input. A row entry of EMPTY with a
            // column entry of BASECELL sets the column marker and goes on.
            if (mRowInput)
            {
                object obj = mDependentMapRow[key];
                if (obj != null)
                {
                    if (obj == CellVisitorGatherDependentTree.BASECELL)
                    {
                        mTableVarStackRow = mRelInfo.Cache.CellStackSize;
                        if (mColInput)
                        {
                            obj = mDependentMapCol[key];
                            if (obj != null && obj == CellVisitorGatherDependentTree.BASECELL)
                            {
                                mTableVarStackCol = mTableVarStackRow;
                            }
                        }
                    }
                    else if (mColInput)
                    {
                        obj = mDependentMapCol[key];
                        if (obj != null)
                        {
                            if (obj == CellVisitorGatherDependentTree.BASECELL)
                            {
                                mTableVarStackCol = mRelInfo.Cache.CellStackSize;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (mColInput)
                {
                    obj = mDependentMapCol[key];
                    if (obj != null && obj == CellVisitorGatherDependentTree.BASECELL)
                    {
                        mTableVarStackCol = mRelInfo.Cache.CellStackSize;
                    }
                }
            }
            else if (mColInput)
            {
                object obj2 = mDependentMapCol[key];
                if (obj2 != null)
                {
                    if (obj2 == CellVisitorGatherDependentTree.BASECELL)
                    {
                        mTableVarStackCol = mRelInfo.Cache.CellStackSize;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Cells that are themselves inside a table formula are marked EMPTY in both maps and
            // are not recalculated through this path.
            if (fc.IsInTableFormula(mRelInfo.Cache.Is2003))
            {
                if (mRowInput)
                {
                    mDependentMapRow[key] = CellVisitorGatherDependentTree.EMPTY;
                }
                if (mColInput)
                {
                    mDependentMapCol[key] = CellVisitorGatherDependentTree.EMPTY;
                }
                return false;
            }
            // A cell with a backup is recalculated only when its stored SN is at least 0 and
            // differs from the current SN. Stamping it when updateSN is set stops a repeat
            // calculation within the same SN. A cell with no backup is always recalculated.
            if (mBackupData != null && mBackupData[sheetIndex] != null && mBackupData[sheetIndex][fc.Index] != null)
            {
                FormulaCellBackupData formulaCellBackupData = mBackupData[sheetIndex][fc.Index];
                if (formulaCellBackupData.SN > -1 && formulaCellBackupData.SN != SN)
                {
                    if (updateSN)
                    {
                        formulaCellBackupData.SN = SN;
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        internal override void DoCalculate(FormulaCell fc)
        {
            FormulaCalcRelInfo relInfo = mRelInfo;
            FormulaRelCache cache = relInfo.Cache;
            FormulaDebugOptions debugOptions = cache.CalcOptions.DebugOptions;
            bool flag = false;
            // The trace runs only when the debug options target this sheet, row and column.
            // InTrace is cleared and EndTrace is called after the calculation.
            if (debugOptions.ToTraceTable && debugOptions.TraceSheet == relInfo.SheetIndex && debugOptions.TraceRow == fc.CellRow && debugOptions.TraceColumn == fc.CellColumn)
            {
                flag = true;
                debugOptions.InTrace = true;
                relInfo.Debug("Tracing " + fc);
            }
            if (mTwoInput)
            {
                // The item is taken at fc's column offset from the head. In the two-input case,
                // its value is pushed as the row input's variable before mHeadTwoItem is
                // evaluated.
                IFormulaCalcNode cache2 = mHeadRowItems[fc.CellColumn - mHeadColIndex];
                cache2.UpdateCache(relInfo, 1);
                cache.PushVariableCell(mInputKeyRow, relInfo.ProcessGetSingleValue(cache2));
                mHeadTwoItem.UpdateCache(relInfo, 1);
                CheckStack(fc);
                fc.CalcAndSet(relInfo.ProcessGetSingleValue(mHeadTwoItem), relInfo);
            }
            else if (mRowInput)
            {
                // The base row follows fc, so the head column item resolves against fc's row.
                relInfo.BaseRow = fc.CellRow;
                IFormulaCalcNode cache3 = mHeadRowItems[fc.CellColumn - mHeadColIndex];
                cache3.UpdateCache(relInfo, 1);
                cache.PushVariableCell(mInputKeyRow, relInfo.ProcessGetSingleValue(cache3));
                mHeadColItem.UpdateCache(relInfo, 1);
                CheckStack(fc);
                fc.CalcAndSet(relInfo.ProcessGetSingleValue(mHeadColItem), relInfo);
            }
            else
            {
                // The base column follows fc, and the row item's value is the result.
                relInfo.BaseColumn = fc.CellColumn;
                IFormulaCalcNode cache4 = mHeadRowItems[fc.CellColumn - mHeadColIndex];
                cache4.UpdateCache(relInfo, 1);
                CheckStack(fc);
                fc.CalcAndSet(relInfo.ProcessGetSingleValue(cache4), relInfo);
            }
            if (flag)
            {
                debugOptions.InTrace = false;
                debugOptions.EndTrace();
            }
            // After a calculation, this cell's entry in each active previous map is set to False.
            // A missing or true entry is overwritten, and an entry that is already false is left
            // as it is.
            if (mHasPrevMapRow || mHasPrevMapCol)
            {
                long key = FormulaCell.ToKey(relInfo.SheetIndex, fc.Index);
                if (mHasPrevMapRow)
                {
                    object obj = mPrevMapRow[key];
                    if (obj == null || (bool)obj == true)
                    {
                        mPrevMapRow[key] = Constants.False;
                    }
                }
                if (mHasPrevMapCol)
                {
                    object obj2 = mPrevMapCol[key];
                    if (obj2 == null || (bool)obj2 == true)
                    {
                        mPrevMapCol[key] = Constants.False;
                    }
                }
            }
        }

        internal override IFormulaCalcNode BuildItem(int rowIndex, CellData data)
        {
            RawCellValueType rawType = data.RawType;
            if (rawType != RawCellValueType.Formula)
            {
                return FormulaNodeValueUtil.ToFormulaNode(data.RawType, data.Value);
            }
            FormulaCalcRelInfo oldRelInfo = mRelInfo;
            // The item formula is compiled under a new relInfo owned by the formula cell, with no
            // dependency walk, and the shared relInfo is restored before returning.
            FormulaCalcRelInfo formulaCalcRelInfo2 = (mRelInfo = new FormulaCalcRelInfo(mRelInfo));
            FormulaCell formulaCell = (FormulaCell)data.Value;
            formulaCalcRelInfo2.SetOwner(formulaCell);
            IFormulaCalcNode result = formulaCell.GetFormulaNodeOfBin(formulaCalcRelInfo2, true);
            mRelInfo = oldRelInfo;
            return result;
        }
    }
}
