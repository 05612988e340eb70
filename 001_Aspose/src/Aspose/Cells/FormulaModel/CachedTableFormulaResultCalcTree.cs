/*
 * Evaluates a spreadsheet data table, whose formula cells take their result from a head-row or
 * head-column formula that is recomputed for each substituted input value. The cell visitor walks
 * the table area row by row. The head row fills mHeadRowItems, and each row's head-column cell
 * sets mHeadColItem. Every other formula cell goes through DoCalculate, which pushes the current
 * input values as variable cells and evaluates the matching head item. BuildItem turns a head cell
 * into a CalculateItem, using Preprocess to find the formula nodes that depend on an input cell or
 * are volatile, and to collect the worksheet formulas that depend on that input. Before such an
 * item is evaluated, those formulas are backed up into mBackupMap, flagged and recalculated; after
 * a full walk, Calculate restores them and the variable-cell table it snapshotted.
 */
namespace Aspose.Cells.FormulaModel
{
    using Aspose.Cells.CellsSs;
    using Aspose.Cells.Internal.Porting;
    using System.Diagnostics;
    using System.IO;

    using System.Collections;

	/**
	 * 计算表格公式结果类
	 */
	class CachedTableFormulaResultCalcTree : CachedTableFormulaResult
	{
		/// <summary>
		/// Dependency maps filled by the row and column gatherers. Each key is a formula-cell key,
		/// and its value is EMPTY, BASECELL or a long[] holding the visit sign in slot 0 and the
		/// keys of further dependents after it; the debug writer also treats a key of "" as a count
		/// entry. A map is allocated only when its input is in use and is null otherwise.
		/// </summary>
		internal readonly Hashtable mDependentMapRow;
		internal readonly Hashtable mDependentMapCol;

		//保存数据表公式区域首行索引的数组
		internal readonly CalculateItem[] mHeadRowItems;

		//保存行数据表公式需要缓存的临时变量值
		internal readonly FormulaNodeValuesCache mInputCacheRow;

		//保存列数据表公式需要缓存的临时变量值
		internal readonly FormulaNodeValuesCache mInputCacheCol;

		//访问行输入单元格的所有依赖
		internal readonly CellVisitorGatherDependentTree mDependentVisitorRow;

		//访问列输入单元格的所有依赖
		internal readonly CellVisitorGatherDependentTree mDependentVisitorCol;

		//依赖公式的临时备份
		internal readonly Hashtable mBackupMap;

		//计算数据表列首的计算方法
		internal CalculateItem mHeadColItem;

		/// <summary>
		/// Placeholder item that yields the null node and stands for an absent head cell. Each
		/// instance gets its own object because the field is not static.
		/// </summary>
		internal readonly CalculateItem CALC_ITEM_NULL = new CalculateItemSimple(FormulaCalcNodeNull.Instance);

		/// <summary>
		/// 数据最后一次计算时的计算符号，用于确定依赖单元格是否曾经被计算过了
		/// </summary>
		private long mSign = 0xff;


		/// <summary>
		/// Only the structures for the inputs this table uses are created: the row parts stay null
		/// without a row input, and the column parts stay null without a column input. Code
		/// touching them must therefore check mRowInput, mColInput or mTwoInput first.
		/// </summary>
		internal CachedTableFormulaResultCalcTree(FormulaCellTable headFormulaCell, FormulaCalcRelInfo relInfo) : base(headFormulaCell, relInfo)
		{
			// Slot 0 holds the item for the head column itself, the corner cell, and slot k holds
			// the head-row cell k columns to its right; with mHeadColIndex 3, the head-row cell in
			// column 6 lands in slot 3.
			mHeadRowItems = new CalculateItem[headFormulaCell.FormulaRange.Width + 1];
			object[] arr = mHeadRowItems;
			// Every slot starts as the null item, so a gap in the head row evaluates to the null
			// node instead of failing on a null reference.
			PalArrayUtil.Fill(arr, 0, mHeadRowItems.Length, CALC_ITEM_NULL);
			mHeadColItem = CALC_ITEM_NULL;

			if (mRowInput)
			{
				mInputCacheRow = new FormulaNodeValuesCache();
				mDependentMapRow = new Hashtable();
				// The gatherer is anchored at the row input cell's position, which is the position
				// Preprocess compares single-cell references against.
				mDependentVisitorRow = new CellVisitorGatherDependentTree(relInfo.SheetIndex,
					headFormulaCell.RowOfRow, headFormulaCell.ColumnOfRow, mRelInfo, mDependentMapRow);
			}
			else
			{
				mInputCacheRow = null;
				mDependentMapRow = null;
				mDependentVisitorRow = null;
			}

			if (mColInput)
			{
				mInputCacheCol = new FormulaNodeValuesCache();
				mDependentMapCol = new Hashtable();
				mDependentVisitorCol = new CellVisitorGatherDependentTree(relInfo.SheetIndex,
					headFormulaCell.RowOfColumn, headFormulaCell.ColumnOfColumn, mRelInfo, mDependentMapCol);
			}
			else
			{
				mInputCacheCol = null;
				mDependentMapCol = null;
				mDependentVisitorCol = null;
			}

			mBackupMap = new Hashtable();

			mVisitor = new CellVisitorTableFormulaCalcTree(this);
		}

		/// <summary>
		/// Replaced by a copy when a nested Calculate resumes the walk, and the copy stays in place
		/// after that call returns.
		/// </summary>
		private CellVisitorTableFormulaCalcTree mVisitor;

		/// <summary>
		/// Circular references reported to this table are ignored and nothing is recorded.
		/// </summary>
		internal override void OnCircular(int circularStart)
		{
		}

		/// <summary>
		/// Entry point for one formula cell of the table, with three cases: a nested call made
		/// while a walk is already running, a call that can walk the whole area, and a single-cell
		/// calculation. In all three, the table-stack depth and the variable-cell table are saved
		/// first and restored at the end, so this table's substituted inputs do not leak into the
		/// caller.
		/// </summary>
		internal override void Calculate(FormulaCell fc)
		{
			FormulaRelCache cache = mRelInfo.Cache;
			int oldStack = cache.TableFormulaStack;
			// Marks the current cell-stack depth as this table's base and registers this table as
			// the active one in the shared cache.
			cache.TableFormulaStack = cache.CellStackSize;
			cache.TableFormulaCache.TableFormulaInstance = this;
			object[] oldKeys = null;
			object[] oldValues = null;
			// Snapshot of the variable cells pushed by an enclosing calculation; oldKeys stays
			// null when there were none.
			if (cache.HasVariableCells)
			{
				Hashtable map = cache.TableFormulaCache.VariableCells;
				oldKeys = new object[map.Count];
				oldValues = new object[oldKeys.Length];
				int i = 0;
				foreach (object key in map.Keys)
				{
					oldKeys[i] = key;
					oldValues[i] = map[key];
					i++;
				}
			}
			// Re-entrant case, reached when a cell being walked depended on another table cell.
			// The rel info and the head-column item are swapped for copies, so the nested work
			// cannot disturb the outer row.
			if (mInUsing)
			{
				//保存原计算参数
				FormulaCalcRelInfo oldInfo = mRelInfo;
				CalculateItem oldItem = mHeadColItem;
				mRelInfo = new FormulaCalcRelInfo(mRelInfo);
				//---- 树优化计算
				if (mVisitable)
				{
					mVisitable = false;

					// The cell the outer walk is currently on is recorded, so the resumed walk
					// skips it instead of calculating it again.
					mIgnoreRow = mVisitor.CurrentRow;
					mIgnoreCol = mVisitor.CurrentCol;

					// The copy keeps the outer visitor's row, column and first-cell/first-row
					// state. mVisitable was cleared just before, so deeper nested calls fall back
					// to CalculateSingle.
					mVisitor = new CellVisitorTableFormulaCalcTree(mVisitor);
					mRelInfo.Cells.VisitCellByRow
						(Area, Area.EndRow, Area.EndColumn, mVisitor, true, true);
				}
				else
				{
					CalculateSingle(fc);
				}
				//恢复原计算参数
				mRelInfo = oldInfo;
				mHeadColItem = oldItem;
				//------
			}
			else if (mVisitable)
			{
				//清除所有保存中间值的公式
				CellArea tablearea = CellArea.CreateCellArea(Area);
				// The walk area is widened by one row and one column to take in the head row and
				// head column, which lie just above and to the left of Area.
				tablearea.StartColumn -= 1;
				tablearea.StartRow -= 1;
				// mInUsing is raised for the duration of the walk, so any Calculate call that
				// reaches back into this table takes the re-entrant branch.
				mInUsing = true;
				mRelInfo.Cells.VisitCellByRow(tablearea, tablearea.StartRow,
						tablearea.StartColumn, mVisitor, false, false);
				mInUsing = false;

				//恢复备份公式
				WorksheetCollection wsc = cache.Worksheets;
				// After the walk, every formula touched by UpdateCalculationFlag gets back the
				// flag, raw type and value recorded before its first change. Each key packs the
				// sheet index and the formula-pool index.
				foreach (object key in mBackupMap.Keys)
				{
					long fkey = (long)key;
					((FormulaCellBackupData)mBackupMap[key]).Recover(
						wsc[FormulaCell.GetSheetFromKey(fkey)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(fkey)]
						);
				}
				
			}
			else
			{
				// Without a walk, only the requested cell is computed; mInUsing still routes any
				// re-entry into the nested branch.
				mInUsing = true;
				CalculateSingle(fc);
				mInUsing = false;
			}
			//---------
			if (cache.HasVariableCells)
			{
				// Variables pushed during this call are discarded: the table is cleared, then
				// either refilled from the snapshot or marked empty when there was no snapshot.
				cache.TableFormulaCache.VariableCells.Clear();
				if (oldKeys == null)
					cache.HasVariableCells = false;
				else
				{
					Hashtable map = cache.TableFormulaCache.VariableCells;
					for (int i = 0; i < oldKeys.Length; i++)
					{
						map.Add(oldKeys[i], oldValues[i]);
					}
				}
			}
			cache.TableFormulaStack = oldStack;
		}

		/// <summary>
		/// 执行数据表公式计算
		/// </summary>
		/// <param name="fc"></param>
		internal void DoCalculate(FormulaCell fc)
		{
			FormulaRelCache cache = mRelInfo.Cache;
			if (mTwoInput)//允许行列输入
			{
				// With mHeadColIndex 3 and fc in column 5, slot 2 is read. The value is stored in
				// mInputCacheRow, which is read by the reference nodes that Preprocess bound to
				// it, and it is also pushed as a variable cell.
				mInputCacheRow.CalculatedValue = mHeadRowItems[fc.CellColumn - mHeadColIndex].Calculate(this);
				cache.PushVariableCell(mInputKeyRow, mInputCacheRow.CalculatedValue);
				fc.CalcAndSet(mHeadRowItems[0].Calculate(this), mRelInfo);
			}
			else if (mRowInput)//允许行输入
			{
				// Relative evaluation is based on fc's row in this branch and on fc's column in
				// the column-only branch.
				mRelInfo.BaseRow = fc.CellRow;
				mInputCacheRow.CalculatedValue = mHeadRowItems[fc.CellColumn - mHeadColIndex].Calculate(this);
				cache.PushVariableCell(mInputKeyRow, mInputCacheRow.CalculatedValue);
				fc.CalcAndSet(mHeadColItem.Calculate(this), mRelInfo);
			}
			else                      //允许列输入
			{
				mRelInfo.BaseColumn = fc.CellColumn;
				fc.CalcAndSet(mHeadRowItems[fc.CellColumn - mHeadColIndex].Calculate(this), mRelInfo);
			}
			Remainder--;
		}

		/// <summary>
		/// 单个公式ksei
		/// </summary>
		/// <param name="fc"></param>
		private void CalculateSingle(FormulaCell fc)
		{
			if (mVisitor.CurrentRow != fc.CellRow)
			{
				AbstractRow row = mRelInfo.Cells.Rows.CellsAccessor.GetRowData(fc.CellRow);
				InitHeadCol(row);
			}
			else if (mTwoInput || mColInput)
				mRelInfo.Cache.PushVariableCell(mInputKeyCol, mInputCacheCol.CalculatedValue);

			DoCalculate(fc);
		}

		//计算优化，本地代码
		internal bool Preprocess(IFormulaCalcNode node, FormulaNodeValuesCache cache,
			ArrayList alNonCache, int checkLimit, CellVisitorGatherDependent dependentVisitor)
		{
			FormulaNodeType type = node.NodeType;
			switch (type)
			{
				case FormulaNodeType.Function:
					FormulaCalcNodeFunction f = (FormulaCalcNodeFunction)node;
					IFormulaCalcNode[] nodes = f.Params;
					if (nodes != null)
					{
						bool flag = false;
						// Every parameter is visited, with no stop at the first dependent one, so
						// each dependent subtree is bound or collected.
						foreach (IFormulaCalcNode n in nodes)
						{
							if (Preprocess(n, cache, alNonCache, checkLimit, dependentVisitor))
							{
								flag = true;
							}
						}
						if (flag)
						{
							AddNonCache(node, alNonCache, checkLimit);
							return true;
						}
					}
					switch (f.Function.Index)
					{
						case FunctionIndex.RAND: case FunctionIndex.NOW: case FunctionIndex.RANDBETWEEN:
							AddNonCache(node, alNonCache, checkLimit);
							return true;
					}
					break;
				case FormulaNodeType.Operator:
					if (((FormulaCalcNodeOperator)node).Unary)
					{
						if (Preprocess((
							(FormulaCalcNodeOperatorUnary)node).Child, cache, alNonCache, checkLimit, dependentVisitor))
						{
							AddNonCache(node, alNonCache, checkLimit);
							return true;
						}
					}
					else
					{
						FormulaCalcNodeOperatorTwo noder = (FormulaCalcNodeOperatorTwo)node;
						// The non-short-circuit | processes both operands even when the left one
						// already depends on the input.
						if ((Preprocess(noder.Left, cache, alNonCache, checkLimit, dependentVisitor)
								| Preprocess(noder.Right, cache, alNonCache, checkLimit, dependentVisitor)))
						{
							AddNonCache(node, alNonCache, checkLimit);
							return true;
						}
					}
					break;
				case FormulaNodeType.Reference:
					RangeReference r = ((FormulaCalcNodeReference)node).RangeReference;
					ExternalSheet sheet = r.ExternalSheet;
					// Matches a single-cell reference at the input cell's row and column, either
					// without a sheet or on this rel info's sheet. Such a node reads the input
					// value from the cache and is not put on the list itself; only its ancestors
					// are.
					if (r.IsSingle && (sheet == null || sheet == mRelInfo.ExternalSheet) &&
						r.StartRow == dependentVisitor.DependRow && r.StartColumn == dependentVisitor.DependColumn)
					{
						node.ValuesCache = cache;
						return true;
					}
					
					//递归搜索依赖以及引发非缓存
					if(dependentVisitor.GatherDependent(r))
                        {
						AddNonCache(node, alNonCache, checkLimit);
						return true;
					}
					break;
			}

			// In the column pass, a node that the row pass already collected still reports true,
			// so its ancestors are collected as well.
			if (checkLimit > 0)
			{
				for (int i = 0; i < checkLimit; i++)
				{
					if (alNonCache[i] == node)
						return true;
				}
			}

			node.Cache(false);
			return false;
		}

		/// <summary>
		/// 改变符号
		/// </summary>
		internal void ChangeSign()
		{
			mSign++;
		}

		/// <summary>
		/// Debugging aid that dumps the row map, the column map and the current variable cells into
		/// three text files whose names start with fnHeader.
		/// </summary>
		private void GenDebugData(string fnHeader)
		{
			PalDebugUtil.Debug("GenDebugData..."+fnHeader);
			if (mDependentMapRow != null)
			{
				StreamWriter sw = File.CreateText(fnHeader+"_MapRow.txt");
				foreach (object key in mDependentMapRow.Keys)
				{
					GenDebugData(sw, key, mDependentMapRow[key]);
				}
				sw.Close();
			}
			if (mDependentMapCol != null)
			{
				StreamWriter sw = File.CreateText(fnHeader + "_MapCol.txt");
				foreach (object key in mDependentMapCol.Keys)
				{
					GenDebugData(sw, key, mDependentMapCol[key]);
				}
				sw.Close();
			}

			if (mRelInfo.Cache.HasVariableCells)
			{
				StreamWriter sw = File.CreateText(fnHeader + "_Vars.txt");
				foreach (object key in mRelInfo.Cache.TableFormulaCache.VariableCells.Keys)
				{
					sw.Write(key);
					sw.Write(':');
					sw.WriteLine(mRelInfo.Cache.TableFormulaCache.VariableCells[key]);
				}
				sw.Close();
			}
		}

		/// <summary>
		/// Writes one map entry: F for EMPTY, T for BASECELL, otherwise the dependent keys from
		/// slot 1 on, eight per indented line, with a new line starting at slots 1, 9, 17 and so
		/// on. Slot 0, the visit sign, is not written.
		/// </summary>
		private void GenDebugData(StreamWriter sw, object key, object v)
		{
			if ("".Equals(key))
			{

				sw.WriteLine("COUNT-KEY:" + v);
			}
			else
			{
				sw.Write(key);
				sw.Write(':');
				if (v == CellVisitorGatherDependentTree.EMPTY)
					sw.WriteLine('F');
				else if (v == CellVisitorGatherDependentTree.BASECELL)
					sw.WriteLine('T');
				else
				{
					long[] ls = (long[])v;
					for (int i = 1; i < ls.Length; i++)
					{
						if (i % 8 == 1)
						{
							sw.WriteLine();
							sw.Write("    ");
						}
						sw.Write(ls[i] + ",");
					}
					sw.WriteLine();
				}
			}
		}

		/// <summary>
		/// Prints the dependency tree below key, adding one '|' to the header per level. It stamps
		/// each long[] entry with the current sign, so an entry already reached under that sign is
		/// not expanded again; these are the same marks UpdateCalculationFlag relies on.
		/// </summary>
		private void GenDebugData(StreamWriter sw, Hashtable dependentMap, long key, string header)
		{
			sw.Write(header);
			sw.Write(key);
			sw.Write(':');
			object v = dependentMap[key];
			if (v == CellVisitorGatherDependentTree.EMPTY)
				sw.WriteLine('F');
			else if (v == CellVisitorGatherDependentTree.BASECELL)
				sw.WriteLine('T');
			else
			{
				long[] ls = (long[])v;
				if (ls[0] != mSign)
				{
					ls[0] = mSign;
					header = header + "|";
					for (int i = 1; i < ls.Length; i++)
					{
						GenDebugData(sw, dependentMap, ls[i], header);
					}
				}
			}
			sw.WriteLine();
		}

		/// <summary>
		/// Sets calculation flag 3 on key's formula and, recursively, on everything depending on
		/// it. A backup is taken only when key is not yet in mBackupMap, so Recover later restores
		/// the state from before the first change. The sign stamp in slot 0 stops a long[] entry
		/// from being expanded twice in one pass, which also ends cycles. EMPTY and BASECELL
		/// entries are flagged but not expanded.
		/// </summary>
		internal void UpdateCalculationFlag(long key, Hashtable dependentMap)
		{
			FormulaCell fc = mRelInfo.Cache.Worksheets[FormulaCell.GetSheetFromKey(key)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
			if (!mBackupMap.ContainsKey(key))
				mBackupMap.Add(key, new FormulaCellBackupData(
							fc.CalculationFlag, fc.RawType, fc.Value));

			fc.CalculationFlag = 3;

			object v = dependentMap[key];
			if (v != CellVisitorGatherDependentTree.EMPTY && v != CellVisitorGatherDependentTree.BASECELL)
			{
				long[] ls = (long[])v;
				if (ls[0] != mSign)
				{
					ls[0] = mSign;
					for (int i = 1; i < ls.Length; i++)
					{
						UpdateCalculationFlag(ls[i], dependentMap);
					}
				}
			}
		}

		/// <summary>
		/// Recalculates only the formula for key, skipping EMPTY entries; it does not walk the map.
		/// The calculation runs on a copy of the rel info, moved to the formula's worksheet when
		/// that differs, so mRelInfo is left unchanged.
		/// </summary>
		internal void CalculateDependents(long key, Hashtable dependentMap)
		{
			object v = dependentMap[key];
			if (v == CellVisitorGatherDependentTree.EMPTY) return;

			Worksheet ws = mRelInfo.Cache.Worksheets[FormulaCell.GetSheetFromKey(key)];
			FormulaCell fc = ws.Cells.FormulaPool[FormulaCell.GetIndexFromKey(key)];
			FormulaCalcRelInfo curInfo = new FormulaCalcRelInfo(mRelInfo);
			if (curInfo.Sheet != ws)
				curInfo.ResetSheet(ws);
			fc.Calculate(curInfo);
		}

		/// <summary>
		/// Appends node to alNonCache. In a later pass (checkLimit &gt; 0), a node carrying a
		/// values cache has it removed before it is appended. Any other node is not appended again
		/// if it is among the first checkLimit entries. Entries added in the current pass are not
		/// checked for duplicates.
		/// </summary>
		internal void AddNonCache(IFormulaCalcNode node, ArrayList alNonCache, int checkLimit)
		{
			if (checkLimit > 0)
			{
				if (node.ValuesCache != null)
					node.ValuesCache = null;
				else
				{
					for (int i = 0; i < checkLimit; i++)
					{
						if (alNonCache[i] == node)
							return;
					}
				}
			}
			alNonCache.Add(node);
		}

		/// <summary>
		/// Turns one head cell into a CalculateItem. A constant becomes a simple item. A formula is
		/// parsed under a temporary rel info that it owns, then preprocessed once for each input in
		/// use, with the column pass taking the row pass's list length as its checkLimit. The kind
		/// of item returned depends on which inputs produced top dependent keys. The item remembers
		/// the cell key and the nodes whose caches must be dropped before each evaluation.
		/// </summary>
		private CalculateItem BuildItem(int rowIndex, CellData data)
		{
			if (data.RawType != RawCellValueType.Formula)
				return new CalculateItemSimple(FormulaNodeValueUtil.ToFormulaNode(data.RawType, data.Value));
			else
			{
				FormulaCalcRelInfo oldInfo = mRelInfo;
				mRelInfo = new FormulaCalcRelInfo(mRelInfo);
				FormulaCell fc = (FormulaCell)data.Value;
				mRelInfo.SetOwner(fc);
				IFormulaCalcNode root = fc.GetFormulaNodeOfBin(mRelInfo, true);
				ArrayList nonCacheList = new ArrayList(8);
				long[] rowKeys = null;
				long[] colKeys = null;
				if (mRowInput)
				{
					mDependentVisitorRow.Reset();
					// The gatherer resolves references through the temporary rel info and is
					// pointed back at the saved one afterwards.
					mDependentVisitorRow.CurrentRelInfo = mRelInfo;
					if (Preprocess(root, mInputCacheRow, nonCacheList, 0, mDependentVisitorRow))
					{
						rowKeys = mDependentVisitorRow.GetTopDependents();
					}
					mDependentVisitorRow.CurrentRelInfo = oldInfo;
				}
				if (mColInput)
				{
					mDependentVisitorCol.Reset();
					mDependentVisitorCol.CurrentRelInfo = mRelInfo;
					if (Preprocess(root, mInputCacheCol, nonCacheList, nonCacheList.Count, mDependentVisitorCol))
					{
						colKeys = mDependentVisitorCol.GetTopDependents();
					}
					mDependentVisitorCol.CurrentRelInfo = oldInfo;
				}
				mRelInfo = oldInfo;
				// With no collected nodes, the formula is evaluated once here and kept as a fixed
				// value; for example, a head formula =SUM(Z1:Z3) with no input-dependent cell in
				// Z1:Z3.
				if (nonCacheList.Count < 1)
					return new CalculateItemSimple(root.GetSingleValue(mRelInfo));
				else
				{
					long key = Cell.ToKey(mRelInfo.SheetIndex, rowIndex, data.Column);
					IFormulaCalcNode[] clearNodes = new IFormulaCalcNode[nonCacheList.Count];
					for (int i = 0; i < clearNodes.Length; i++)
					{
						clearNodes[i] = (IFormulaCalcNode)nonCacheList[i];
					}
					if (rowKeys != null)
					{
						if (colKeys != null)
							return new CalculateItemInputDependentTwo(root, key, clearNodes, rowKeys, colKeys);
						return new CalculateItemInputDependentRow(root, key, clearNodes, rowKeys);
					}
					if (colKeys != null)
						return new CalculateItemInputDependentCol(root, key, clearNodes, colKeys);
					return new CalculateItemInputDependentNone(root, key, clearNodes);
				}
			}
		}

		/// <summary>
		/// Rebuilds mHeadColItem from the row's head-column cell. For tables with a column input,
		/// it also evaluates the item and pushes the result as the column input value. A row
		/// without that cell (position -1) gets the null item, and the null node is pushed instead.
		/// </summary>
		internal void InitHeadCol(AbstractRow rowData)
		{
			int position = rowData.GetPosition(mHeadColIndex);
			if (position > -1)
			{
				CellData data = rowData.ToCellData(position, new CellData(), 5);

				mHeadColItem = BuildItem(rowData.RowIndex, data);
				if (mTwoInput || mColInput)
				{
					mInputCacheCol.CalculatedValue = mHeadColItem.Calculate(this);
					mRelInfo.Cache.PushVariableCell(mInputKeyCol, mInputCacheCol.CalculatedValue);
				}
			}
			else
			{
				mHeadColItem = CALC_ITEM_NULL;
				if (mTwoInput || mColInput)
				{
					mInputCacheCol.CalculatedValue = FormulaCalcNodeNull.Instance;
					mRelInfo.Cache.PushVariableCell(mInputKeyCol, mInputCacheCol.CalculatedValue);
				}
			}


		}

		/// <summary>
		/// Row-by-row walk over the table area that drives the whole calculation. mFirstCell and
		/// mFirstRow track whether the corner cell and the head row are still ahead. CurrentRow and
		/// CurrentCol record where the walk stands, and Calculate and CalculateSingle read them.
		/// </summary>
		private class CellVisitorTableFormulaCalcTree : ICellVisitor
		{
			private readonly CachedTableFormulaResultCalcTree mParent;
			internal int CurrentRow;
			internal int CurrentCol;

			/// <summary>
			/// Reused for every cell, so the data read in Visit stays valid only until the next
			/// Visit call.
			/// </summary>
			private readonly CellData mBuffer = new CellData();
			private bool mFirstCell = true;
			private bool mFirstRow = true;
			internal CellVisitorTableFormulaCalcTree(CachedTableFormulaResultCalcTree parent)
			{
				CurrentRow = parent.mHeadRowIndex;
				mParent = parent;
			}
			internal CellVisitorTableFormulaCalcTree(CellVisitorTableFormulaCalcTree src)
			{
				mParent = src.mParent;
				CurrentRow = src.CurrentRow;
				CurrentCol = src.CurrentCol;
				mFirstCell = src.mFirstCell;
				mFirstRow = src.mFirstRow;
			}

			/// <summary>
			/// Handles each cell in walk order: the corner cell, then the head row, then for each
			/// row its head-column cell followed by its interior formulas. Only the skipped cell
			/// returns true; every other path returns false.
			/// </summary>
			public bool Visit(AbstractRow rowData, int position)
			{
				CellData data = rowData.ToCellData(position, mBuffer, 5);
				int ri = rowData.RowIndex;
				CurrentCol = data.Column;

				// Skips the cell an outer walk was calculating when it re-entered Calculate.
				if (ri == mParent.mIgnoreRow && CurrentCol == mParent.mIgnoreCol)
					return true;

				if (mFirstCell)
				{
					// The first cell lies below the head row, so there is no head row at all; a
					// two-input table then switches to a static value.
					if (ri != mParent.mHeadRowIndex)
					{
						mFirstCell = false;
						mFirstRow = false;
						if (mParent.mTwoInput)
							mParent.mStaticValue = true;
					}
					else if (CurrentCol != mParent.mHeadColIndex)
					{
						// The first cell is on the head row but to the right of the head column,
						// so the corner cell is missing.
						mFirstCell = false;
						//禁用行输入
						if (mParent.mTwoInput)
							mParent.mStaticValue = true;
					}
					if (mFirstCell)
					{
						if (mParent.mTwoInput)//! 如果行首是公式
						{
							// Reached only when the corner cell is the first cell visited. Its
							// item goes in slot 0 and is static when the cell is a constant or a
							// formula found independent of both inputs.
							mParent.mHeadRowItems[0] = mParent.BuildItem(ri, data);
							//如果行首不依赖，认为那么禁用行输入
							mParent.mStaticValue = mParent.mHeadRowItems[0].IsStaticValue;
						}
						mFirstCell = false;
						return false;
					}
				}
				//如果动态依赖已经被禁用，则列首不会为公式，即为固定值，跳过行首
				//跳过列首
				if (mParent.mStaticValue)
				{
					// In static mode, head-row cells are skipped; once the walk leaves the head
					// row, mFirstRow is dropped.
					if (mFirstRow)
					{
						if (ri == mParent.mHeadRowIndex)
							return false;
						mFirstRow = false;
					}
					if (CurrentCol != mParent.mHeadColIndex)
					{
						// Every interior formula receives the same corner value and flag 2.
						// Remainder drops for every interior cell, whether it holds a formula or
						// not.
						if (data.RawType == RawCellValueType.Formula)
						{
							FormulaCell fc = (FormulaCell)data.Value;
							fc.SetCalculated(mParent.mHeadRowItems[0].Calculate(mParent), mParent.mRelInfo);
							fc.CalculationFlag = 2;
						}
						mParent.Remainder--;
					}
					return false;
				}
				if (mFirstRow)
				{
					if (ri == mParent.mHeadRowIndex)
					{
						// Head-row cells fill mHeadRowItems at their column offset.
						mParent.mHeadRowItems[CurrentCol - mParent.mHeadColIndex] = mParent.BuildItem(ri, data);
						return false;
					}
					mFirstRow = false;
				}
				// First cell of a new row. If it is the head-column cell, its item is built and
				// the column input is pushed. If the row has no head-column cell, a resumed walk
				// (mIgnoreRow > -1) looks it up through InitHeadCol, while a fresh walk uses the
				// null item.
				if (ri != CurrentRow)
				{
					//进入下一行
					CurrentRow = ri;
					//初始化列首，方法需要保证最终的结果能进入下面的计算

					if (CurrentCol == mParent.mHeadColIndex)//列首不计算，依赖下一次问题
					{
						mParent.mHeadColItem = mParent.BuildItem(ri, data);
						if (mParent.mTwoInput || mParent.mColInput)
						{
							mParent.mInputCacheCol.CalculatedValue = mParent.mHeadColItem.Calculate(mParent);
							mParent.mRelInfo.Cache.PushVariableCell(mParent.mInputKeyCol, mParent.mInputCacheCol.CalculatedValue);
						}
						return false;
					}
					if (mParent.mIgnoreRow > -1)
						mParent.InitHeadCol(rowData);
					else
					{
						mParent.mHeadColItem = mParent.CALC_ITEM_NULL;
						if (mParent.mTwoInput || mParent.mColInput)
						{
							mParent.mInputCacheCol.CalculatedValue = FormulaCalcNodeNull.Instance;
							mParent.mRelInfo.Cache.PushVariableCell(mParent.mInputKeyCol, mParent.mInputCacheCol.CalculatedValue);
						}
					}
				}

				if (data.RawType != RawCellValueType.Formula || CurrentCol == mParent.mHeadColIndex)
				//由于在年首发生计算已经对输入初始化，方法需要保证最终的结果能进入下面的计算
					return false;
				// Only interior formula cells reach this call.
				mParent.DoCalculate((FormulaCell)data.Value);
				return false;
			}
		}

		//临时计算方法或存储节点总

		internal abstract class CalculateItem
		{
			protected readonly IFormulaCalcNode mValueNode;

			/// <summary>
			/// True when the result never changes with the inputs; the visitor uses the corner
			/// item's value to decide on static mode.
			/// </summary>
			internal abstract bool IsStaticValue
			{
				get;
			}

			/// <summary>
			/// Returns the value node for the current inputs; an item may recalculate worksheet
			/// dependents and push variables as a side effect.
			/// </summary>
			internal abstract IFormulaCalcNode Calculate(CachedTableFormulaResultCalcTree parent);

			protected CalculateItem(IFormulaCalcNode node)
			{
				mValueNode = node;
			}
		}

		/// <summary>
		/// Fixed value: a constant head cell, an input-independent formula evaluated in BuildItem,
		/// or the null placeholder.
		/// </summary>
		internal class CalculateItemSimple : CalculateItem
		{
			internal CalculateItemSimple(IFormulaCalcNode node)
				: base(node)
			{
			}

			internal override bool IsStaticValue
			{
				get { return true; }
			}

			internal override IFormulaCalcNode Calculate(CachedTableFormulaResultCalcTree parent)
			{
				return mValueNode;
			}
		}

		/// <summary>
		/// Head formula with nodes to refresh but no worksheet dependents to recompute. Each
		/// evaluation drops the caches of the collected nodes, lets subclasses recompute
		/// dependents, evaluates the root, and pushes the result under the head cell's own key, so
		/// formulas referring to that cell see the value for the current inputs.
		/// </summary>
		private class CalculateItemInputDependentNone : CalculateItem
		{
			protected readonly long mItemKey;
			protected readonly IFormulaCalcNode[] mClearNodes;

			internal override bool IsStaticValue
			{
				get { return false; }
			}

			internal CalculateItemInputDependentNone(IFormulaCalcNode node,
				long itemKey, IFormulaCalcNode[] clearNodes)
				: base(node)
			{
				mItemKey = itemKey;
				mClearNodes = clearNodes;
			}

			internal override IFormulaCalcNode Calculate(CachedTableFormulaResultCalcTree parent)
			{
				if (mClearNodes != null)
				{
					foreach (IFormulaCalcNode clearNode in mClearNodes)
					{
						clearNode.ValuesCache = null;
					}
				}
				ProcessDependents(parent);
				IFormulaCalcNode value = mValueNode.GetSingleValue(parent.mRelInfo);
				parent.mRelInfo.Cache.PushVariableCell(mItemKey, value);
				return value;
			}

			protected virtual void ProcessDependents(CachedTableFormulaResultCalcTree parent)
			{
			}
		}
		/// <summary>
		/// Recomputes the formulas that depend on the row input before the head formula is
		/// evaluated. Every dependent tree is backed up and flagged under one sign before any top
		/// dependent is calculated.
		/// </summary>
		private class CalculateItemInputDependentRow : CalculateItemInputDependentNone
		{
			private readonly long[] mJallaRioependents;

			internal CalculateItemInputDependentRow(IFormulaCalcNode node,
				 long itemKey, IFormulaCalcNode[] clearNodes, long[] jallaRioependents)
				: base(node, itemKey, clearNodes)
			{
				mJallaRioependents = jallaRioependents;
			}

			protected override void ProcessDependents(CachedTableFormulaResultCalcTree parent)
			{
				parent.ChangeSign();
				foreach (long key in mJallaRioependents)
				{
					parent.UpdateCalculationFlag(key, parent.mDependentMapRow);
				}
				parent.ChangeSign();
				foreach (long key in mJallaRioependents)
				{
					parent.CalculateDependents(key, parent.mDependentMapRow);
				}
			}
		}
		/// <summary>
		/// Same steps as the row variant, but over mDependentMapCol.
		/// </summary>
		private class CalculateItemInputDependentCol : CalculateItemInputDependentNone
		{
			private readonly long[] mJallaRioependents;

			internal CalculateItemInputDependentCol(IFormulaCalcNode node,
				 long itemKey, IFormulaCalcNode[] clearNodes, long[] jallaRioependents)
				: base(node, itemKey, clearNodes)
			{
				mJallaRioependents = jallaRioependents;
			}

			protected override void ProcessDependents(CachedTableFormulaResultCalcTree parent)
			{
				parent.ChangeSign();
				foreach (long key in mJallaRioependents)
				{
					parent.UpdateCalculationFlag(key, parent.mDependentMapCol);
				}
				parent.ChangeSign();
				foreach (long key in mJallaRioependents)
				{
					parent.CalculateDependents(key, parent.mDependentMapCol);
				}
			}
		}

		/// <summary>
		/// Flags the row and column dependents under a single sign, so a cell reachable from both
		/// maps is expanded only once. It then recalculates the top dependents of both maps, row
		/// ones first.
		/// </summary>
		private class CalculateItemInputDependentTwo : CalculateItemInputDependentNone
		{
			private readonly long[] mJallaRioependentsRow;
			private readonly long[] mJallaRioependentsCol;

			internal CalculateItemInputDependentTwo(IFormulaCalcNode node,
				 long itemKey, IFormulaCalcNode[] clearNodes, long[] jallaRioependentsRow, long[] jallaRioependentsCol)
				: base(node, itemKey, clearNodes)
			{
				mJallaRioependentsRow = jallaRioependentsRow;
				mJallaRioependentsCol = jallaRioependentsCol;
			}

			protected override void ProcessDependents(CachedTableFormulaResultCalcTree parent)
			{
				parent.ChangeSign();
				foreach (long key in mJallaRioependentsRow)
				{
					parent.UpdateCalculationFlag(key, parent.mDependentMapRow);
				}
				foreach (long key in mJallaRioependentsCol)
				{
					parent.UpdateCalculationFlag(key, parent.mDependentMapCol);
				}
				parent.ChangeSign();
				foreach (long key in mJallaRioependentsRow)
				{
					parent.CalculateDependents(key, parent.mDependentMapRow);
				}
				foreach (long key in mJallaRioependentsCol)
				{
					parent.CalculateDependents(key, parent.mDependentMapCol);
				}
			}
		}
	}
}
