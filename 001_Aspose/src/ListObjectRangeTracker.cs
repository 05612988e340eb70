/*
 * Recalculates array formulas listed by sorted keys, from which avde and avds give the sheet and
 * the cell. It also re-queues finished formulas whose recorded input ranges are hit when some
 * result changes size. A state from 0 to maxIterations means pending; calculating stores -state-1
 * and invalidation negates that, so 0 goes to -1 and then to 1, and each formula calculates at
 * most maxIterations+1 times. While a formula calculates, AddRange gathers the ranges it reads
 * into current, which is then kept in nodes for later intersection tests. The constructor also
 * collects table areas per sheet for ContainsValue.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Tables;
internal sealed class ListObjectRangeTracker
{
	private class TrackerNode : jot
	{
		public TrackerNode()
			: base()
		{
		}
	}

	private sealed class SingleListNode : TrackerNode
	{
		private readonly int sheetIndex;

		private readonly CellAreaList ranges;

		internal SingleListNode(int index, CellAreaList areaList)
		{
			bubo = 1;
			sheetIndex = index;
			ranges = areaList;
		}
	}

	private sealed class DualListNode : TrackerNode
	{
		private readonly int firstIndex;

		private readonly int secondIndex;

		private readonly CellAreaList firstRanges;

		private readonly CellAreaList secondRanges;

		internal DualListNode(int indexA, CellAreaList rangesA, int indexB, CellAreaList rangesB)
		{
			bubo = 2;
			if (indexA > indexB)
			{
				firstIndex = indexB;
				secondIndex = indexA;
				firstRanges = rangesB;
				secondRanges = rangesA;
			}
			else
			{
				firstIndex = indexA;
				secondIndex = indexB;
				firstRanges = rangesA;
				secondRanges = rangesB;
			}
		}
	}

	private sealed class ListNodeArray : TrackerNode
	{
		internal CellAreaList[] lists;

		internal int[] indices;

		internal ListNodeArray(int capacity)
		{
			lists = new CellAreaList[capacity];
			indices = new int[capacity];
		}
	}

	internal readonly bool useRowColumnKeys;

	internal readonly FlagSet2 changeFlags;

	private readonly int maxIterations;

	/// <summary>
	/// Must be sorted ascending and contain every key given to ProcessKey, since the BinarySearch
	/// index is used directly.
	/// </summary>
	private readonly long[] keys;

	private readonly int[] states;

	private readonly TrackerNode[] nodes;

	private readonly CellAreaList[] tableRanges;

	private static readonly TrackerNode EmptyNode = new TrackerNode();

	private TrackerNode current;

	/// <summary>
	/// Set by InvalidateArea when a finished formula is re-queued; ScanAll then restarts from the
	/// first key.
	/// </summary>
	private bool restartScan;

	internal ListObjectRangeTracker(CalcState calcState, bool rowColumnKeys, long[] formulaKeys)
	{
		useRowColumnKeys = rowColumnKeys;
		maxIterations = ((calcState.aayq > 1) ? calcState.aayq : 100);
		current = EmptyNode;
		keys = formulaKeys;
		states = new int[formulaKeys.Length];
		nodes = new TrackerNode[formulaKeys.Length];
		CellAreaList[] sheetRanges = new CellAreaList[calcState.aayh.Count];
		tableRanges = sheetRanges;
		changeFlags = FlagSet2.ajss(sheetRanges.Length);
		// Only sheets whose cjaa() is true get a table range list; the rest stay null, which
		// ContainsValue treats as no match.
		for (int sheetIndex = sheetRanges.Length - 1; sheetIndex > -1; sheetIndex--)
		{
			if (calcState.aayh[sheetIndex].cjaa())
			{
				ListObjectCollection listObjects = calcState.aayh[sheetIndex].ListObjects;
				CellAreaList ranges = new MergedRowRanges(listObjects.Count);
				sheetRanges[sheetIndex] = ranges;
				foreach (ListObject item in listObjects)
				{
					ranges.bzlb(item.cifk());
				}
			}
		}
	}

	public void ResetCurrent()
	{
		current.afrg(1);
	}

	internal void ResetAll()
	{
		// Zeroes every state, so all formulas become pending again with a fresh pass count, and
		// drops every recorded node.
		ArrayUtil.FillInts(states, 0, states.Length, 0);
		current.afrg(1);
		ArrayUtil.FillObjects(nodes, 0, nodes.Length, null);
	}

	internal void ProcessKey(long key, EvalContext3 context)
	{
		int index = System.Array.BinarySearch(keys, key);
		int state = states[index];
		if (state < 0 || state > maxIterations)
		{
			return;
		}
		// Sets the caller's gathered ranges aside so this formula's reads are recorded alone.
		// Those reads then go into nodes[index] and either stay in current, when savedNode is
		// empty, or are passed with savedNode to lhm to form the new current.
		TrackerNode savedNode = current;
		current = EmptyNode;
		EvalContext3 localContext = new EvalContext3(context);
		localContext.adrz();
		localContext.alwj = true;
		localContext.alww(FormulaCell.avde(key));
		ArrayFormula formula = (ArrayFormula)(object)localContext.alwh.cbmg[FormulaCell.avds(key)];
		formula.SetArrayType(1);
		object result = formula.Calculate(localContext, localContext.alxc());
		if (result != null)
		{
			ApplyResultSize(index, result, localContext);
		}
		// Marks the formula finished while keeping its pass count: state 0 becomes -1, and state 3
		// becomes -4.
		states[index] = -state - 1;
		if (savedNode.ony() < 1)
		{
			nodes[index] = current.afrh();
			return;
		}
		nodes[index] = current.yws();
		current = savedNode.lhm(current);
	}

	internal void ScanAll(EvalContext3 context)
	{
		AbstractInterruptMonitor interruptMonitor = context.alwv.aayg.InterruptMonitor;
		if (interruptMonitor.aocx())
		{
			return;
		}
		FormulaTokenReader reader = context.alxc();
		for (int i = 0; i < keys.Length; i++)
		{
			int state = states[i];
			if (state >= 0 && state <= maxIterations)
			{
				long key = keys[i];
				context.alww(FormulaCell.avde(key));
				ArrayFormula formula = (ArrayFormula)(object)context.alwh.cbmg[FormulaCell.avds(key)];
				formula.SetArrayType(1);
				object result = formula.Calculate(context, reader);
				// A null result together with an interrupt request stops the scan before the state
				// changes, leaving this formula pending.
				if (result != null)
				{
					ApplyResultSize(i, result, context);
				}
				else if (interruptMonitor.aocx())
				{
					break;
				}
				states[i] = -state - 1;
				// A formula that read no ranges keeps a null node, and InvalidateArea never
				// re-queues a null node.
				if (current.ony() > 0)
				{
					nodes[i] = current;
					current = EmptyNode;
				}
				else
				{
					nodes[i] = null;
				}
				if (restartScan)
				{
					// Set to -1 so the loop increment resumes at index 0 and re-queued formulas
					// earlier in the array are calculated again.
					i = -1;
					restartScan = false;
				}
			}
		}
	}

	/// <summary>
	/// Invalidates the old area, the new area or both, depending on how the result's row and column
	/// counts compare with the formula's area, then applies the result. For a 3×2 area, a 5×1
	/// result invalidates the new area and, as 1 &lt; 2, the old one as well; a 5×3 result
	/// invalidates only the new area; a 3×2 result invalidates only the old one.
	/// </summary>
	private void ApplyResultSize(int index, object result, EvalContext3 context)
	{
		int sheetIndex = FormulaCell.avde(keys[index]);
		ArrayFormula formula = (ArrayFormula)(object)context.alwh.cbmg[FormulaCell.avds(keys[index])];
		int rowCount;
		int columnCount;
		// Array type 2 is sized as a single cell, and its result is not applied.
		if (formula.GetArrayType() == 2)
		{
			rowCount = 1;
			columnCount = 1;
		}
		else if (useRowColumnKeys)
		{
			Cursor2 cursor = (Cursor2)result;
			rowCount = cursor.mob();
			columnCount = cursor.moc();
		}
		else
		{
			// Without row/column keys the result arrives as one long, from which ajor and ajos
			// extract the row and column counts.
			long packedSize = (long)result;
			rowCount = ExpressionBase2.ajor(packedSize);
			columnCount = ExpressionBase2.ajos(packedSize);
		}
		CellArea cellArea = formula.bmva();
		if (rowCount > cellArea.cblr())
		{
			changeFlags[sheetIndex] = true;
			InvalidateArea(CellArea.CreateCellArea(formula.avdb, formula.avdc, formula.avdb + rowCount - 1, formula.avdc + columnCount - 1), context);
			if (columnCount < cellArea.cbls())
			{
				InvalidateArea(cellArea, context);
			}
		}
		else if (rowCount < cellArea.cblr())
		{
			changeFlags[sheetIndex] = true;
			InvalidateArea(cellArea, context);
			if (columnCount > cellArea.cbls())
			{
				InvalidateArea(CellArea.CreateCellArea(formula.avdb, formula.avdc, formula.avdb + rowCount - 1, formula.avdc + columnCount - 1), context);
			}
		}
		else if (columnCount > cellArea.cbls())
		{
			changeFlags[sheetIndex] = true;
			InvalidateArea(CellArea.CreateCellArea(formula.avdb, formula.avdc, formula.avdb + rowCount - 1, formula.avdc + columnCount - 1), context);
		}
		else
		{
			changeFlags[sheetIndex] = true;
			InvalidateArea(cellArea, context);
		}
		if (formula.GetArrayType() != 2)
		{
			formula.ApplyResult(context, result);
		}
	}

	/// <summary>
	/// Re-queues each finished formula whose recorded ranges on sheet alwt intersect area. It then
	/// repeats that test against the area of each dependent cell that beez.bbmp reports, skipping
	/// dependents that are array formulas of a type other than 0.
	/// </summary>
	private void InvalidateArea(CellArea area, EvalContext3 context)
	{
		context.alwv.abaj();
		context.alwv.abaj(context.alwt, area);
		for (int i = 0; i < keys.Length; i++)
		{
			if (states[i] <= -1 && nodes[i] != null)
			{
				TrackerNode node = nodes[i];
				int position = node.onz(context.alwt);
				if (position > -1 && node.lhm(position).bzky(area, null) > -1)
				{
					// Negating -k-1 gives k+1, so a formula stored as -1 becomes pending at 1, one
					// pass further toward the limit.
					states[i] = -states[i];
					nodes[i] = null;
					restartScan = true;
				}
				context.alwv.abai(100);
			}
		}
		BitFlagSet dependents = new BitFlagSet(4);
		context.alwh.cbmg.beez.bbmp(area, dependents);
		if (dependents.bgfz() <= 0)
		{
			return;
		}
		for (int j = dependents.bgfz() - 1; j > -1; j--)
		{
			long cellKey = dependents[j];
			FormulaCell cell = context.alwv.aayh[FormulaCell.avde(cellKey)].Cells.cbmg[FormulaCell.avds(cellKey)];
			CellArea cellArea;
			if (cell.IsPrimary())
			{
				ArrayFormula formula = (ArrayFormula)(object)cell;
				if (formula.GetArrayType() != 0)
				{
					continue;
				}
				cellArea = formula.bmva();
			}
			else
			{
				cellArea = CellArea.cblm(cell.avdb, cell.avdc);
			}
			for (int i = 0; i < keys.Length; i++)
			{
				if (states[i] <= -1 && nodes[i] != null)
				{
					TrackerNode node = nodes[i];
					int position = node.onz(context.alwt);
					if (position > -1 && node.lhm(position).bzky(cellArea, null) > -1)
					{
						states[i] = -states[i];
						nodes[i] = null;
						restartScan = true;
					}
					context.alwv.abai(100);
				}
			}
		}
	}

	internal void AddRange(int sheetIndex, CellArea area)
	{
		// onz gives the list position for the sheet, or -(insert point)-1 when none exists, so a
		// position of -3 inserts a new list at index 2.
		int position = current.onz(sheetIndex);
		if (position > -1)
		{
			current.lhm(position).bzlb(area);
			return;
		}
		CellAreaList ranges = new MergedRowRanges(8);
		ranges.bzlb(area);
		current = current.lhm(-position - 1, sheetIndex, ranges);
	}

	internal bool ContainsValue(int sheetIndex, int row, int column)
	{
		if (tableRanges[sheetIndex] == null)
		{
			return false;
		}
		return tableRanges[sheetIndex].FindOrInsert(row, column) > -1;
	}
}
