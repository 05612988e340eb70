/*
 * Calculates a cell's table result by feeding the row-item value in as a variable and then
 * evaluating the head item into that cell. For each active input, the class owns a dependent map
 * and a visitor that gathers the cells depending on that input cell. BuildItem compiles each item
 * formula and walks its node tree with Preprocess, which caches only the subtrees that do not
 * depend on the input. PopStack adds cells leaving the calc stack to the maps as EMPTY.
 * NeedCalculateForVariable reads the maps, with a serial-number check, to decide whether a cell
 * must be recalculated. InitBackData moves pending variable cells out of the shared cache into
 * local arrays.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
    
namespace Aspose.Cells.FormulaModel
{
	internal class CachedTableFormulaResultCalcCombined : CachedTableFormulaResultNoTree
	{
		private readonly CellVisitorGatherDependentTree mDependentVisitorRow;

		private readonly CellVisitorGatherDependentTree mDependentVisitorCol;

		internal CachedTableFormulaResultCalcCombined(FormulaCellTable headFormulaCell, FormulaCalcRelInfo relInfo) : base(headFormulaCell, relInfo)
		{
            // A map and its visitor are null when their input is inactive. Every later use is
            // guarded by mRowInput or mColInput.
            if (mRowInput)
            {
                mDependentMapRow = new Hashtable();
                mDependentVisitorRow = new CellVisitorGatherDependentTree(relInfo.SheetIndex, headFormulaCell.RowOfRow, headFormulaCell.ColumnOfRow, mRelInfo, mDependentMapRow);
            }
            else
            {
                mDependentMapRow = null;
                mDependentVisitorRow = null;
            }
            if (mColInput)
            {
                mDependentMapCol = new Hashtable();
                mDependentVisitorCol = new CellVisitorGatherDependentTree(relInfo.SheetIndex, headFormulaCell.RowOfColumn, headFormulaCell.ColumnOfColumn, mRelInfo, mDependentMapCol);
            }
            else
            {
                mDependentMapCol = null;
                mDependentVisitorCol = null;
            }
        }

		internal override void InitBackData()
		{
			FormulaRelCache formulaRelCache = mRelInfo.Cache;
			// One backup slot is created per worksheet. The inner arrays stay null here.
			mBackupData = new FormulaCellBackupData[formulaRelCache.Worksheets.Count][];
			if (formulaRelCache.HasVariableCells)
			{
				Hashtable variableCells = formulaRelCache.TableFormulaCache.VariableCells;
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
				// The pending variable cells are copied into mVarKeys/mVarVals first, and only
				// then is the shared table cleared and its flag dropped. Clearing first would lose
				// the values.
				formulaRelCache.HasVariableCells = false;
				variableCells.Clear();
			}
		}

		internal override void PopStack()
		{
			FormulaRelCache cache = mRelInfo.Cache;
			// The key is read from the stack slot at index CellStackSize, which is the entry just
			// past the live part of the stack.
			long key = cache.CellStack[cache.CellStackSize];
			if (mRowInput)
			{
				// A key is added only when absent, so an existing BASECELL marker or dependents
				// array is never overwritten with EMPTY.
				if (!mDependentMapRow.ContainsKey(key))
				{
					mDependentMapRow.Add(key, CellVisitorGatherDependentTree.EMPTY);
				}
			}
			if (mColInput && !mDependentMapCol.ContainsKey(key))
			{
				mDependentMapCol.Add(key, CellVisitorGatherDependentTree.EMPTY);
			}
		}

		internal override bool NeedCalculateForVariable(int sheetIndex, FormulaCell fc, bool updateSN)
		{
			long key = FormulaCell.ToKey(sheetIndex, fc.Index);
			bool flag = false;
			if (mRowInput)
			{
				// When updateSN is false, the method returns at the first map that reports true.
				// When updateSN is true, the column map is also checked so its serial stamp gets
				// updated as well.
				flag = NeedCalculateDependent(key, mDependentMapRow, SN, updateSN);
				if (flag && !updateSN)
				{
					return true;
				}
			}
			if (mColInput && NeedCalculateDependent(key, mDependentMapCol, SN, updateSN))
			{
				flag = true;
			}
			return flag;
		}

		internal override void DoCalculate(FormulaCell fc)
		{
			if (mTwoInput)
			{
				// Items are indexed by the column offset from the head. For example, with the head
				// in column 3 and fc in column 5, item 2 is used. Its value is pushed as the row
				// input's variable before the head item is evaluated.
				IFormulaCalcNode cache = mHeadRowItems[fc.CellColumn - mHeadColIndex];
				cache.UpdateCache(mRelInfo, 1);
				mRelInfo.Cache.PushVariableCell(mInputKeyRow, mRelInfo.ProcessGetSingleValue(cache));
				mHeadTwoItem.UpdateCache(mRelInfo, 1);
				CheckStack(fc);
				fc.CalcAndSet(mRelInfo.ProcessGetSingleValue(mHeadTwoItem), mRelInfo);
			}
			else if (mRowInput)
			{
				// The base row follows fc, so relative references in the head column item resolve
				// against fc's row.
				mRelInfo.BaseRow = fc.CellRow;
				IFormulaCalcNode cache2 = mHeadRowItems[fc.CellColumn - mHeadColIndex];
				cache2.UpdateCache(mRelInfo, 1);
				mRelInfo.Cache.PushVariableCell(mInputKeyRow, mRelInfo.ProcessGetSingleValue(cache2));
				mHeadColItem.UpdateCache(mRelInfo, 1);
				CheckStack(fc);
				fc.CalcAndSet(mRelInfo.ProcessGetSingleValue(mHeadColItem), mRelInfo);
			}
			else
			{
				// With a column input, the base column follows fc, and the row item's own value
				// becomes the result without any variable push.
				mRelInfo.BaseColumn = fc.CellColumn;
				IFormulaCalcNode cache3 = mHeadRowItems[fc.CellColumn - mHeadColIndex];
				cache3.UpdateCache(mRelInfo, 1);
				CheckStack(fc);
				fc.CalcAndSet(mRelInfo.ProcessGetSingleValue(cache3), mRelInfo);
			}
		}

		internal override IFormulaCalcNode BuildItem(int rowIndex, CellData data)
		{
            RawCellValueType rawType = data.RawType;
            if (rawType != RawCellValueType.Formula)
            {
                return FormulaNodeValueUtil.ToFormulaNode(data.RawType, data.Value);
            }
            // The item formula is compiled under a new relInfo, built from the current one and
            // owned by the formula cell. The field is restored before returning, so the shared
            // relInfo keeps its owner.
            FormulaCalcRelInfo oldRelInfo = mRelInfo;
            mRelInfo = new FormulaCalcRelInfo(mRelInfo);
            FormulaCell formulaCell = (FormulaCell)data.Value;
            mRelInfo.SetOwner(formulaCell);
            IFormulaCalcNode result = formulaCell.GetFormulaNodeOfBin(mRelInfo, true);
            long[] array = null;
            long[] array2 = null;
            if (mRowInput)
            {
                mDependentVisitorRow.Reset();
                // The visitor resolves references through the per-item relInfo only for the length
                // of this walk, and is then pointed back at the shared one.
                mDependentVisitorRow.CurrentRelInfo = mRelInfo;
                if (Preprocess(result, mDependentVisitorRow))
                {
                    array = mDependentVisitorRow.GetTopDependents();
                }
                mDependentVisitorRow.CurrentRelInfo = oldRelInfo;
            }
            if (mColInput)
            {
                mDependentVisitorCol.Reset();
                mDependentVisitorCol.CurrentRelInfo = mRelInfo;
                if (Preprocess(result, mDependentVisitorCol))
                {
                    array2 = mDependentVisitorCol.GetTopDependents();
                }
                mDependentVisitorCol.CurrentRelInfo = oldRelInfo;
            }
            mRelInfo = oldRelInfo;
            return result;
		}

		internal static bool NeedCalculateDependent(long key, Hashtable map, int sn, bool updateSN)
		{
			// A missing or EMPTY entry means no recalculation, and BASECELL always means
			// recalculation. A long[] entry holds the last serial number in slot 0. For example,
			// if slot 0 is 3 and sn is 4, the method returns true and stamps 4 when updateSN is
			// set, so a second call with sn 4 returns false.
			object obj = map[key];
			if (obj == null)
			{
				return false;
			}
			if (obj == CellVisitorGatherDependentTree.EMPTY)
			{
				return false;
			}
			if (obj == CellVisitorGatherDependentTree.BASECELL)
			{
				return true;
			}
            long[] array = (long[])obj;
			if (array[0] == sn)
			{
				return false;
			}
			if (updateSN)
			{
				array[0] = sn;
			}
			return true;
		}

		private bool Preprocess(IFormulaCalcNode node, CellVisitorGatherDependent dependentVisitor)
		{
            // Returns true when the subtree depends on the input cell or contains a volatile
            // function. Only subtrees that return false reach the Cache call at the end.
            switch (node.NodeType)
            {
                case FormulaNodeType.Function:
                {
                    FormulaCalcNodeFunction formulaCalcNodeFunction = (FormulaCalcNodeFunction)node;
                    IFormulaCalcNode[] @params = formulaCalcNodeFunction.Params;
                    if (@params != null)
                    {
                        bool flag = false;
                        IFormulaCalcNode[] array = @params;
                        foreach (IFormulaCalcNode node2 in array)
                        {
                            if (Preprocess(node2, dependentVisitor))
                            {
                                flag = true;
                            }
                        }
                        // Every parameter is walked before the result is decided, so every
                        // independent child subtree gets cached even when a sibling is dependent.
                        if (flag)
                        {
                            return true;
                        }
                    }
                    switch (formulaCalcNodeFunction.Function.Index)
                    {
                        // RAND, NOW and RANDBETWEEN count as dependent even without a reference to
                        // the input, so these nodes are never cached.
                        case FunctionIndex.RAND:
                        case FunctionIndex.NOW:
                        case FunctionIndex.RANDBETWEEN:
                            return true;
                    }
                    break;
                }
                case FormulaNodeType.Operator:
                {
                    if (((FormulaCalcNodeOperator)node).Unary)
                    {
                        if (Preprocess(((FormulaCalcNodeOperatorUnary)node).Child, dependentVisitor))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        FormulaCalcNodeOperatorTwo formulaCalcNodeOperatorTwo = (FormulaCalcNodeOperatorTwo)node;
                        // The non-short-circuit | walks the right operand even when the left one
                        // already reports a dependency.
                        if (Preprocess(formulaCalcNodeOperatorTwo.Left, dependentVisitor) | Preprocess(formulaCalcNodeOperatorTwo.Right, dependentVisitor))
                        {
                            return true;
                        }
                    }
                    break;
                }
                case FormulaNodeType.Reference:
                {
                    RangeReference rangeReference = ((FormulaCalcNodeReference)node).RangeReference;
                    ExternalSheet externalSheet = rangeReference.ExternalSheet;
                    // A single-cell reference on the same sheet (no external sheet, or the
                    // relInfo's own) that hits the visitor's depend row and column is the input
                    // cell itself.
                    if (rangeReference.IsSingle && (externalSheet == null || (object)externalSheet == mRelInfo.ExternalSheet) && rangeReference.StartRow == dependentVisitor.DependRow && rangeReference.StartColumn == dependentVisitor.DependColumn)
                    {
                        return true;
                    }
                    if (dependentVisitor.GatherDependent(rangeReference))
                    {
                        return true;
                    }
                    break;
                }
            }
            node.Cache(false);
            return false;
        }
	}
}
